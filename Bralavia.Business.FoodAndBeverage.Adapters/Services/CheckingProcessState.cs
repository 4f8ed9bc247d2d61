/*
 * Verifies a catalog sync run once its steps are done, but only while the current instance sync is
 * still in Processing. It counts catalog rows by sync status and compares the insert, update and
 * delete counts with the expected numbers that SortingCatalogSyncState stored on the instance
 * sync. Any row left in Error or Pending status, or any mismatch, turns the result into
 * DoneWithErrors. The status and time are then saved, and a failed save sends the context to the
 * error path. Otherwise the state hands off to EndProcessSyncState.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class CheckingProcessState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public CheckingProcessState(IDateTimeProvider dateTimeProvider) : base("CHECKING_PROCESS")
        {
            NextState = new EndProcessSyncState();
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        public override bool Execute(SyncContext context)
        {
            // The result starts as Done and can only be lowered to DoneWithErrors. No later check
            // raises it again, so a single failure decides the outcome.
            var instanceSyncStatus = InstanceSyncStatus.Done;

            if (context.CurrentInstanceSync != null && 
                context.CurrentInstanceSync.SyncStatus == InstanceSyncStatus.Processing)
            {
                // A row stays in Error status when an insert or update fell back to its error
                // path, so any such row marks the whole run.
                if (context.CatalogRepository.Count(
                    new CatalogFilter 
                    { 
                        SyncStatus = (int)CatalogSyncStatus.Error
                    }) > 0 )
                {
                    context.Logger.Warn("Any catalog sync with error.");
                    instanceSyncStatus = InstanceSyncStatus.DoneWithErrors;
                }

                if (context.CatalogRepository.Count(new CatalogFilter
                    {
                        SyncStatus = (int)CatalogSyncStatus.Pending
                    }) > 0)
                {
                    context.Logger.Warn("Any catalog sync with status pending.");
                    instanceSyncStatus = InstanceSyncStatus.DoneWithErrors;
                }

                // ProcessingInsertedState stores new rows with Processing status and
                // ProcessingUpdatedState stores changed rows as Performed, so these status counts
                // are the results actually written. Each filter sets only SyncStatus.
                var insertCount = context.CatalogRepository.Count(
                    new CatalogFilter {
                        SyncStatus = (int)CatalogSyncStatus.Processing
                    });

                var updatedSyncCount = context.CatalogRepository.Count(new CatalogFilter
                    {
                        SyncStatus = (int)CatalogSyncStatus.Performed
                    });

                var deleteCount = context.CatalogRepository.Count(
                    new CatalogFilter
                    {
                        SyncStatus = (int)CatalogSyncStatus.Deleted
                    });


                // Expected counts that were never set are treated as 0. For example, if sorting
                // expected 5 inserts and one item could not be stored even with Error status, the
                // Processing count is 4, the counts differ and the run is marked DoneWithErrors.
                var dbInserted = context.CurrentInstanceSync.CatalogInserted ?? 0;
                var dbUpdated = context.CurrentInstanceSync.CatalogUpdated ?? 0;
                var dbDeleted = context.CurrentInstanceSync.CatalogDeleted ?? 0;

                context.Logger.Message($"In Sync. Total catalog by status. Inserted: {insertCount}, Updated: {updatedSyncCount}, Deleted: '{deleteCount}'.");
                context.Logger.Message($"In DB. Total catalog by status. Inserted: {dbInserted}, Updated: {dbUpdated}, Deleted: '{dbDeleted}'.");

                if (insertCount != dbInserted)
                {
                    context.Logger.Warn("Differences between the total number of INSERTED catalogs expected and those obtained.");
                    instanceSyncStatus = InstanceSyncStatus.DoneWithErrors;
                }

                if (updatedSyncCount != dbUpdated)
                {
                    context.Logger.Warn("Differences between the total number of UPDATED catalogs expected and those obtained.");
                    instanceSyncStatus = InstanceSyncStatus.DoneWithErrors;
                }

                if (deleteCount != dbDeleted)
                {
                    context.Logger.Warn("Differences between the total number of DELETED catalogs expected and those obtained.");
                    instanceSyncStatus = InstanceSyncStatus.DoneWithErrors;
                }

                if (instanceSyncStatus == InstanceSyncStatus.DoneWithErrors)
                {
                    // The attempt counter goes up only when the run ends with errors. A clean run
                    // leaves it unchanged.
                    context.CurrentInstanceSync.Attemps = context.CurrentInstanceSync.Attemps + 1;
                }

                context.CurrentInstanceSync.SyncStatus = instanceSyncStatus;
                context.CurrentInstanceSync.SyncDate = _dateTimeProvider.Now;

                // Update returns the number of rows it affected. A result of zero or less means
                // the status was not saved, so control passes to the error state and Execute
                // returns false.
                if (context.InstanceSyncRepository.Update(context.CurrentInstanceSync) <= 0)
                {
                    context.GoError("Error updating to processing status of instanceSync.");
                    return false;
                }
            }

            // This line is also reached when there was no instance sync in Processing. In that
            // case nothing was checked or saved, and the logged status is the default Done.
            context.Logger.Message($"Checking finalized succesfully with status '{instanceSyncStatus}'");

            return true;
        }
    }
}
