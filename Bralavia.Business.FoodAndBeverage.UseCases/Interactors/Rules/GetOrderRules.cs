using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class GetOrderRules : Rules<GetOrderInDto>
    {
        private readonly GetOrderValidations _validations;

        public GetOrderRules(IValidations<GetOrderInDto> validations)
        {
            // Null throws ArgumentNullException; any type other than GetOrderValidations throws
            // InvalidCastException, since the cast needs the concrete methods.
            _validations = (GetOrderValidations) (validations ?? throw new ArgumentNullException(nameof(validations)));
            // Registering here means each new instance configures its rules exactly once.
            Configure();
        }

        /// <summary>
        /// AddRule(ActionMethod, ErrorMessage) -> Add rules and error messages to the validations process.
        /// AddRule(ActionMethod, Conditional: Bool, ErrorMessage) -> Add rules and error messages to the validations process with conditional adding.
        /// </summary>
        public override void Configure()
        {
            // A placeholder rule that always passes; real checks for single orders would be added
            // here.
            Validation.AddRule(_validations.AllwaysIsTrue, "This will never be shown");
        }
    }
}
