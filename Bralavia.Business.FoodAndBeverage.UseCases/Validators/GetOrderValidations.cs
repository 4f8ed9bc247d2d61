/*
 * A single predicate for an order lookup that accepts every input.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class GetOrderValidations : IValidations<GetOrderInDto>
    {
        /// <summary>
        /// The argument is never read, so null passes too.
        /// </summary>
        public bool AllwaysIsTrue(GetOrderInDto getOrderInDto)
        {
            return true;
        }
    }
}
