/*
 * Carries only an order id and an OrderStatusDto value, without the other fields OrderDto defines.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines a UpdateStateOrderInDto object
    /// </summary>
    public class UpdateStateOrderInDto
    {
        #region Public Methods
        public long Id { get; set; }

        public OrderStatusDto Status { get; set; }
        #endregion
    }
}
