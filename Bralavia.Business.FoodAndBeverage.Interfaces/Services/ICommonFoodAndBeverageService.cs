/*
 * Pairs a points-payment call with its cancellation; each returns a DTO holding integer-keyed
 * error messages.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Services
{
    public interface ICommonFoodAndBeverageService
    {
        PayWithPointsServiceOutDto CreatePaymentWithPoints(PayWithPointsInDto data);

        CancelPayWithPointsServiceOutDto CancelPaymentWithPoints(CancelPayWithPointsInDto data);
    }
}
