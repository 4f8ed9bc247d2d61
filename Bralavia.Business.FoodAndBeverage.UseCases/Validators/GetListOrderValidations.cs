/*
 * A single predicate for an order list request that accepts every input.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class GetListOrderValidations : IValidations<GetListOrderInDto>
    {
        /// <summary>
        /// The argument is never read, so even a null request passes.
        /// </summary>
        public bool AllwaysIsTrue(GetListOrderInDto getListOrderInDto)
        {
            return true;
        }
    }
}
