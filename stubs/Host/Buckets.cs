// Stand-in for the host's loyalty points module (Bralavia.Buckets.*, WELVOLIA.Common.BucketsBusinessLogic):
// point balances live in the account_points table; a payment takes points from the balance and a
// cancellation puts them back, inside the transaction it is given.
using System.Collections.Generic;
using System.Data;
using Bralavia.Buckets.Application.Controllers.Interfaces;
using Dapper;
using WELVOLIA.Common.BucketsBusinessLogic.Factories;

namespace WELVOLIA.Common.BucketsBusinessLogic.Factories
{
    /// <summary>
    /// One points movement: Amount points of AccountId for ProductName.
    /// </summary>
    public class BucketsPointsMovement
    {
        public long AccountId { get; set; }
        public decimal Amount { get; set; }
        public string ProductName { get; set; }
        public string TrackData { get; set; }
    }

    public static class CreatePaymentWithPointsFactory
    {
        public static BucketsPointsMovement Create(long accountId, decimal amount, string productName, string trackData)
        {
            return new BucketsPointsMovement { AccountId = accountId, Amount = amount, ProductName = productName, TrackData = trackData };
        }
    }

    public static class CancelPaymentWithPointsFactory
    {
        public static BucketsPointsMovement Create(long accountId, decimal amount, string productName)
        {
            return new BucketsPointsMovement { AccountId = accountId, Amount = amount, ProductName = productName };
        }
    }
}

namespace Bralavia.Buckets.Application.Controllers.Interfaces
{
    /// <summary>
    /// ErrorMessages is keyed by a numeric code; empty means the movement was applied.
    /// </summary>
    public class BucketsResponse
    {
        public Dictionary<string, string> ErrorMessages { get; } = new Dictionary<string, string>();
    }

    public interface IBucketsBusinessLogic
    {
        BucketsResponse CreatePaymentWithPoints(BucketsPointsMovement movement, IDbTransaction transaction);
        BucketsResponse CancelPaymentWithPoints(BucketsPointsMovement movement, IDbTransaction transaction);
    }

    public interface IBucketsController
    {
        IBucketsBusinessLogic BucketsBusinessLogic { get; }
    }
}

namespace Bralavia.Buckets.Application.Controllers
{
    public class BucketsController : IBucketsController
    {
        public IBucketsBusinessLogic BucketsBusinessLogic { get; } = new PointsBusinessLogic();

        private class PointsBusinessLogic : IBucketsBusinessLogic
        {
            public const string UNKNOWN_ACCOUNT = "101";
            public const string NOT_ENOUGH_POINTS = "102";

            public BucketsResponse CreatePaymentWithPoints(BucketsPointsMovement movement, IDbTransaction transaction)
            {
                return Move(movement, -movement.Amount, transaction);
            }

            public BucketsResponse CancelPaymentWithPoints(BucketsPointsMovement movement, IDbTransaction transaction)
            {
                return Move(movement, movement.Amount, transaction);
            }

            private static BucketsResponse Move(BucketsPointsMovement movement, decimal change, IDbTransaction transaction)
            {
                var response = new BucketsResponse();
                var balance = transaction.Connection.QueryFirstOrDefault<decimal?>(
                    "SELECT ap_balance FROM account_points WHERE ap_account_id = @AccountId FOR UPDATE",
                    new { movement.AccountId }, transaction);
                if (balance == null)
                {
                    response.ErrorMessages.Add(UNKNOWN_ACCOUNT, $"Account {movement.AccountId} has no points balance");
                }
                else if (balance + change < 0)
                {
                    response.ErrorMessages.Add(NOT_ENOUGH_POINTS, $"Account {movement.AccountId} has {balance} points, {movement.Amount} needed");
                }
                else
                {
                    transaction.Connection.Execute(
                        "UPDATE account_points SET ap_balance = ap_balance + @change WHERE ap_account_id = @AccountId",
                        new { change, movement.AccountId }, transaction);
                }
                return response;
            }
        }
    }
}
