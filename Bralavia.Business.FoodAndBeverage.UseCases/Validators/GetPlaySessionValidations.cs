/*
 * Two fixed predicates for a play session lookup that ignore their input: one always passes and
 * one always fails.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class GetPlaySessionValidations : IValidations<GetPlaySessionInDto>
    {
        public bool AllwaysIsTrue(GetPlaySessionInDto getPlaySessionInDto)
        {
            return true;
        }

        /// <summary>
        /// Registering this predicate makes every validation report one failure, whatever the
        /// request contains.
        /// </summary>
        public bool AllwaysIsFalse(GetPlaySessionInDto getPlaySessionInDto)
        {
            return false;
        }
    }
}
