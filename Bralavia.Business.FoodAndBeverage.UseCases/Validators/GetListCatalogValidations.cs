/*
 * A single predicate for a catalog list request that accepts every input.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class GetListCatalogValidations : IValidations<GetListCatalogInDto>
    {
        /// <summary>
        /// The argument is never read, so even a null request passes.
        /// </summary>
        public bool AllwaysIsTrue(GetListCatalogInDto getListCatalogInDto)
        {
            return true;
        }
    }
}
