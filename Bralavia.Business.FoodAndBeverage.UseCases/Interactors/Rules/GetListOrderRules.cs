using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class GetListOrderRules : Rules<GetListOrderInDto>
    {
        private readonly GetListOrderValidations _validations;

        public GetListOrderRules(IValidations<GetListOrderInDto> validations)
        {
            // A null argument throws ArgumentNullException; an implementation other than
            // GetListOrderValidations throws InvalidCastException at the cast.
            _validations = (GetListOrderValidations) (validations ?? throw new ArgumentNullException(nameof(validations)));
            // Configure runs inside the constructor, so the rules are in place as soon as the
            // instance exists.
            Configure();
        }

        /// <summary>
        /// AddRule(ActionMethod, ErrorMessage) -> Add rules and error messages to the validations process.
        /// AddRule(ActionMethod, Conditional: Bool, ErrorMessage) -> Add rules and error messages to the validations process with conditional adding.
        /// </summary>
        public override void Configure()
        {
            // The only rule is the always-true check, so its message is never expected to surface.
            Validation.AddRule(_validations.AllwaysIsTrue, "This will never be shown");
        }
    }
}
