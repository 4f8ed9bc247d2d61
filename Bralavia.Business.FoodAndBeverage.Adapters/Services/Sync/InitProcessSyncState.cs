/*
 * Opens a catalog sync run. It takes one pending instance-sync record, saves it as Processing with
 * the current time, and checks that the provider answers. It then marks every stored catalog as
 * Pending under that sync's Id. The catalogs are left in context.AllCatalogs for later states such
 * as ProcessingDeletedState. A true result continues to NextState (LoadingProviderCatalogState). A
 * false result follows a transition set here: EndProcessSyncState when nothing is pending, or
 * GoError on a failed save or an unreachable provider.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services.Sync
{
    public class InitProcessSyncState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;
        
        public InitProcessSyncState(IDateTimeProvider dateTimeProvider) : base("INIT_PROCESS_SYNC")
        {
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
            // The constructor fixes the chain of states, and each state builds its successor with
            // the same time provider.
            NextState = new LoadingProviderCatalogState(dateTimeProvider);
        }

        public override bool Execute(SyncContext context)
        {
            context.CurrentInstanceSync =
                context.InstanceSyncRepository.Get(
                    new InstancesSyncFilter
                    {
                        SyncStatus = (int)InstanceSyncStatus.Pending
                    });

            // Having no pending instance is a normal end of the run, not an error, so the state
            // moves to EndProcessSyncState instead of calling GoError.
            if (context.CurrentInstanceSync == null)
            {
                context.Go(new EndProcessSyncState(), "There are no instances pending.");
                return false;
            }

            context.CurrentInstanceSync.SyncStatus = InstanceSyncStatus.Processing;
            // A null attempt count is set to 0 before the record is saved.
            if (context.CurrentInstanceSync.Attemps == null)
            {
                context.CurrentInstanceSync.Attemps = 0;
            }

            context.CurrentInstanceSync.SyncDate = _dateTimeProvider.Now;
            // Update returns a count of at most zero when the record was not saved, and the run
            // stops before the provider is contacted.
            if (context.InstanceSyncRepository.Update(context.CurrentInstanceSync) <= 0)
            {
                context.GoError("Error updating to processing status of instanceSync.");
                return false;
            }

            // When Echo fails, the instance record has already been saved as Processing.
            if (context.SyncProvider.Echo())
            {
                var allCatalogs = context.CatalogRepository.GetList(new Criteria());

                // With a null or empty catalog list, no updates are made, but AllCatalogs is still
                // set and the state still returns true.
                if (allCatalogs != null && allCatalogs.Any())
                {
                    allCatalogs.ToList().ForEach(
                        c =>
                        {
                            // Each catalog is stamped with this run's sync Id and saved one by
                            // one.
                            c.SyncId = context.CurrentInstanceSync.Id;
                            c.SyncStatus = CatalogSyncStatus.Pending;
                            c.LastUpdateDate = _dateTimeProvider.Now;
                            context.CatalogRepository.Update(c);
                        });
                }

                context.AllCatalogs = allCatalogs;

                return true;
            }

            context.GoError("Provider offline.");
            return false;
        }
    }
}
