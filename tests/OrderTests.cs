/*
 * Exercises the order controller and the order-request interactor against a database. Rows are
 * seeded through DbTest helpers, and stored columns are read back with SQL to check what each call
 * persisted. The tests cover lookup by id, filtering by status, listing an account's orders,
 * requests through a file-based menu provider, attendant alarms, status updates and points refunds
 * on rejection. Where a dependency must fail, the interactor is built with ActivatorUtilities, so
 * a Throwing proxy or an alarm recorder replaces one registered service while the rest still comes
 * from Provider.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.UseCases.Interactors;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class OrderTests : DbTest
    {
        /// <summary>
        /// Reads the raw fbo_status integer, so assertions compare against domain OrderStatus
        /// values rather than the DTO mapping.
        /// </summary>
        private static int StoredStatus(long id) => Scalar<int>("SELECT fbo_status FROM food_beverage_orders WHERE fbo_id = @id", new { id });

        /// <summary>
        /// Reads the raw provider status column, compared against domain ProviderStatus values.
        /// </summary>
        private static int StoredProviderStatus(long id) => Scalar<int>("SELECT fbo_provider_status FROM food_beverage_orders WHERE fbo_id = @id", new { id });

        /// <summary>
        /// Reads one account's points balance, used to check that a refund lands exactly once.
        /// </summary>
        private static decimal Balance(long account) => Scalar<decimal>("SELECT ap_balance FROM account_points WHERE ap_account_id = @account", new { account });

        [Fact]
        public void GetOrder()
        {
            Order(42, 1);
            var second = Order(43, 6, trackData: "T43");
            var controller = Get<IOrderController>();

            var order = controller.GetOrder(new GetOrderInDto { Id = second }).Values.Single();
            // The second seeded order is looked up by the id Order returned, and the stored status
            // 6 comes back as OpenAttendant.
            Assert.Equal((43, OrderStatusDto.OpenAttendant, "T43"), (order.AccountId, order.Status, order.TrackData));
            // An id with no row gives a single message with code "1".
            Assert.Equal("1", controller.GetOrder(new GetOrderInDto { Id = 999 }).Messages.Single().Code);
        }

        [Fact]
        public void GetOrders_ByEnumStatusAndList()
        {
            Order(42, (int)OrderStatus.Active);
            Order(42, (int)OrderStatus.Rejected);
            Order(42, (int)OrderStatus.Expired);
            Order(43, (int)OrderStatus.Active);
            var controller = Get<IOrderController>();

            // Rejected and Expired rows are left out, so the result lists accounts 42 and 43 in
            // that order.
            var active = controller.GetOrders(new GetListOrderInDto { Filter = new OrderFilter { Status = OrderStatus.Active, TrackData = null } });
            Assert.Equal(new long[] { 42, 43 }, active.Values.Select(o => o.AccountId));

            // AccountId narrows the search to 42's three rows and In_Status keeps Active and
            // Rejected. Ordering by Status descending puts Rejected first, so the stored Rejected
            // value sorts above Active, which comes back as the DTO status Open.
            var listed = controller.GetOrders(new GetListOrderInDto
            {
                Filter = new OrderFilter { AccountId = 42, In_Status = new[] { OrderStatus.Active, OrderStatus.Rejected } },
                Option = new Option { OrderBy = "Status desc" }
            });
            Assert.Equal(new[] { OrderStatusDto.Rejected, OrderStatusDto.Open }, listed.Values.Select(o => o.Status));
        }

        [Fact]
        public void UpdateOrderAccount_ListsAnAccountsOrdersByStatus()
        {
            Order(42, (int)OrderStatus.Active, trackData: "T42", folioAccountId: 7);
            Order(42, (int)OrderStatus.Active, trackData: null, folioAccountId: 8);
            Order(42, (int)OrderStatus.Cancelled, trackData: null);
            Order(43, (int)OrderStatus.Active, trackData: null);
            var controller = Get<IOrderController>();

            // Open matches 42's two Active rows; the Cancelled row and account 43 are left out.
            Assert.Equal(2, controller.UpdateOrderAccount(new UpdateOrderAccountInDto { AccountId = 42, Status = OrderStatusDto.Open }).Values.Count());
            // FolioAccountId narrows the match further, to the single order with folio 7.
            Assert.Equal("T42", controller.UpdateOrderAccount(new UpdateOrderAccountInDto { AccountId = 42, Status = OrderStatusDto.Open, FolioAccountId = 7 }).Values.Single().TrackData);
            Assert.Single(controller.UpdateOrderAccount(new UpdateOrderAccountInDto { AccountId = 42, Status = OrderStatusDto.Cancelled }).Values);

            // When the only matching order has null track data, the test expects a single
            // placeholder value with Id 0 and the message "data was not retrieved", not an empty
            // list.
            var noTrackData = controller.UpdateOrderAccount(new UpdateOrderAccountInDto { AccountId = 42, Status = OrderStatusDto.Open, FolioAccountId = 8 });
            Assert.Equal(0, noTrackData.Values.Single().Id);
            Assert.Equal("data was not retrieved", noTrackData.Messages.Single().Text);
        }

        [Fact]
        public void RequestOrder_ProductAttendantCallAndNonCardedPlayers()
        {
            // A GUID in the name keeps the temp path unique; the MenuFile provider gets it as its
            // endpoint, and the test later reads menu + ".orders" beside it.
            var menu = Path.Combine(Path.GetTempPath(), $"fnb-menu-{Guid.NewGuid():N}.json");
            Setting("FoodAndBeverage", "Provider.Name", "MenuFile");
            Setting("FoodAndBeverage", "External.EndPoint", menu);
            // Terminal 10 carries 7001 in its second column and terminal 11 carries 0; the
            // attendant call below takes its account from terminal 10.
            Execute("INSERT INTO terminals VALUES (10, 7001, 'Bank A'), (11, 0, 'Bank B')");
            var coffee = Catalog(501, 2, "Coffee");
            var controller = Get<IOrderController>();

            // Once the provider accepts it, a product order is stored Active with provider status
            // Confirmed.
            var product = controller.RequestOrder(new RequestOrderInDto { AccountId = 42, TerminalId = 10, TrackData = "T42", CatalogId = coffee, Status = OrderStatusDto.None }).Values.Single();
            Assert.Equal((ProviderStatusDto.ConfirmedResponse, CatalogTypeDto.Product), (product.StatusProvider, product.CatalogType));
            Assert.Equal((int)OrderStatus.Active, StoredStatus(product.Id));
            Assert.Equal((int)ProviderStatus.Confirmed, StoredProviderStatus(product.Id));

            // An attendant call with TrackData "0" and no AccountId gets account 7001 from
            // terminal 10, comes back with null track data and needs no catalog id.
            var call = controller.RequestOrder(new RequestOrderInDto { TerminalId = 10, TrackData = "0", Status = OrderStatusDto.OpenAttendant }).Values.Single();
            Assert.Equal((7001L, null, CatalogTypeDto.ViewAttendantButton), (call.AccountId, call.TrackData, call.CatalogType));
            // There is one line per accepted request: the product order and the attendant call.
            Assert.Equal(2, File.ReadAllLines(menu + ".orders").Length);

            // Terminal 11 gives no account and TrackData is empty, so the request fails with code
            // "2" and no row is added; the count stays at 2.
            var unlinked = controller.RequestOrder(new RequestOrderInDto { TerminalId = 11, TrackData = "", CatalogId = coffee, Status = OrderStatusDto.None });
            Assert.Equal("2", unlinked.Messages.Single().Code);
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM food_beverage_orders"));
            // The companion file lives in the shared temp folder, so the test deletes it itself.
            File.Delete(menu + ".orders");
        }

        [Fact]
        public void RequestOrder_ProviderRefusalIsAnErrorAndMarksTheRow()
        {
            Setting("FoodAndBeverage", "Provider.Name", "MenuFile");
            // A path inside a missing folder makes the provider refuse the order.
            Setting("FoodAndBeverage", "External.EndPoint", "/nonexistent-folder/menu.json");

            var result = Get<IOrderController>().RequestOrder(new RequestOrderInDto { AccountId = 42, TerminalId = 10, TrackData = "T42", CatalogId = 1, Status = OrderStatusDto.None });

            Assert.Equal("2", result.Messages.Single().Code);
            // The refusal is still recorded: the first order row of this test, id 1, keeps
            // provider status Error.
            Assert.Equal((int)ProviderStatus.Error, StoredProviderStatus(1));
        }

        [Fact]
        public void RequestOrder_ACatalogLookupThatThrows_IsAnErrorResult()
        {
            // ActivatorUtilities uses the Throwing proxy for the ICatalogRepository parameter and
            // resolves the others from Provider, so the catalog lookup throws inside Handle.
            var interactor = ActivatorUtilities.CreateInstance<RequestOrderInteractor>(Provider, Throwing.Of<ICatalogRepository>());

            var result = interactor.Handle(new RequestOrderInDto { AccountId = 42, TerminalId = 10, TrackData = "T42", CatalogId = 1, Status = OrderStatusDto.None });

            // The exception comes back as a result with code "2" instead of escaping Handle.
            Assert.Equal("2", result.Messages.Single().Code);
        }

        [Fact]
        public void RequestOrder_AttendantAlarmRules()
        {
            Setting("Intellia", "Enabled", "1");
            var food = Catalog(501, 2, "Coffee");
            var category = Catalog(502, 1, "Drinks");
            var alarms = new AlarmRecorder();
            var interactor = ActivatorUtilities.CreateInstance<RequestOrderInteractor>(Provider, alarms);
            RequestOrderInDto Request(long catalogId) => new RequestOrderInDto { AccountId = 42, TerminalId = 10, TrackData = "T42", CatalogId = catalogId, Status = OrderStatusDto.None };

            Assert.True(interactor.Handle(Request(food)).Success);
            Assert.True(interactor.Handle(Request(category)).Success);
            // Only the type 2 entry raised an alarm; the type 1 entry succeeded without one. The
            // recorded call carries terminal 10 and account 42.
            Assert.Equal(new[] { "create 10 42 1902" }, alarms.Calls);

            // DefaultProvider cancels an order whose alarm fails.
            alarms.Answer = terminal => false;
            // With every alarm refused, the request reports error code "2".
            var failed = interactor.Handle(Request(food));
            Assert.Equal("2", failed.Messages.Single(m => m.IsError).Code);
            // The newest row is the one this failed request inserted, and it ends Cancelled with
            // provider status Error.
            var id = Scalar<long>("SELECT MAX(fbo_id) FROM food_beverage_orders");
            Assert.Equal(((int)OrderStatus.Cancelled, (int)ProviderStatus.Error), (StoredStatus(id), StoredProviderStatus(id)));
        }

        [Fact]
        public void UpdateStateOrder_SetsStatusAndDate()
        {
            var id = Order(42, (int)OrderStatus.Active);
            // Captured before the update so that the later read can show the date moved forward.
            var before = Scalar<DateTime>("SELECT fbo_last_update_date FROM food_beverage_orders WHERE fbo_id = @id", new { id });
            var controller = Get<IOrderController>();

            var updated = controller.UpdateStateOrder(new UpdateStateOrderInDto { Id = id, Status = OrderStatusDto.Paid }).Values.Single();
            Assert.Equal(OrderStatusDto.Paid, updated.Status);
            // Paid is stored as 3.
            Assert.Equal(3, StoredStatus(id));
            Assert.True(Scalar<DateTime>("SELECT fbo_last_update_date FROM food_beverage_orders WHERE fbo_id = @id", new { id }) > before);
            Assert.Equal("1", controller.UpdateStateOrder(new UpdateStateOrderInDto { Id = 999, Status = OrderStatusDto.Rejected }).Messages.Single().Code);
        }

        [Fact]
        public void RejectingAnOrderPaidWithPoints_RefundsOnceAndStopsWhenTheRefundFails()
        {
            var coffee = Catalog(501, 2, "Coffee", pricePoints: 100);
            Execute("INSERT INTO account_points VALUES (42, 400)");
            // An Active order paid with 100 points, against a balance of 400.
            var paid = Order(42, (int)OrderStatus.Active, points: 100, catalogId: coffee);
            var controller = Get<IOrderController>();

            Assert.True(controller.UpdateStateOrder(new UpdateStateOrderInDto { Id = paid, Status = OrderStatusDto.Rejected }).Success);
            // Rejecting returns the 100 points: 400 + 100 = 500.
            Assert.Equal(500, Balance(42));
            Assert.Equal((int)OrderStatus.Rejected, StoredStatus(paid));
            // A second rejection of the same order leaves the balance at 500, so the refund is
            // made only once.
            controller.UpdateStateOrder(new UpdateStateOrderInDto { Id = paid, Status = OrderStatusDto.Rejected });
            Assert.Equal(500, Balance(42));

            // Account 43 has no account_points row, so its refund cannot be made.
            var noBalance = Order(43, (int)OrderStatus.Active, points: 100, catalogId: coffee);
            var failed = controller.UpdateStateOrder(new UpdateStateOrderInDto { Id = noBalance, Status = OrderStatusDto.Rejected });
            Assert.False(failed.Success);
            Assert.Equal(HttpStatusCode.BadRequest, failed.HttpStatusCode);
            // Both code "2" and code "101" are reported, and the order stays Active because the
            // status change is not applied when the refund fails.
            Assert.Equal(new[] { "2", "101" }, failed.Messages.Where(m => m.IsError).Select(m => m.Code));
            Assert.Equal((int)OrderStatus.Active, StoredStatus(noBalance));
        }
    }
}
