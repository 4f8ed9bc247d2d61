using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Adapters.Presenters;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Database;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class HostServicesTests : DbTest
    {
        [Fact]
        public void GetPlaySession_TheOpenSessionWithTrackDataAndLocation()
        {
            // Session 900 is the only one whose two trailing columns are both 0; 901 and 902 each
            // set one of them to 1.
            Execute("INSERT INTO accounts VALUES (42, 'T42'); INSERT INTO terminals VALUES (10, 0, 'Bank A'); " +
                    "INSERT INTO play_sessions VALUES (900, 42, 10, 0, 0), (901, 42, 10, 0, 1), (902, 42, 10, 1, 0)");
            var controller = Get<IPlaySessionController>();

            var session = controller.GetPlaySession(new GetPlaySessionInDto { PlaySessionId = 900, Status = 1 }).Values.Single();
            Assert.Equal((42L, 10, "T42", "Bank A"), (session.AccountId, session.TerminalId, session.TrackData, session.TerminalLocation));
            // Code "1" reports no session, both for sessions whose trailing columns are not both 0
            // and for an id with no row.
            Assert.All(new long[] { 901, 902, 999 }, id =>
                Assert.Equal("1", controller.GetPlaySession(new GetPlaySessionInDto { PlaySessionId = id }).Messages.Single().Code));
        }

        [Fact]
        public void Settings_ReadTheirRowOrTheirDefault()
        {
            var settings = Get<IGeneralParamController>();
            // With no rows the defaults are 30 minutes, "en-US", synchro off, attendant on and
            // 05:00.
            Assert.Equal((30, "en-US", false, true, new TimeSpan(5, 0, 0)),
                (settings.ExpirePeriod, settings.Language, settings.SynchroEnabled, settings.AttendantEnabled, settings.SynchroTime));

            Setting("FoodAndBeverage", "ExpireAfterMinutes", "45");
            // Only the first entry of a semicolon-separated language list is used.
            Setting("SasHost", "Language", "es-ES;en-US");
            Setting("FoodAndBeverage", "Synchro.Enabled", "1");
            Setting("FoodAndBeverage", "Attendant.Enabled", "0");
            // Synchro.Time is four digits, hours then minutes: "0730" gives 7:30.
            Setting("FoodAndBeverage", "Synchro.Time", "0730");
            Assert.Equal((45, "es-ES", true, false, new TimeSpan(7, 30, 0)),
                (settings.ExpirePeriod, settings.Language, settings.SynchroEnabled, settings.AttendantEnabled, settings.SynchroTime));

            // A value that does not parse, such as "7:30", falls back to the 05:00 default instead
            // of throwing.
            Setting("FoodAndBeverage", "Synchro.Time", "7:30");
            Assert.Equal(new TimeSpan(5, 0, 0), settings.SynchroTime);
            // Unlike SynchroTime, OrdersSize has no fallback: a non-numeric value throws
            // FormatException when the property is read.
            Setting("FoodAndBeverage", "MyOrders.MaxSize", "three");
            Assert.Throws<FormatException>(() => settings.OrdersSize);
        }

        [Fact]
        public void SynchroDateTime_IsTodaysSyncTime_OrMidnightBeforeTheSyncHour()
        {
            // SynchroDateTime is checked against the database clock, not the machine clock.
            var now = WGDB.Now;
            var settings = Get<IGeneralParamController>();
            // Each branch needs an hour before or after within the same day, so at hour 0 or 23
            // one check is skipped.
            if (now.Hour > 0)
            {
                // Worked case at 14:40: "1315" has already passed, so the result is today at
                // 13:15.
                Setting("FoodAndBeverage", "Synchro.Time", $"{now.Hour - 1:00}15");
                Assert.Equal(now.Date.AddHours(now.Hour - 1).AddMinutes(15), settings.SynchroDateTime);
            }
            if (now.Hour < 23)
            {
                // At 14:40, "1515" is still ahead, so the result is today's midnight.
                Setting("FoodAndBeverage", "Synchro.Time", $"{now.Hour + 1:00}15");
                Assert.Equal(now.Date, settings.SynchroDateTime);
            }
        }

        [Fact]
        public void CommonServices_AnswerFromTheHostSettings()
        {
            var services = Get<ICommonServices>();
            // With no settings the currency is an empty string and every flag is false.
            Assert.Equal(("", false, false, false, false, false),
                (services.NationalCurrency, services.IsCashAdvanceEnabled(), services.IsGamingTablesEnabled(), services.IsTitoMode(),
                 services.IsIntegratedChipAndCreditOperations(false), services.IsMultiSite()));

            Setting("RegionalOptions", "CurrencyISOCode", "EUR");
            Setting("CashAdvance", "Enabled", "1");
            Setting("GamingTables", "Enabled", "1");
            Setting("TITO", "TITOMode", "true");
            Setting("GamingTables", "IntegratedChipAndCreditOperations", "1");
            Setting("Site", "MultiSiteCenter", "1");
            // The chip-and-credit flag is read a second time with a virtual card and stays false
            // despite the setting; "true" turns TITO on just as "1" does.
            Assert.Equal(("EUR", true, true, true, true, false, true),
                (services.NationalCurrency, services.IsCashAdvanceEnabled(), services.IsGamingTablesEnabled(), services.IsTitoMode(),
                 services.IsIntegratedChipAndCreditOperations(false), services.IsIntegratedChipAndCreditOperations(true), services.IsMultiSite()));
        }

        [Fact]
        public void DatatablePresenter_OneColumnAPropertyNullsAsDBNull()
        {
            // Present is expected to build one column per property in declaration order, with
            // decimal? stored as decimal, and to write nulls as DBNull.Value.
            var table = new DatatablePresenter<PlaySessionRow>().Present(new List<PlaySessionRow>
            {
                new PlaySessionRow { Id = 1, Name = "a", Points = 2.5m },
                new PlaySessionRow { Id = 2 }
            });

            Assert.Equal(new[] { "Id", "Name", "Points" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(decimal), table.Columns["Points"].DataType);
            Assert.Equal(new object[] { 1L, "a", 2.5m }, table.Rows[0].ItemArray);
            // Id is a long, so the row holds 2L; the unset Name and Points become DBNull.Value.
            Assert.Equal(new object[] { 2L, DBNull.Value, DBNull.Value }, table.Rows[1].ItemArray);
        }

        /// <summary>
        /// Holds one non-nullable value, one reference and one nullable value, so each kind of
        /// column is exercised.
        /// </summary>
        private class PlaySessionRow
        {
            public long Id { get; set; }
            public string Name { get; set; }
            public decimal? Points { get; set; }
        }
    }
}
