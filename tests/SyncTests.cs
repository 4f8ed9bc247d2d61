/*
 * Drives catalog synchronisation from a temporary JSON menu file read by the MenuFile provider. It
 * checks both the catalog rows and the run rows in food_beverage_instances_sync. The constructor
 * enables sync with an export code, a sync time of 0000 and the per-test menu path, and Dispose
 * removes the file before the base teardown. The Sync tests check inserted, updated and deleted
 * counts, run status and attempts. The InsertInstancesSync tests check when a run is queued and
 * how older runs move to Timeout, ReadyToSync or Error.
 */
using System;
using System.IO;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Database;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class SyncTests : DbTest
    {
        /// <summary>
        /// A fresh GUID per instance, and so per test, keeps menu files apart.
        /// </summary>
        private readonly string _menu = Path.Combine(Path.GetTempPath(), $"fnb-menu-{Guid.NewGuid():N}.json");

        public SyncTests()
        {
            Setting("FoodAndBeverage", "Synchro.Enabled", "1");
            Setting("FoodAndBeverage", "External.ExportCode", "EXP1");
            // 0000 puts the sync time at midnight, so the current time of day is always at or past
            // it.
            Setting("FoodAndBeverage", "Synchro.Time", "0000");
            Setting("FoodAndBeverage", "Provider.Name", "MenuFile");
            Setting("FoodAndBeverage", "External.EndPoint", _menu);
        }

        public override void Dispose()
        {
            File.Delete(_menu);
            base.Dispose();
        }

        /// <summary>
        /// Writes the entries as a JSON array; tests that never call it leave the provider without
        /// a file.
        /// </summary>
        private void Menu(params string[] entries) => File.WriteAllText(_menu, "[" + string.Join(",", entries) + "]");

        /// <summary>
        /// Inserts a run directly with a chosen inserter, status and attempt count, and a creation
        /// date shifted back by whole days; it returns the run's fbis_id.
        /// </summary>
        private static long Run(InstanceSyncStatus status, int attempts, int createdDaysAgo = 0, string insertedBy = "Manual")
        {
            return Scalar<long>("INSERT INTO food_beverage_instances_sync (fbis_sync_inserted_by, fbis_sync_status, fbis_sync_attemps, fbis_created_date) " +
                                "VALUES (@insertedBy, @status, @attempts, LOCALTIMESTAMP - make_interval(days => @createdDaysAgo)) RETURNING fbis_id",
                                new { insertedBy, status = (int)status, attempts, createdDaysAgo });
        }

        /// <summary>
        /// Returns one run's inserted, updated and deleted counts, then its status and attempts.
        /// </summary>
        private static (int?, int?, int?, int, int?) RunRow(long id) =>
            Row<(int?, int?, int?, int, int?)>("SELECT fbis_catalog_inserted, fbis_catalog_updated, fbis_catalog_deleted, fbis_sync_status, fbis_sync_attemps " +
                                               "FROM food_beverage_instances_sync WHERE fbis_id = @id", new { id });

        private static int Status(long run) => Scalar<int>("SELECT fbis_sync_status FROM food_beverage_instances_sync WHERE fbis_id = @run", new { run });

        /// <summary>
        /// Flattens every catalog row into "externalId:name:syncStatus", joined by spaces in
        /// external id order, so one string comparison checks the whole table.
        /// </summary>
        private static string Catalogs() =>
            Scalar<string>("SELECT string_agg(fbc_external_id || ':' || fbc_name || ':' || fbc_sync_status, ' ' ORDER BY fbc_external_id) FROM food_beverage_catalogs");

        [Fact]
        public void Sync_InsertsThenUpdatesInsertsAndDeletes()
        {
            Menu("{\"ExternalId\":1,\"Type\":\"Category\",\"Name\":\"Drinks\"}",
                 "{\"ExternalId\":2,\"Type\":\"Product\",\"ParentId\":1,\"Name\":\"Tea\",\"Price\":2.0}",
                 "{\"ExternalId\":3,\"Type\":\"Product\",\"ParentId\":1,\"Name\":\"Coffee\"}");
            var first = Get<ISyncController>().Sync(3);
            Assert.Equal(new long[] { 1, 2, 3 }, first.Values.Single().Select(c => c.ExternalId));
            // The first run, id 1, inserts all three entries.
            Assert.Equal((3, 0, 0, (int)InstanceSyncStatus.Done, 0), RunRow(1));

            Menu("{\"ExternalId\":1,\"Type\":\"Category\",\"Name\":\"Drinks\"}",
                 "{\"ExternalId\":2,\"Type\":\"Product\",\"ParentId\":1,\"Name\":\"Green tea\",\"Price\":2.2}",
                 "{\"ExternalId\":4,\"Type\":\"Product\",\"ParentId\":1,\"Name\":\"Juice\"}");
            Assert.True(Get<ISyncController>().Sync(3).Success);
            // In the second run Juice is inserted, and Drinks and Tea both count as updated
            // although Drinks did not change. Coffee, missing from the menu, counts as deleted.
            Assert.Equal((1, 2, 1, (int)InstanceSyncStatus.Done, 0), RunRow(2));
            // Coffee's row is kept with sync status 3; Juice has 1, and the entries present in
            // both menus have 2.
            Assert.Equal("1:Drinks:2 2:Green tea:2 3:Coffee:3 4:Juice:1", Catalogs());
        }

        [Fact]
        public void Sync_AnEntryTheTableCannotHold_LeavesTheOthersInserted()
        {
            // The first price is too large for the table to hold, so only that entry fails.
            Menu("{\"ExternalId\":1,\"Type\":\"Product\",\"Name\":\"Feast\",\"Price\":10000000000000000}",
                 "{\"ExternalId\":2,\"Type\":\"Product\",\"Name\":\"Tea\"}");

            Get<ISyncController>().Sync(3);

            Assert.Equal("2:Tea:1", Catalogs());
            // The failed entry turns the run DoneWithErrors.
            Assert.Equal((int)InstanceSyncStatus.DoneWithErrors, Status(1));
        }

        [Fact]
        public void Sync_WithTheProviderUnreachable_EndsInErrorAndCountsTheAttempt()
        {
            // No menu file was written, so the provider cannot be reached. The call still
            // succeeds, while the run ends Error with one attempt counted.
            Assert.True(Get<ISyncController>().Sync(3).Success);
            Assert.Equal((int)InstanceSyncStatus.Error, Status(1));
            Assert.Equal(1, Scalar<int>("SELECT fbis_sync_attemps FROM food_beverage_instances_sync"));
        }

        [Fact]
        public void Sync_WithDefaultProvider_AddsChangesAndDeletesNoEntry()
        {
            // An empty provider name selects the default provider; existing entries stay at sync
            // status 0 and the run ends DoneWithErrors.
            Setting("FoodAndBeverage", "Provider.Name", "");
            Catalog(1, 2, "Coffee");
            Catalog(2, 2, "Tea");

            Get<ISyncController>().Sync(3);

            Assert.Equal("1:Coffee:0 2:Tea:0", Catalogs());
            Assert.Equal((int)InstanceSyncStatus.DoneWithErrors, Status(1));
        }

        [Fact]
        public void Sync_DisabledOrWithoutExportCode()
        {
            Setting("FoodAndBeverage", "External.ExportCode", "");
            // With sync enabled but no export code, the result carries code "3".
            Assert.Equal("3", Get<ISyncController>().Sync(3).Messages.Single().Code);
            Setting("FoodAndBeverage", "Synchro.Enabled", "0");
            // Disabling sync gives this message even though the export code is still empty, and
            // neither call queues a run.
            Assert.Equal("Synchro disabled.", Get<ISyncController>().Sync(3).Messages.Single().Text);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM food_beverage_instances_sync"));
        }

        [Fact]
        public void InsertInstancesSync_QueuesOneRun()
        {
            var controller = Get<IInstancesSyncController>();

            var queued = controller.InsertInstancesSync(new InsertInstancesSyncInDto { SyncInsertedBy = "Manual", NumberAttemps = 3 });
            Assert.Equal("Manual", queued.Values.Single().SyncInsertedBy);
            Assert.Equal((int)InstanceSyncStatus.ReadyToSync, Status(1));

            // A second request while a run is ReadyToSync returns no values and adds no row.
            var blocked = controller.InsertInstancesSync(new InsertInstancesSyncInDto { SyncInsertedBy = "Manual", NumberAttemps = 3 });
            Assert.Null(blocked.Values);
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM food_beverage_instances_sync"));
        }

        [Fact]
        public void InsertInstancesSync_NothingIsQueuedBeforeTheSyncTime()
        {
            Setting("FoodAndBeverage", "Synchro.Time", "2359");
            // From 23:59 onward the sync time has passed and a run would be queued, so the test
            // returns early.
            if (WGDB.Now.TimeOfDay >= new TimeSpan(23, 59, 0))
            {
                return;
            }
            Assert.Null(Get<IInstancesSyncController>().InsertInstancesSync(new InsertInstancesSyncInDto { NumberAttemps = 3 }).Values);
        }

        [Fact]
        public void InsertInstancesSync_ASystemRunFromBeforeTheLastSyncTimeLapses()
        {
            // A System run created a day ago, before the latest sync time, and still ReadyToSync.
            var old = Run(InstanceSyncStatus.ReadyToSync, 0, createdDaysAgo: 1, insertedBy: "System");

            Assert.NotNull(Get<IInstancesSyncController>().InsertInstancesSync(new InsertInstancesSyncInDto { SyncInsertedBy = "System", NumberAttemps = 3 }).Values);
            // The new System request is queued, and the old run is set to Timeout.
            Assert.Equal((int)InstanceSyncStatus.Timeout, Status(old));
        }

        [Fact]
        public void InsertInstancesSync_RequeuesFailedRunsUnderTheAttempts_AndMarksTheOthersError()
        {
            // One failed start so far, below the limit of 3 attempts.
            var failed = Run(InstanceSyncStatus.ErrorStartSync, 1);
            var controller = Get<IInstancesSyncController>();

            // The failed run is put back to ReadyToSync instead of a new run being queued.
            Assert.Null(controller.InsertInstancesSync(new InsertInstancesSyncInDto { NumberAttemps = 3 }).Values);
            Assert.Equal((int)InstanceSyncStatus.ReadyToSync, Status(failed));

            // Every run now sits at 3 attempts, the limit.
            Execute("UPDATE food_beverage_instances_sync SET fbis_sync_status = @status, fbis_sync_attemps = 3", new { status = (int)InstanceSyncStatus.Timeout });
            Assert.NotNull(controller.InsertInstancesSync(new InsertInstancesSyncInDto { NumberAttemps = 3 }).Values);
            // With no run left to retry, a new one is queued and the failed run is marked Error.
            Assert.Equal((int)InstanceSyncStatus.Error, Status(failed));
        }
    }
}
