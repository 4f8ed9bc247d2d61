/*
 * Builds the validation rules for catalog requests on top of the Rules base class, using the
 * GetCatalogValidations checks. The constructor registers the AllwaysIsTrue check through
 * Configure, and the other public methods register further rules or run the base Configure when
 * called.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class GetCatalogRules : Rules<GetCatalogInDto>
    {
        private readonly GetCatalogValidations _validations;

        public GetCatalogRules(IValidations<GetCatalogInDto> validations)
        {
            // A null argument throws ArgumentNullException, and an IValidations implementation
            // other than GetCatalogValidations makes the cast throw InvalidCastException.
            _validations = (GetCatalogValidations)(validations ?? throw new ArgumentNullException(nameof(validations)));
            Configure();
        }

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

        /// <summary>
        /// Passes addRule to the AddRule overload that takes a Boolean, together with the message.
        /// </summary>
        public void ConfigureAddRule(Boolean addRule)
        {
            Validation.AddRule(_validations.AllwaysIsTrue, addRule, "This will never be shown");
        }

        /// <summary>
        /// Registers the AllwaysIsFalse check in place of the AllwaysIsTrue one.
        /// </summary>
        public void Configure_FailValidation()
        {
            Validation.AddRule(_validations.AllwaysIsFalse, "This will never be shown");
        }
    }
}
