using System;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities
{
    /// <summary>
    /// A menu catalog entry as the sync steps read and write it.
    /// </summary>
    public interface ICatalog
    {
        long Id { get; set; }
        long ExternalId { get; set; }
        CatalogType Type { get; set; }
        long? ParentId { get; set; }
        string Name { get; set; }
        string LongName { get; set; }
        byte[] Image { get; set; }
        decimal? Price { get; set; }
        int? Number { get; set; }
        int? Sort { get; set; }
        string Comment { get; set; }
        CatalogSyncStatus SyncStatus { get; set; }
        long SyncId { get; set; }
        DateTime CreatedDate { get; set; }
        DateTime LastUpdateDate { get; set; }

        /// <summary>
        /// A shallow copy of the entry.
        /// </summary>
        ICatalog Clone();
    }
}
