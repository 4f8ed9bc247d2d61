/*
 * A single predicate for updating an order's state that accepts every input.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class UpdateStateOrderValidations : IValidations<UpdateStateOrderInDto>
    {
        public UpdateStateOrderValidations()
        {
        }

        /// <summary>
        /// The argument is never read, so even a null request passes.
        /// </summary>
        public bool AllwaysIsTrue(UpdateStateOrderInDto updateStateOrderInDto)
        {
            return true;
        }
    }
}
