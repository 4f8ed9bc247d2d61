/*
 * Handles a pay-with-points request by validating the input with the injected rules and, only when
 * no rule reports a result, asking the food and beverage service to create the payment. Validation
 * results, service error messages and exceptions all become error messages and HTTP status codes
 * on one request result builder. The success message is added only if the builder's status still
 * reads OK once all of that is done.
 */
using System;
using System.Linq;
using System.Net;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class PayWithPointsInteractor :
        IInteractorRequestHandler<PayWithPointsInDto, PayWithPointsOutDto>
    {
        private readonly IRules<PayWithPointsInDto> _rules;
        private readonly ICommonFoodAndBeverageService _commonFoodAndBeverageService;

        public PayWithPointsInteractor(IRules<PayWithPointsInDto> rules,
            ICommonFoodAndBeverageService commonFoodAndBeverageService)
        {
            _rules = rules;
            _commonFoodAndBeverageService = commonFoodAndBeverageService;
        }

        public IRequestResult<PayWithPointsOutDto> Handle(PayWithPointsInDto data)
        {
            // The builder starts at OK, and each failure path below sets a different status on it.
            RequestResultBuilder<PayWithPointsOutDto> payWithPointsResultBuilder =
                new RequestResultBuilder<PayWithPointsOutDto>();
            payWithPointsResultBuilder.AddHttpStatusCode(HttpStatusCode.OK);
            try
            {
                var validationResult = _rules.Validate(data);
                if (validationResult.Any())
                {
                    foreach (IValidationResult error in validationResult)
                    {
                        // Every validation result is reported under the code "2", and BadRequest
                        // is set once after the loop.
                        payWithPointsResultBuilder.AddMessageError("2", error.Message);
                    }

                    payWithPointsResultBuilder.AddHttpStatusCode(HttpStatusCode.BadRequest);
                }
                else
                {
                    var resultPayment = _commonFoodAndBeverageService.CreatePaymentWithPoints(data);

                    // An output DTO with no properties set is added before the service errors are
                    // read, so it is present even when the payment reports errors.
                    payWithPointsResultBuilder.AddValue(new PayWithPointsOutDto());
                    foreach (var errorMessage in resultPayment.ErrorMessages)
                    {
                        // Service errors keep their own key, converted to a string, as the message
                        // code, and BadRequest is set once for each of them.
                        payWithPointsResultBuilder.AddMessageError(errorMessage.Key.ToString(), errorMessage.Value);
                        payWithPointsResultBuilder.AddHttpStatusCode(HttpStatusCode.BadRequest);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from validation or from the service are reported under the code "1",
                // with the exception text after an "Exception: " prefix.
                payWithPointsResultBuilder.AddHttpStatusCode(HttpStatusCode.InternalServerError);
                payWithPointsResultBuilder.AddMessageError("1", "Exception: " + ex.Message);
            }

            if (payWithPointsResultBuilder.HttpStatusCode == HttpStatusCode.OK)
            {
                payWithPointsResultBuilder.AddMessage("Payment created success");
            }

            return payWithPointsResultBuilder.Create();
        }
    }
}
