using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class CancelPayWithPointsRules : Rules<CancelPayWithPointsInDto>
    {
        private readonly CancelPayWithPointsValidations _validations;

        public CancelPayWithPointsRules(IValidations<CancelPayWithPointsInDto> validations)
        {
            // Null throws ArgumentNullException; the concrete cast exposes AccountValidate and
            // AmountValidate, and other implementations throw InvalidCastException.
            _validations = (CancelPayWithPointsValidations) (validations ?? throw new ArgumentNullException(nameof(validations)));
            Configure();
        }

        /// <summary>
        /// AddRule(ActionMethod, ErrorMessage) -> Add rules and error messages to the validations process.
        /// AddRule(ActionMethod, Conditional: Bool, ErrorMessage) -> Add rules and error messages to the validations process with conditional adding.
        /// </summary>
        public override void Configure()
        {
            // Unlike PayWithPointsRules, no IsNotNull rule comes first here, so these checks run
            // on the input without a preceding null check.
            Validation.AddRule(_validations.AccountValidate, "AccountId is not valid");
            // Judging by its message, this rule rejects an amount of zero or less.
            Validation.AddRule(_validations.AmountValidate, "Amount is zero or less");
        }
    }
}
