/*
 * Two fixed predicates for a catalog lookup that ignore their input: one always passes and one
 * always fails.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class GetCatalogValidations : IValidations<GetCatalogInDto>
    {
        public bool AllwaysIsTrue(GetCatalogInDto getCatalogInDto)
        {
            return true;
        }

        /// <summary>
        /// Any rule set that registers this predicate reports one failure on every Validate call.
        /// </summary>
        public bool AllwaysIsFalse(GetCatalogInDto getCatalogInDto)
        {
            return false;
        }
    }
}
