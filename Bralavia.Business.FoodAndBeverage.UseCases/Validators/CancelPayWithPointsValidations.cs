/*
 * Predicates for a request that cancels a points payment: the account id must be zero or greater,
 * and the amount must be strictly positive.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class CancelPayWithPointsValidations : IValidations<CancelPayWithPointsInDto>
    {
        public bool AccountValidate(CancelPayWithPointsInDto filter)
        {
            // Only negative ids fail here, so AccountId 0 passes.
            if (filter.AccountId < 0)
            {
                return false;
            }
            return true;
        }

        public bool AmountValidate(CancelPayWithPointsInDto filter)
        {
            // An amount of 0 fails, just as a negative amount does.
            if (filter.Amount <= 0)
            {
                return false;
            }
            return true;
        }

    }
}
