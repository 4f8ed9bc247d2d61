/*
 * Predicates for a points payment: the request must not be null, the account id must be positive,
 * and the amount must be positive.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class PayWithPointsValidations : IValidations<PayWithPointsInDto>
    {
        /// <summary>
        /// BaseValidation.Validate keeps running the later rules after this one fails, and those
        /// rules read members of the filter; IsValid stops at the first failure.
        /// </summary>
        public bool IsNotNull(PayWithPointsInDto filter)
        {
            if (filter == null)
            {
                return false;
            }
            return true;
        }

        public bool AccountValidate(PayWithPointsInDto filter)
        {
            // Here AccountId 0 fails, while the cancel-payment check lets 0 pass.
            if (filter.AccountId <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An amount of 0 or less fails; for example, 0.5 passes.
        /// </summary>
        public bool AmountValidate(PayWithPointsInDto filter)
        {
            if (filter.Amount <= 0)
            {
                return false;
            }
            return true;
        }
    }
}
