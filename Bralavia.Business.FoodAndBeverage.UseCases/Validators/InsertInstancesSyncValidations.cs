/*
 * A single predicate for inserting a sync instance record that accepts every input.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class InsertInstancesSyncValidations : IValidations<InsertInstancesSyncInDto>
    {
        /// <summary>
        /// The argument is never read, so even a null DTO passes.
        /// </summary>
        public bool AllwaysIsTrue(InsertInstancesSyncInDto insertInstancesSyncInDto)
        {
            return true;
        }
    }
}
