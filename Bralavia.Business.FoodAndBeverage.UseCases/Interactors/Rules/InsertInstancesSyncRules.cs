/*
 * Builds the validation rules for inserting sync instances, registering the AllwaysIsTrue check of
 * InsertInstancesSyncValidations through Configure from the constructor.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class InsertInstancesSyncRules : Rules<InsertInstancesSyncInDto>
    {
        private readonly InsertInstancesSyncValidations _validations;

        public InsertInstancesSyncRules(IValidations<InsertInstancesSyncInDto> validations)
        {
            // A null argument throws ArgumentNullException, and any implementation other than
            // InsertInstancesSyncValidations makes the cast throw InvalidCastException.
            _validations = (InsertInstancesSyncValidations)(validations ?? throw new ArgumentNullException(nameof(validations)));
            Configure();
        }

        public override void Configure()
        {
            Validation.AddRule(_validations.AllwaysIsTrue, "This will never be shown");
        }
    }
}
