/*
 * Stores each catalog that sorting classed as new. Each item is inserted as a clone with
 * Processing status and the current creation and update times. When an insert fails, the original
 * item is marked Error and inserted instead, so the row still exists for CheckingProcessState to
 * count. After this the chain moves on to CheckingProcessState.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class ProcessingInsertedState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public ProcessingInsertedState(IDateTimeProvider dateTimeProvider) : base("PROCESSING_INSERTED_SYNC")
        {
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));

            NextState = new CheckingProcessState(dateTimeProvider);
        }

        public override bool Execute(SyncContext context)
        {
            // Both lists must be set. Sorting fills the insert list only when both stored and
            // incoming catalogs were loaded.
            if (context.AllCatalogs != null &&
                context.CatalogSyncToInserted != null)
            {
                // The insert list is a deferred Except query built by sorting, and ToList runs it
                // here.
                context.CatalogSyncToInserted.ToList().ForEach(c =>
                {
                    try
                    {
                        // The insert uses a clone, so the stamps from this attempt never reach the
                        // original item. The fallback below then sets only the Error status and
                        // the update time on the original.
                        var catalogInsert = c.Clone();
                        // CheckingProcessState counts Processing rows as the inserted total.
                        catalogInsert.SyncStatus = CatalogSyncStatus.Processing;
                        catalogInsert.CreatedDate = _dateTimeProvider.Now;
                        catalogInsert.LastUpdateDate = _dateTimeProvider.Now;
                        context.CatalogRepository.Insert(catalogInsert);
                    }
                    catch (Exception e)
                    {
                        context.Logger.Warn($"Error inserting catalog. IdExternal : '{c.ExternalId}'. Exception: {e.Message}.");
                        c.LastUpdateDate = _dateTimeProvider.Now;
                        c.SyncStatus = CatalogSyncStatus.Error;
                        try
                        {
                            context.CatalogRepository.Insert(c);
                        }
                        catch (Exception eError)
                        {
                            // The item cannot be stored at all; the loop goes on with the next
                            // one and the checking step finds the missing insert.
                            context.Logger.Warn($"Error inserting catalog with error status. IdExternal : '{c.ExternalId}'. Exception: {eError.Message}.");
                        }
                    }
                });
            }

            return true;
        }
    }
}
