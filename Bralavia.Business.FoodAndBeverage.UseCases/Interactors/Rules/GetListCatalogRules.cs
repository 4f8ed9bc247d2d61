/*
 * Builds the validation rules for catalog list requests, registering the AllwaysIsTrue check of
 * GetListCatalogValidations through Configure as soon as the instance is constructed.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules
{
    public class GetListCatalogRules : Rules<GetListCatalogInDto>
    {
        private readonly GetListCatalogValidations _validations;

        public GetListCatalogRules(IValidations<GetListCatalogInDto> validations)
        {
            // A null argument throws ArgumentNullException, and any other IValidations
            // implementation makes the cast throw InvalidCastException.
            _validations = (GetListCatalogValidations)(validations ?? throw new ArgumentNullException(nameof(validations)));
            Configure();
        }

        public override void Configure()
        {
            Validation.AddRule(_validations.AllwaysIsTrue, "This will never be shown");
        }
    }
}
