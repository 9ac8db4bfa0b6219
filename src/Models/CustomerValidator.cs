/*
 * Fails a Customer whose FirstName or LastName is null. An empty string passes, and only FirstName
 * has a custom message.
 */
using FluentValidation;

namespace MvcJqGridTest.Models
{
    public class CustomerValidator : AbstractValidator<Customer>
    {
        public CustomerValidator()
        {
            RuleFor(customer => customer.FirstName).NotNull().WithMessage("Please fill the first name.");
            RuleFor(customer => customer.LastName).NotNull();
        }
    }
}
