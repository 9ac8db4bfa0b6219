// Stand-in for FluentValidation.Mvc's FluentValidationModelValidatorProvider, which no registry
// serves: asks the factory for the validator of a model's type and turns that validator's
// failures into MVC ModelValidationResults, so that model binding puts them into ModelState.
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace FluentValidation.Mvc
{
    public class FluentValidationModelValidatorProvider : ModelValidatorProvider
    {
        private readonly IValidatorFactory validatorFactory;

        public FluentValidationModelValidatorProvider(IValidatorFactory validatorFactory)
        {
            this.validatorFactory = validatorFactory;
        }

        public override IEnumerable<ModelValidator> GetValidators(ModelMetadata metadata, ControllerContext context)
        {
            IValidator validator = validatorFactory.GetValidator(metadata.ModelType);
            if (validator != null)
            {
                yield return new FluentValidationModelValidator(metadata, context, validator);
            }
        }

        private class FluentValidationModelValidator : ModelValidator
        {
            private readonly IValidator validator;

            public FluentValidationModelValidator(ModelMetadata metadata, ControllerContext context, IValidator validator)
                : base(metadata, context)
            {
                this.validator = validator;
            }

            public override IEnumerable<ModelValidationResult> Validate(object container)
            {
                var result = validator.Validate(new ValidationContext<object>(Metadata.Model));
                return result.Errors.Select(e => new ModelValidationResult { MemberName = e.PropertyName, Message = e.ErrorMessage });
            }
        }
    }
}
