/*
 * Record of one sync run: nullable counts of catalog rows inserted, updated and deleted, who
 * inserted it, a status, an attempt count and an optional sync date, with CreatedDate as the only
 * non-nullable date.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Domain.Entities
{
    public class InstancesSync : IInstancesSync
    {
        public long Id { get; set; }
        public int? CatalogInserted { get; set; }
        public int? CatalogUpdated { get; set; }
        public int? CatalogDeleted { get; set; }
        public string SyncInsertedBy { get; set; }
        public InstanceSyncStatus SyncStatus { get; set; }
        public int? Attemps { get; set; }
        public DateTime? SyncDate { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
