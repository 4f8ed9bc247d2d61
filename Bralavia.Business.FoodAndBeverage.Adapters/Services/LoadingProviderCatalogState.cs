/*
 * Fetches catalogs from the sync provider, maps them into the context's incoming list and tags
 * each one with the current instance sync id, then continues to SortingCatalogSyncState. When the
 * provider returns nothing, it jumps straight to CheckingProcessState.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class LoadingProviderCatalogState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public LoadingProviderCatalogState(IDateTimeProvider dateTimeProvider) : base("LOADING_PROVIDER_CATALOG")
        {
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));

            NextState = new SortingCatalogSyncState(dateTimeProvider);
        }

        public override bool Execute(SyncContext context)
        {
            // ToList reads the provider's sequence once, so the emptiness check and the mapping
            // work on the same items.
            var catalogs = context.SyncProvider.GetSyncCatalogs().ToList();

            if (catalogs != null && catalogs.Any())
            {
                context.AllCatalogsSync = context.CatalogSyncListMapper.Map(catalogs);
                context.AllCatalogsSync.ToList().ForEach(c =>
                {
                    // This needs CurrentInstanceSync to be set already, or reading its Id fails.
                    c.SyncId = context.CurrentInstanceSync.Id;
                });
            }
            else
            {
                // Sorting and the processing steps are skipped, so no expected counts are recorded
                // for this run before the check.
                context.Go(new CheckingProcessState(_dateTimeProvider), "No catalog sync to process.");
            }

            return true;
        }
    }
}
