/*
 * Sends pay-with-points and cancel-payment requests to the buckets business logic inside a
 * database transaction and returns the outcome as a service DTO of numbered error messages. Each
 * method builds a bucket request with a factory and passes it with the transaction. It commits
 * only when no errors come back, then copies any errors across with their keys converted to int.
 * Any exception, including one from the factory, the call or the commit, is reported as a single
 * entry under key 1 with a method-specific prefix.
 */
using System;
using System.Data.SqlClient;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Buckets.Application.Controllers.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Database;
using WELVOLIA.Common.BucketsBusinessLogic.Factories;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class CommonFoodAndBeverageService: ICommonFoodAndBeverageService
    {
        private readonly IBucketsController _bucketsPaymentController;
        public CommonFoodAndBeverageService(IBucketsController bucketsPaymentController)
        {
            _bucketsPaymentController = bucketsPaymentController;
        }

        public PayWithPointsServiceOutDto CreatePaymentWithPoints(PayWithPointsInDto data)
        {
            var result = new PayWithPointsServiceOutDto();

            try
            {
                using (var db = new DB_TRX())
                {
                    var buckets = CreatePaymentWithPointsFactory.Create(data.AccountId, data.Amount, data.ProductName, data.TrackData);
                    var response = _bucketsPaymentController.BucketsBusinessLogic.CreatePaymentWithPoints(buckets, db.SqlTransaction);
                    
                    // The transaction is committed only when the business logic reports no errors;
                    // otherwise the using block disposes DB_TRX without any commit.
                    if (response.ErrorMessages.Count == 0)
                    {
                        db.SqlTransaction.Commit();
                    }

                    foreach (var error in response.ErrorMessages)
                    {
                        // Convert.ToInt32 throws if a key cannot be read as an integer, and the
                        // catch below then turns that into the key 1 entry.
                        result.ErrorMessages.Add(Convert.ToInt32(error.Key), error.Value);
                    }
                }
            }
            catch (Exception exception)
            {
                // Error entries copied before the exception stay in the result alongside this one.
                result.ErrorMessages.Add(1, "PayWithPoints Service:" + exception.Message);
            }

            return result;
        }

        public CancelPayWithPointsServiceOutDto CancelPaymentWithPoints(CancelPayWithPointsInDto data)
        {
            var result = new CancelPayWithPointsServiceOutDto();

            try
            {
                using (var db = new DB_TRX())
                {
                    var buckets = CancelPaymentWithPointsFactory.Create(data.AccountId, data.Amount, data.ProductName);
                    var response = _bucketsPaymentController.BucketsBusinessLogic.CancelPaymentWithPoints(buckets, db.SqlTransaction);

                    // This follows the same rule as the payment path: commit only on an empty
                    // error list, and copy the errors afterwards in either case.
                    if (response.ErrorMessages.Count == 0)
                    {
                        db.SqlTransaction.Commit();
                    }

                    foreach (var error in response.ErrorMessages)
                    {
                        result.ErrorMessages.Add(Convert.ToInt32(error.Key), error.Value);
                    }
                }
            }
            catch (Exception exception)
            {
                result.ErrorMessages.Add(1, "CancelPayWithPoints Service:" + exception.Message);
            }

            return result;
        }
    }
}
