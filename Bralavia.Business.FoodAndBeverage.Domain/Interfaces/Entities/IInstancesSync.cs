/*
 * Property contract for one catalog sync run: counts of inserted, updated and deleted entries,
 * Attemps, two dates and a status.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities
{
    /// <summary>
    /// One catalog synchronisation run.
    /// </summary>
    public interface IInstancesSync
    {
        long Id { get; set; }
        int? CatalogInserted { get; set; }
        int? CatalogUpdated { get; set; }
        int? CatalogDeleted { get; set; }
        string SyncInsertedBy { get; set; }
        /// <summary>
        /// ReadyToSync is the same value as Pending, so the two cannot be told apart.
        /// </summary>
        InstanceSyncStatus SyncStatus { get; set; }
        int? Attemps { get; set; }
        DateTime? SyncDate { get; set; }
        DateTime CreatedDate { get; set; }
    }
}
