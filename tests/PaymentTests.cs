/*
 * Checks how the payment controller charges points around an order request. A successful order
 * debits the catalog price, and refusals debit nothing and create no order. A failure after the
 * charge, whether returned or thrown by the order handler, restores the balance. Each test starts
 * from coffee priced at 100 points, balances of 150 for account 42 and 50 for account 44, and two
 * terminals.
 */
using System.Linq;
using System.Net;
using Bralavia.Business.FoodAndBeverage.Adapters.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;
using Bralavia.Core.UseCases.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class PaymentTests : DbTest
    {
        private long _coffee;

        public PaymentTests()
        {
            // xUnit creates a new instance for each test, so this seeding runs before every test.
            _coffee = Catalog(501, 2, "Coffee", pricePoints: 100);
            Execute("INSERT INTO account_points VALUES (42, 150), (44, 50)");
            Execute("INSERT INTO terminals VALUES (10, 7001, 'Bank A'), (11, 0, 'Bank B')");
        }

        private static decimal Balance(long account) => Scalar<decimal>("SELECT ap_balance FROM account_points WHERE ap_account_id = @account", new { account });

        private static int Orders() => Scalar<int>("SELECT COUNT(*) FROM food_beverage_orders");

        private static RequestOrderInDto Request(long account, long catalogId, int terminal = 10, string trackData = "T") =>
            new RequestOrderInDto { AccountId = account, TerminalId = terminal, TrackData = trackData, CatalogId = catalogId, Status = OrderStatusDto.None };

        [Fact]
        public void AnOrderPaidWithPoints()
        {
            var result = Get<IPaymentController>().RequestOrder(Request(42, _coffee));

            Assert.True(result.Success);
            // 150 - 100 = 50, and the order row records the 100 points spent.
            Assert.Equal(50, Balance(42));
            Assert.Equal(100, Scalar<decimal>("SELECT fbo_points_amount FROM food_beverage_orders WHERE fbo_id = @id", new { id = result.Values.Single().Id }));
        }

        [Fact]
        public void PaymentRefusals_ChargeNothingAndPlaceNoOrder()
        {
            var controller = Get<IPaymentController>();
            var tea = Catalog(502, 2, "Tea");

            // Tea is created without pricePoints and catalog 999 does not exist; both give code
            // "1001".
            Assert.Equal("1001", controller.RequestOrder(Request(42, tea)).Messages.Single().Code);
            Assert.Equal("1001", controller.RequestOrder(Request(42, 999)).Messages.Single().Code);
            // Account 44 holds 50, less than the 100-point price, so the code is "102".
            Assert.Equal("102", controller.RequestOrder(Request(44, _coffee)).Messages.Single().Code);

            Assert.Equal((150m, 50m, 0), (Balance(42), Balance(44), Orders()));
        }

        [Fact]
        public void AnOrderThatFailsAfterTheCharge_IsRefunded()
        {
            // Terminal 11 with track data "0" makes the order request itself fail after the
            // charge, so only code "1002" is returned and the 100 points come back.
            var result = Get<IPaymentController>().RequestOrder(Request(42, _coffee, terminal: 11, trackData: "0"));

            Assert.Equal(new[] { "1002" }, result.Messages.Select(m => m.Code));
            Assert.Equal(150, Balance(42));
            Assert.Equal(0, Orders());
        }

        [Fact]
        public void AnOrderHandlerThatThrowsAfterTheCharge_IsRefunded()
        {
            // The order handler is replaced by a Throwing proxy; the controller answers 500 and
            // still refunds.
            var controller = ActivatorUtilities.CreateInstance<PaymentController>(Provider, Throwing.Of<IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto>>());

            var result = controller.RequestOrder(Request(42, _coffee));

            Assert.Equal(HttpStatusCode.InternalServerError, result.HttpStatusCode);
            Assert.Equal(150, Balance(42));
        }
    }
}
