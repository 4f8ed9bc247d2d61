/*
 * Marks for deletion each stored catalog whose ExternalId appears in the provider's deleted list
 * gathered earlier in the context, and then always hands over to ProcessingUpdatedState. The
 * updated status is written through a clone. If that write throws, the original catalog is saved
 * as ApplyDeleteFailed instead.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services.Sync
{
    public class ProcessingDeletedState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public ProcessingDeletedState(IDateTimeProvider dateTimeProvider) : base("PROCESSING_DELETE_SYNC")
        {
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
            NextState = new ProcessingUpdatedState(dateTimeProvider);
        }

        public override bool Execute(SyncContext context)
        {
            // If either list is null, nothing is changed and the run still moves on.
            if (context.AllCatalogs != null && context.CatalogSyncToDeleted != null)
            {
                // This is an inner join on ExternalId, so a stored catalog matching two deleted
                // entries is updated twice, and stored catalogs with no match are left untouched.
                context.AllCatalogs.ToList()
                    .Join(context.CatalogSyncToDeleted, allDbo => allDbo.ExternalId, allDeleteSync => allDeleteSync.ExternalId, (allDbo, allDeleteSync) => allDbo)
                    .ToList().ForEach(
                        c =>
                        {
                            try
                            {
                                // The original object stays unchanged, so the catch can record the
                                // failure on it.
                                var catalogClone = c.Clone();
                                catalogClone.SyncStatus = CatalogSyncStatus.ApplyDelete;
                                catalogClone.LastUpdateDate = _dateTimeProvider.Now;
                                context.CatalogRepository.Update(catalogClone);
                            }
                            catch (Exception e)
                            {
                                context.Logger.Warn($"Error deleting catalog. Id : '{c.Id}'. Exception: {e.Message}.");
                                c.SyncStatus = CatalogSyncStatus.ApplyDeleteFailed;
                                c.LastUpdateDate = _dateTimeProvider.Now;
                                // An exception from this second Update is not caught and leaves
                                // Execute, so the remaining catalogs are not processed.
                                context.CatalogRepository.Update(c);
                            }
                        });
            }

            return true;
        }
    }
}
