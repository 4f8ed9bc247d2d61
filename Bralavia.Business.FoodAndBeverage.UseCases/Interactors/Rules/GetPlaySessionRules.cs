/*
 * Registers validation rules for GetPlaySessionInDto on the inherited Validation object, using
 * checks from GetPlaySessionValidations. The constructor runs Configure, so every instance starts
 * with the always-true rule; the other public methods add further rule variants on top of it:
 * without a message, conditionally, always failing, or through the base configuration.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class GetPlaySessionRules : Rules<GetPlaySessionInDto>
    {
        private readonly GetPlaySessionValidations _validations;

        public GetPlaySessionRules(IValidations<GetPlaySessionInDto> validations)
        {
            // A null argument throws ArgumentNullException, and any implementation other than
            // GetPlaySessionValidations throws InvalidCastException here.
            _validations = (GetPlaySessionValidations)(validations ?? throw new ArgumentNullException(nameof(validations)));
            // Runs after the field is set, because Configure reads it.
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

        public void ConfigureBase()
        {
            base.Configure();
        }

        public void ConfigureNoMessage()
        {
            Validation.AddRule(_validations.AllwaysIsTrue);
        }

        public void ConfigureAddRule(bool addRule)
        {
            Validation.AddRule(_validations.AllwaysIsTrue, addRule, "This will never be shown");
        }

        public void Configure_FailValidation()
        {
            // Uses the always-false check, so validation fails once this is called.
            Validation.AddRule(_validations.AllwaysIsFalse, "This will never be shown");
        }
    }
}
