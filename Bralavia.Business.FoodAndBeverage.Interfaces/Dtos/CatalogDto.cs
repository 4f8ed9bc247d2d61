/*
 * Defines a flat catalog entry record: identifiers, type, optional parent link, names, image
 * bytes, money and points prices, ordering fields, sync status and timestamps. GetCatalogOutDto
 * and GetListCatalogOutDto inherit every property unchanged.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog;
using System;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines catalog fields
    /// </summary>
    public class CatalogDto
    {
        #region Public Properties

        /// <summary>
        /// Catalog Dto identifier
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// External Id Of Catalog Dto
        /// </summary>
        public long ExternalId { get; set; }

        public CatalogTypeDto Type { get; set; }

        /// <summary>
        /// Nullable, so an entry may have no parent.
        /// </summary>
        public long? ParentId { get; set; }

        public string Name { get; set; }

        public string LongName { get; set; }

        public byte[] Image { get; set; }

        /// <summary>
        /// Null means no price is set, which differs from zero.
        /// </summary>
        public decimal? Price { get; set; }

        public decimal? PricePoints { get; set; }

        public int? Number { get; set; }

        public int? Sort { get; set; }

        public string Comment { get; set; }

        public CatalogSyncStatusDto SyncStatus { get; set; }

        public long SyncId { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime LastUpdateDate { get; set; }

        #endregion
    }
}
