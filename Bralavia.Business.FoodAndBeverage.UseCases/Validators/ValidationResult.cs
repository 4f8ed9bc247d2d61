/*
 * One entry returned by BaseValidation.Validate for each failing rule, carrying that rule's
 * message.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class ValidationResult : IValidationResult
    {
        public bool IsValid { get; set; }

        public string Message { get; set; }
    }
}
