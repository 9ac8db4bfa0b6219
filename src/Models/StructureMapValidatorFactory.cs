/*
 * Resolves FluentValidation validators from StructureMap, returning null when no validator is
 * registered for the requested type.
 */
using System;
using FluentValidation;
using StructureMap;

namespace MvcJqGridTest.Models
{
    public class StructureMapValidatorFactory : ValidatorFactoryBase
    {
        public override IValidator CreateInstance(Type validatorType)
        {
            return ObjectFactory.TryGetInstance(validatorType) as IValidator;
        }
    }
}
