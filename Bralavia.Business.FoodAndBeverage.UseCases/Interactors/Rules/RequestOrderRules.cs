using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class RequestOrderRules : Rules<RequestOrderInDto>
    {
        private readonly RequestOrderValidations _validations;

        public RequestOrderRules(IValidations<RequestOrderInDto> validations)
        {
            // The cast requires RequestOrderValidations specifically; null is caught before the
            // cast and reported as ArgumentNullException.
            _validations = (RequestOrderValidations) (validations ?? throw new ArgumentNullException(nameof(validations)));
            // Rules are configured in the constructor, so callers never see an instance without
            // them.
            Configure();
        }

        /// <summary>
        /// AddRule(ActionMethod, ErrorMessage) -> Add rules and error messages to the validations process.
        /// AddRule(ActionMethod, Conditional: Bool, ErrorMessage) -> Add rules and error messages to the validations process with conditional adding.
        /// </summary>
        public override void Configure()
        {
            // The always-true check is the only rule, so placing an order passes this validation
            // unconditionally.
            Validation.AddRule(_validations.AllwaysIsTrue, "This will never be shown");
        }
    }
}
