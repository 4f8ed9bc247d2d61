/*
 * Places an order paid with points in three steps: it looks up the catalog item's points price,
 * charges that amount to the account, then submits the order. If the order step fails, the cancel
 * handler reverses the charge, and the failure result's messages show whether that reversal also
 * failed. Failures come back as messages in a built RequestResult rather than as exceptions. The
 * chargeToReverse local carries the reversal request from the charge step to both the failure
 * branch and the catch block.
 */
using System;
using System.Linq;
using System.Net;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class PaymentController : IPaymentController
    {
        private readonly IInteractorRequestHandler<PayWithPointsInDto, PayWithPointsOutDto> _payWithPoints;
        private readonly IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto> _requestOrder;
        private readonly IInteractorRequestHandler<CancelPayWithPointsInDto, CancelPayWithPointsOutDto> _cancelPayWithPoints;
        private readonly IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto> _catalog;

        public PaymentController(IInteractorRequestHandler<PayWithPointsInDto, PayWithPointsOutDto> payWithPoints,
            IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto> requestOrder,
            IInteractorRequestHandler<CancelPayWithPointsInDto, CancelPayWithPointsOutDto> cancelPayWithPoints,
            IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto> catalog)
        {
            _payWithPoints = payWithPoints ?? throw new ArgumentNullException(nameof(payWithPoints));
            _requestOrder = requestOrder ?? throw new ArgumentNullException(nameof(requestOrder));
            _cancelPayWithPoints = cancelPayWithPoints ?? throw new ArgumentNullException(nameof(cancelPayWithPoints));
            _catalog = catalog ?? throw new System.ArgumentNullException(nameof(catalog));
        }

        public IRequestResult<RequestOrderOutDto> RequestOrder(RequestOrderInDto requestOrderInDto)
        {
            var requestResult = new RequestResultBuilder<RequestOrderOutDto>();
            // Set once the points are charged: what reverses the charge if the order fails.
            CancelPayWithPointsInDto chargeToReverse = null;
            try
            {
                var requestCatalog = _catalog.Handle(new GetCatalogInDto() { Id = requestOrderInDto.CatalogId });
                // Only the first catalog value is used. A missing result, an empty value list or a
                // null PricePoints stops with ErrorOnGetProduct before any points are charged.
                if (requestCatalog == null || requestCatalog.Values == null || requestCatalog.Values.Count() == 0 || requestCatalog.Values.FirstOrDefault().PricePoints == null)
                {
                    requestResult.AddMessageError(Convert.ToInt32(ErrorMessageCode.ErrorOnGetProduct).ToString(), "Error on get producto");
                    return requestResult.Create();
                }

                var amount = requestCatalog.Values.FirstOrDefault().PricePoints.Value;
                // The amount charged is the first item's points price, and that item's name goes
                // with the charge as ProductName.
                var requestResultPayment = _payWithPoints.Handle(new PayWithPointsInDto
                {
                    Amount = amount,
                    AccountId = requestOrderInDto.AccountId,
                    TrackData = requestOrderInDto.TrackData,
                    ProductName = requestCatalog.Values.FirstOrDefault().Name
                });

                if (requestResultPayment.Success)
                {
                    // The charged amount is written into the caller's request DTO so the order
                    // handler receives it. That DTO therefore stays modified even if the order
                    // later fails.
                    requestOrderInDto.PointsAmount = amount;
                    chargeToReverse = new CancelPayWithPointsInDto
                    {
                        Amount = amount,
                        AccountId = requestOrderInDto.AccountId,
                        ProductName = requestCatalog.Values.FirstOrDefault().Name
                    };
                    var requestResultOrder = _requestOrder.Handle(requestOrderInDto);
                    if (requestResultOrder.Success)
                    {
                        // On success the order handler's own result is returned, so its values and
                        // messages reach the caller unchanged.
                        return requestResultOrder;
                    }
                    else
                    {
                        // The reversal uses the same amount, account and product name as the
                        // charge.
                        var cancelRequest = _cancelPayWithPoints.Handle(chargeToReverse);

                        requestResult.AddMessageError(Convert.ToInt32(ErrorMessageCode.CreatePaymentFailed).ToString(), "Create payment with points failed");
                        // CreatePaymentFailed is always in this result. When the reversal also
                        // fails, the cancel handler's messages follow it, or CancelPaymentFailed
                        // if the handler returned none.
                        if (cancelRequest.Success)
                        {
                            return requestResult.Create();
                        }
                        else
                        {
                            if(cancelRequest.Messages.Count() > 0)
                            {
                                foreach(var message in cancelRequest.Messages)
                                {
                                    requestResult.Messages.Add(message);
                                }
                            }
                            else
                            {
                                requestResult.AddMessageError(Convert.ToInt32(ErrorMessageCode.CancelPaymentFailed).ToString(), "Cancel payment failed");
                            }
                        }
                        return requestResult.Create();
                    }
                }

                // Reached only when the charge failed. The payment handler's messages are passed
                // through, and RequestPaymentFailed is added only when it returned none, so this
                // result always carries an error.
                if(requestResultPayment.Messages.Count() > 0)
                {
                    foreach (var message in requestResultPayment.Messages)
                    {
                        requestResult.Messages.Add(message);
                    }
                }
                else
                {
                    requestResult.AddMessageError(Convert.ToInt32(ErrorMessageCode.RequestPaymentFailed).ToString(), "Request payment failed");
                }
                return requestResult.Create();
            }
            catch (Exception ex)
            {
                // Any exception, including one from a handler, becomes a 500 result, so callers
                // never see the exception itself. Points already charged are given back.
                requestResult.AddMessageError("1", "PaymentController: " + ex.Message);
                // Only a recorded charge is reversed here. A failed reversal adds
                // CancelPaymentFailed after the generic message, which carries the exception text.
                if (chargeToReverse != null && !_cancelPayWithPoints.Handle(chargeToReverse).Success)
                {
                    requestResult.AddMessageError(Convert.ToInt32(ErrorMessageCode.CancelPaymentFailed).ToString(), "Cancel payment failed");
                }
                requestResult.AddHttpStatusCode(HttpStatusCode.InternalServerError);
                return requestResult.Create();
            }
        }
    }
}
