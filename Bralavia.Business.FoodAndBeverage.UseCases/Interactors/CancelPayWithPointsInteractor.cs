/*
 * Cancels a points payment on request: Handle runs the injected rules against the input and, only
 * when none fails, passes the DTO to the common food and beverage service and copies that
 * service's keyed error messages into the result. All rule failures are added under code "2", and
 * any exception becomes the unexpected error with a 500 status. On the success path the value is a
 * new, empty CancelPayWithPointsOutDto, so nothing from the service output except its errors
 * reaches the caller.
 */
using System;
using System.Net;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    /// <summary>
    /// Cancels a points payment. The constructor does no null checks, so missing dependencies
    /// surface only as exceptions inside Handle.
    /// </summary>
    public class CancelPayWithPointsInteractor :
        IInteractorRequestHandler<CancelPayWithPointsInDto, CancelPayWithPointsOutDto>
    {
        private readonly IRules<CancelPayWithPointsInDto> _rules;
        private readonly ICommonFoodAndBeverageService _commonFoodAndBeverageService;

        public CancelPayWithPointsInteractor(IRules<CancelPayWithPointsInDto> rules,
            ICommonFoodAndBeverageService commonFoodAndBeverageService)
        {
            _rules = rules;
            _commonFoodAndBeverageService = commonFoodAndBeverageService;
        }

        public IRequestResult<CancelPayWithPointsOutDto> Handle(CancelPayWithPointsInDto data)
        {
            RequestResultBuilder<CancelPayWithPointsOutDto> cancelPaymentResultBuilder =
                new RequestResultBuilder<CancelPayWithPointsOutDto>();
            // OK is set first and only replaced on an exception. Validation errors keep OK.
            cancelPaymentResultBuilder.AddHttpStatusCode(HttpStatusCode.OK);
            try
            {
                var validationResult = _rules.Validate(data);
                if (validationResult.Any())
                {
                    foreach (IValidationResult error in validationResult)
                    {
                        cancelPaymentResultBuilder.AddMessageError("2", error.Message);
                    }
                }
                else
                {
                    var paymentWithPointsServiceOutDto = _commonFoodAndBeverageService.CancelPaymentWithPoints(data);
                    // Service error messages are added, yet the success message and value are
                    // still added afterwards, so callers must check the errors.
                    foreach (var errorMessage in paymentWithPointsServiceOutDto.ErrorMessages)
                    {
                        // Keys become codes through ToString, so an integer key 5 is reported as
                        // code "5".
                        cancelPaymentResultBuilder.AddMessageError(errorMessage.Key.ToString(), errorMessage.Value);
                    }

                    cancelPaymentResultBuilder.AddMessage("Payment canceled success");
                    cancelPaymentResultBuilder.AddValue(new CancelPayWithPointsOutDto());
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the fixed unexpected message, and any error
                // messages added before the throw stay in the builder.
                cancelPaymentResultBuilder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
                cancelPaymentResultBuilder.AddHttpStatusCode(HttpStatusCode.InternalServerError);
            }

            // Create runs after every path, so Handle reports failures inside its result instead
            // of throwing them.
            return cancelPaymentResultBuilder.Create();
        }
    }
}
