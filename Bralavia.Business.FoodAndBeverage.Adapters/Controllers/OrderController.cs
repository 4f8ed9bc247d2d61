/*
 * Passes order, catalog and payment requests to injected interactor handlers and returns their
 * results unchanged. UpdateStateOrder is the one method with its own logic. When an order is set
 * to Rejected, it first loads the order and its catalog entry. If the order was paid with points,
 * it cancels that points payment before changing the state. A failed cancellation returns a
 * BadRequest result, and the state is left as it was.
 */
using System.Linq;
using System.Net;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class OrderController : IOrderController
    {
        /// <summary>
        /// Serves GetOrder and is also reused by UpdateStateOrder to load the order being rejected.
        /// </summary>
        private readonly IInteractorRequestHandler<GetOrderInDto, GetOrderOutDto> _getOrder;
        private readonly IInteractorRequestHandler<GetListOrderInDto, GetListOrderOutDto> _getListOrder;
        private readonly IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto> _requestOrder;
        private readonly IInteractorRequestHandler<UpdateStateOrderInDto, UpdateStateOrderOutDto> _updateStateOrder;
        private readonly IInteractorRequestHandler<UpdateOrderAccountInDto, GetListOrderOutDto> _updateOrderAccount;
        /// <summary>
        /// Read only during a rejection, to supply the product name for the points cancellation.
        /// </summary>
        private readonly IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto> _catalog;
        /// <summary>
        /// Called only when a rejected order has a positive points amount.
        /// </summary>
        private IInteractorRequestHandler<CancelPayWithPointsInDto, CancelPayWithPointsOutDto> _cancelPayment;

        /// <summary>
        /// The updateByOrder and updateByAccount parameters fill _updateStateOrder and
        /// _updateOrderAccount.
        /// </summary>
        public OrderController(IInteractorRequestHandler<GetOrderInDto, GetOrderOutDto> getOrder,
                               IInteractorRequestHandler<GetListOrderInDto, GetListOrderOutDto> getListOrder,
                               IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto> requestOrder,
                               IInteractorRequestHandler<UpdateStateOrderInDto, UpdateStateOrderOutDto> updateByOrder,
                               IInteractorRequestHandler<UpdateOrderAccountInDto, GetListOrderOutDto> updateByAccount,
                               IInteractorRequestHandler<CancelPayWithPointsInDto, CancelPayWithPointsOutDto> cancelPayment,
                               IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto> catalog)
        {
            _getOrder = getOrder;
            _getListOrder = getListOrder;
            _requestOrder = requestOrder;
            _updateStateOrder = updateByOrder;
            _updateOrderAccount = updateByAccount;
            _cancelPayment = cancelPayment;
            _catalog = catalog;
        }

        public IRequestResult<GetOrderOutDto> GetOrder(GetOrderInDto getOrderInDto)
        {
            return _getOrder.Handle(getOrderInDto);
        }

        public IRequestResult<GetListOrderOutDto> GetOrders(GetListOrderInDto criteria)
        {
            return _getListOrder.Handle(criteria);
        }

        public IRequestResult<RequestOrderOutDto> RequestOrder(RequestOrderInDto requestOrderInDto)
        {
            return _requestOrder.Handle(requestOrderInDto);
        }

        public IRequestResult<UpdateStateOrderOutDto> UpdateStateOrder(UpdateStateOrderInDto updateStateOrderInDto)
        {
            // Only a move to Rejected can trigger a points refund. Every other status goes
            // straight to the state update at the end.
            if (updateStateOrderInDto.Status == OrderStatusDto.Rejected)
            {
                var getOrder = _getOrder.Handle(new GetOrderInDto { Id = updateStateOrderInDto.Id });
                // With no Values returned, the refund step is skipped and the state update still
                // runs.
                if (getOrder.Values != null)
                {
                    // Only the first order returned for the id is used.
                    var order = getOrder.Values.FirstOrDefault();
                    // The catalog is fetched before the status check, so it is requested even when
                    // no refund follows.
                    var catalog = _catalog.Handle(new GetCatalogInDto { Id = order.CatalogId });
                    // An order that is already Rejected skips the refund, so rejecting it again
                    // does not cancel the same points twice.
                    if (order.Status != OrderStatusDto.Rejected)
                    {
                        // A PointsAmount of null or 0 means no refund. A value of 150 cancels 150
                        // points against the order's AccountId.
                        if (order.PointsAmount.HasValue && order.PointsAmount > 0)
                        {
                            var result = _cancelPayment.Handle(new CancelPayWithPointsInDto()
                            {
                                AccountId = order.AccountId,
                                Amount = order.PointsAmount.Value,
                                ProductName = catalog.Values.FirstOrDefault().Name
                            });
                            // On failure the method returns early with code "2" and HTTP 400. The
                            // order's state is not updated.
                            if (!result.Success)
                            {
                                RequestResultBuilder<UpdateStateOrderOutDto> requestResultBuilder =
                                    new RequestResultBuilder<UpdateStateOrderOutDto>();
                                requestResultBuilder.AddMessageError("2", "Cancel payment failed");
                                // The cancel handler's own messages are appended after the general
                                // error, so the caller sees both.
                                foreach (var error in result.Messages)
                                {
                                    requestResultBuilder.Messages.Add(error);
                                }
                                requestResultBuilder.AddHttpStatusCode(HttpStatusCode.BadRequest);
                                return requestResultBuilder.Create();
                            }
                        }
                    }
                }
            }
            // The state change runs after the refund step, unless the refund failed, and also when
            // the status is not Rejected.
            return _updateStateOrder.Handle(updateStateOrderInDto);
        }

        /// <summary>
        /// The result is typed as an order list, not as a single update result.
        /// </summary>
        public IRequestResult<GetListOrderOutDto> UpdateOrderAccount(UpdateOrderAccountInDto updateOrderAccountInDto)
        {
            return _updateOrderAccount.Handle(updateOrderAccountInDto);
        }
    }
}
