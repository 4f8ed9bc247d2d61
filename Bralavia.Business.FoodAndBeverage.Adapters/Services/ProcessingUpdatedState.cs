/*
 * Applies incoming changes to catalogs that already exist. Stored rows are paired with incoming
 * items by ExternalId, the incoming fields are copied onto a clone of each stored row, and the
 * clone is saved as Performed. A failed save marks the stored row Error instead. The step runs
 * before ProcessingInsertedState, and CheckingProcessState later compares the Performed count with
 * the expected update count.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class ProcessingUpdatedState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public ProcessingUpdatedState(IDateTimeProvider dateTimeProvider) : base("PROCESSING_UPDATED_SYNC")
        {
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));

            NextState = new ProcessingInsertedState(dateTimeProvider);
        }

        public override bool Execute(SyncContext context)
        {
            if (context.AllCatalogs != null &&
                context.CatalogSyncToUpdated != null)
            {
                // The inner join gives one pair for each matching combination. A stored row whose
                // ExternalId appears twice in the incoming list is updated twice, and the last
                // write stays.
                context.AllCatalogs
                    .Join(context.CatalogSyncToUpdated,
                        allDbo => allDbo.ExternalId,
                        allUpdatedSync => allUpdatedSync.ExternalId,
                        (allDbo, allUpdatedSync) => new CatalogToUpdateDto
                        {
                            CatalogDbo = allDbo,
                            CatalogSync = allUpdatedSync
                        }
                    )
                    .ToList()
                    .ForEach(c =>
                    {
                        try
                        {
                            // The clone keeps the stored row's Id and its unlisted fields, so
                            // Update targets the same row. The fallback below can still save the
                            // stored object with its old values.
                            var catalogToUpdate = c.CatalogDbo.Clone();

                            catalogToUpdate.ExternalId = c.CatalogSync.ExternalId;
                            catalogToUpdate.Type = c.CatalogSync.Type;
                            catalogToUpdate.ParentId = c.CatalogSync.ParentId;
                            catalogToUpdate.Name = c.CatalogSync.Name;
                            catalogToUpdate.LongName = c.CatalogSync.LongName;
                            catalogToUpdate.Image = c.CatalogSync.Image;
                            catalogToUpdate.Price = c.CatalogSync.Price;
                            catalogToUpdate.Number = c.CatalogSync.Number;
                            catalogToUpdate.Sort = c.CatalogSync.Sort;
                            catalogToUpdate.Comment = c.CatalogSync.Comment;
                            // CheckingProcessState counts Performed rows as the updated total.
                            catalogToUpdate.SyncStatus = CatalogSyncStatus.Performed;
                            catalogToUpdate.LastUpdateDate = _dateTimeProvider.Now;

                            context.CatalogRepository.Update(catalogToUpdate);
                        }
                        catch (Exception e)
                        {
                            context.Logger.Warn($"Error updating catalog. Id : '{c.CatalogDbo.Id}'. Exception: {e.Message}.");
                            c.CatalogDbo.SyncStatus = CatalogSyncStatus.Error;
                            c.CatalogDbo.LastUpdateDate = _dateTimeProvider.Now;
                            // This Update is outside any try. If it throws, the exception leaves
                            // the ForEach and Execute, and the remaining pairs are not processed.
                            context.CatalogRepository.Update(c.CatalogDbo);
                        }
                    });
            }

            return true;
        }

        /// <summary>
        /// Holds one stored catalog and its incoming version for a single update.
        /// </summary>
        private class CatalogToUpdateDto
        {
            public ICatalog CatalogDbo { get; set; }
            public ICatalog CatalogSync { get; set; }
        }
    }
}
