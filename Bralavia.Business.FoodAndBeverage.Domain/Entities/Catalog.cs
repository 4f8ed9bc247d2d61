/*
 * Plain mutable record of one catalog entry: identifiers, type, optional parent, names, image
 * bytes, optional pricing and ordering, sync bookkeeping and timestamps, with Clone for copying
 * it.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Domain.Entities
{
    public class Catalog : ICatalog
    {
        public long Id { get; set; }
        public long ExternalId { get; set; }
        public CatalogType Type { get; set; }
        public long? ParentId { get; set; }
        public string Name { get; set; }
        public string LongName { get; set; }
        public byte[] Image { get; set; }
        public decimal? Price { get; set; }
        public int? Number { get; set; }
        public int? Sort { get; set; }
        public string Comment { get; set; }
        public CatalogSyncStatus SyncStatus { get; set; }
        public long SyncId { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public decimal? PricePoints { get; set; }

        public ICatalog Clone()
        {
            // MemberwiseClone makes a shallow copy; sharing the immutable strings is harmless, but
            // the Image byte array is shared, so editing its bytes through the clone also changes
            // the original.
            return (Catalog)MemberwiseClone();
        }
    }
}
