using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class PayWithPointsRules : Rules<PayWithPointsInDto>
    {
        private readonly PayWithPointsValidations _validations;

        public PayWithPointsRules(IValidations<PayWithPointsInDto> validations)
        {
            // The cast to PayWithPointsValidations is what gives access to IsNotNull,
            // AccountValidate and AmountValidate.
            _validations = (PayWithPointsValidations) (validations ?? throw new ArgumentNullException(nameof(validations)));
            Configure();
        }

        /// <summary>
        /// AddRule(ActionMethod, ErrorMessage) -> Add rules and error messages to the validations process.
        /// AddRule(ActionMethod, Conditional: Bool, ErrorMessage) -> Add rules and error messages to the validations process with conditional adding.
        /// </summary>
        public override void Configure()
        {
            // Registered first so the null input is reported before the account and amount rules
            // read it.
            Validation.AddRule(_validations.IsNotNull, "The filter is null");
            Validation.AddRule(_validations.AccountValidate, "AccountId is not valid");
            // By its message, a zero or negative amount fails, for example 0 or -5.
            Validation.AddRule(_validations.AmountValidate, "Amount is zero or less");
        }
    }
}
