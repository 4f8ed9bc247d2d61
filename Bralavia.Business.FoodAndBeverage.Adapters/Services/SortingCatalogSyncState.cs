/*
 * Sorts incoming catalogs against stored ones by ExternalId. Matches become updates, incoming
 * items with no stored match become inserts, and stored rows with no incoming match become
 * deletions. The three counts are written on the current instance sync as the expected totals that
 * CheckingProcessState compares later. The next step is ProcessingDeletedState.
 */
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.Adapters.Services.Sync;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class SortingCatalogSyncState : SyncState
    {
        private CatalogComparer _catalogComparer;
        private readonly IDateTimeProvider _dateTimeProvider;

        public SortingCatalogSyncState(IDateTimeProvider dateTimeProvider) : base("SORTING_CATALOG_SYNC")
        {
            _dateTimeProvider = dateTimeProvider ?? throw new System.ArgumentNullException(nameof(dateTimeProvider));

            NextState = new ProcessingDeletedState(dateTimeProvider);
            _catalogComparer = new CatalogComparer();
        }

        public override bool Execute(SyncContext context)
        {
            if (context.AllCatalogs != null && context.AllCatalogsSync != null)
            {
                // For example, with incoming A, B, C and stored A, B, D, the update list is A, B.
                // The join returns the incoming item once for every stored row with the same
                // ExternalId.
                context.CatalogSyncToUpdated = context.AllCatalogsSync
                    .Join(
                        context.AllCatalogs,
                        allSync => allSync.ExternalId,
                        allDbo => allDbo.ExternalId,
                        (allSync, allDbo) => allSync
                    )
                    .ToList();

                // Except matches by ExternalId through the comparer, drops duplicates and runs
                // lazily. It is evaluated again by each Count and by later steps, so in the
                // example the insert list is C.
                context.CatalogSyncToInserted = context.AllCatalogsSync
                    .Except(context.CatalogSyncToUpdated, _catalogComparer);

                // In the example, D is left as the only deletion.
                context.CatalogSyncToDeleted = context.AllCatalogs
                        .Except(context.CatalogSyncToUpdated, _catalogComparer)
                        .Except(context.CatalogSyncToInserted, _catalogComparer);

                // Writing these counts needs CurrentInstanceSync to be set.
                context.CurrentInstanceSync.CatalogUpdated = context.CatalogSyncToUpdated.Count();
                context.CurrentInstanceSync.CatalogInserted = context.CatalogSyncToInserted.Count();
                context.CurrentInstanceSync.CatalogDeleted = context.CatalogSyncToDeleted.Count();
            }

            return true;
        }

        /// <summary>
        /// Two catalogs count as equal when their ExternalIds are equal, whatever their other
        /// fields hold.
        /// </summary>
        private class CatalogComparer : EqualityComparer<ICatalog>
        {
            public override bool Equals(ICatalog x, ICatalog y)
            {
                return x.ExternalId == y.ExternalId;
            }

            public override int GetHashCode(ICatalog obj)
            {
                if (obj is null)
                {
                    return 0;
                }
                // The hash comes only from ExternalId, so catalogs the comparer treats as equal
                // always get equal hashes, as Except needs.
                return obj.ExternalId.GetHashCode() * 397 ^ obj.ExternalId.GetHashCode();
            }
        }
    }
}
