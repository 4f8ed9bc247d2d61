/*
 * Checks order expiry: orders are inserted with request dates in the past, expiry runs through the
 * sync controller or through an ExpireOrdersInteractor built directly, and the stored statuses and
 * recorded alarms are read back. The second test puts AlarmRecorder in as the Intellia repository
 * to see that every alarm is attempted and every order still expires when each alarm call throws.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.UseCases.Interactors;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class ExpireOrdersTests : DbTest
    {
        private static int StoredStatus(long id) => Scalar<int>("SELECT fbo_status FROM food_beverage_orders WHERE fbo_id = @id", new { id });

        [Fact]
        public void ExpireOrders_ExpiresOnlyOpenOrdersOlderThanThePeriod()
        {
            // With a 30-minute period, orders requested 40 minutes ago are due and the one
            // requested 29 minutes ago is not.
            Setting("FoodAndBeverage", "ExpireAfterMinutes", "30");
            var requested = Order(42, (int)OrderStatus.Requested, minutesAgo: 40);
            var active = Order(42, (int)OrderStatus.Active, minutesAgo: 40);
            var queued = Order(42, (int)OrderStatus.Queued, catalogType: 3, minutesAgo: 40);
            var recent = Order(42, (int)OrderStatus.Active, minutesAgo: 29);
            var rejected = Order(42, (int)OrderStatus.Rejected, minutesAgo: 40);
            var cancelled = Order(42, (int)OrderStatus.Cancelled, minutesAgo: 40);
            var controller = Get<ISyncController>();

            var expired = controller.ExpireOrders();
            // Requested, Active and Queued count as open; the returned list holds only the orders
            // expired by this call.
            Assert.Equal(new[] { requested, active, queued }, expired.Values.Select(o => o.Id));
            Assert.All(new[] { requested, active, queued }, id => Assert.Equal((int)OrderStatus.Expired, StoredStatus(id)));
            // The recent order and the Rejected and Cancelled ones keep the status codes they were
            // stored with.
            Assert.Equal(new[] { 1, 9, 5 }, new[] { recent, rejected, cancelled }.Select(StoredStatus));

            // A second run finds nothing due; an empty run is still a success, with null Values.
            var again = controller.ExpireOrders();
            Assert.Null(again.Values);
            Assert.True(again.Success);
        }

        [Fact]
        public void ExpireOrders_AnAlarmFailureDoesNotStopTheOthers()
        {
            // No ExpireAfterMinutes row is written, so the 30-minute default applies (see the
            // settings test) and all three 40-minute-old orders are due.
            Setting("Intellia", "Enabled", "1");
            Order(42, (int)OrderStatus.Active, catalogType: 2, minutesAgo: 40);
            Order(43, (int)OrderStatus.Queued, catalogType: 3, minutesAgo: 40);
            Order(44, (int)OrderStatus.Active, catalogType: 1, minutesAgo: 40);
            // Every alarm call throws, whatever the terminal.
            var alarms = new AlarmRecorder { Answer = terminal => throw new InvalidOperationException("alarm down") };
            // ActivatorUtilities takes the other constructor arguments from Provider and uses
            // alarms for the IIntelliaRepository parameter.
            var interactor = ActivatorUtilities.CreateInstance<ExpireOrdersInteractor>(Provider, alarms);

            var result = interactor.Handle(new GetExpireListOrderInDto());

            Assert.Equal(3, result.Values.Count());
            // Alarms go out for the catalog type 2 and 3 orders but not for type 1, both with
            // alarm type 1902; both are recorded although each throws.
            Assert.Equal(new[] { "expired 10 42 1902", "expired 10 43 1902" }, alarms.Calls);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM food_beverage_orders WHERE fbo_status <> @expired", new { expired = (int)OrderStatus.Expired }));
        }
    }
}
