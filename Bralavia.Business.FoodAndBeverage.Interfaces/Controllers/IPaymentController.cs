using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    /// <summary>
    /// Contract For Payment Controller
    /// </summary>
    public interface IPaymentController
    {
        /// <summary>
        /// Request Order 
        /// </summary>
        IRequestResult<RequestOrderOutDto> RequestOrder(RequestOrderInDto requestOrderInDto);
    }
}
