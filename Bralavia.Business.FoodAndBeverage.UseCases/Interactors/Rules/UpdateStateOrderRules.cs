using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    /// <summary>
    /// Rule set for order state updates; its only rule is the always-true check, so it adds no real
    /// constraint.
    /// </summary>
    public class UpdateStateOrderRules : Rules<UpdateStateOrderInDto>
    {
        private readonly UpdateStateOrderValidations _validations;

        public UpdateStateOrderRules(IValidations<UpdateStateOrderInDto> validations)
        {
            // Null is rejected first; any other implementation than UpdateStateOrderValidations
            // fails the cast with InvalidCastException.
            _validations = (UpdateStateOrderValidations) (validations ?? throw new ArgumentNullException(nameof(validations)));
            // Rules are registered during construction, so a subclass override of Configure runs
            // before its own constructor body.
            Configure();
        }

        /// <summary>
        /// AddRule(ActionMethod, ErrorMessage) -> Add rules and error messages to the validations process.
        /// AddRule(ActionMethod, Conditional: Bool, ErrorMessage) -> Add rules and error messages to the validations process with conditional adding.
        /// </summary>
        public override void Configure()
        {
            Validation.AddRule(_validations.AllwaysIsTrue, "This will never be shown");
        }
    }
}
