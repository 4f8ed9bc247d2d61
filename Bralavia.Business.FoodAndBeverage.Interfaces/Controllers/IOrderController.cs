using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    /// <summary>
    /// Contract For Order Controller
    /// </summary>
    public interface IOrderController
    {
        /// <summary>
        /// Returns a list of Orders
        /// </summary>
        IRequestResult<GetListOrderOutDto> GetOrders(GetListOrderInDto criteria);

        /// <summary>
        /// Returns a Order by Id
        /// </summary>
        IRequestResult<GetOrderOutDto> GetOrder(GetOrderInDto getOrderInDto);

        /// <summary>
        /// Update Order
        /// </summary>
        IRequestResult<UpdateStateOrderOutDto> UpdateStateOrder(UpdateStateOrderInDto updateStateOrderInDto);

        /// <summary>
        /// Request Order 
        /// </summary>
        IRequestResult<RequestOrderOutDto> RequestOrder(RequestOrderInDto requestOrderInDto);

        /// <summary>
        /// Update Order Account
        /// </summary>
        IRequestResult<GetListOrderOutDto> UpdateOrderAccount(UpdateOrderAccountInDto updateOrderAccountInDto);
    }
}
