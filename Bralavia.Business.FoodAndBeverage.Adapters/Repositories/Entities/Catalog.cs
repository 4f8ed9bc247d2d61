/*
 * Maps one row of the food_beverage_catalogs table to properties through Dapper's Table, Key and
 * Column attributes, with Id as the key. It implements ICatalog so it can stand wherever that
 * interface is expected.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dapper;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities
{
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  [Table("food_beverage_catalogs")]
  public class Catalog : ICatalog
  {
    [Key]
    [Column("fbc_id")]
    public long Id { get; set; }

    [Column("fbc_external_id")]
    public long ExternalId { get; set; }

    [Column("fbc_type")]
    public CatalogType Type { get; set; }

    [Column("fbc_parent_id")]
    public long? ParentId { get; set; }

    [Column("fbc_name")]
    public string Name { get; set; }

    [Column("fbc_long_name")]
    public string LongName { get; set; }

    [Column("fbc_image")]
    public byte[] Image { get; set; }

    [Column("fbc_price")]
    public decimal? Price { get; set; }

    [Column("fbc_number")]
    public int? Number { get; set; }

    [Column("fbc_sort")]
    public int? Sort { get; set; }

    [Column("fbc_comment")]
    public string Comment { get; set; }

    [Column("fbc_sync_status")]
    public CatalogSyncStatus SyncStatus { get; set; }

    [Column("fbc_sync_id")]
    public long SyncId { get; set; }

    [Column("fbc_created_date")]
    public DateTime CreatedDate { get; set; }

    [Column("fbc_last_update_date")]
    public DateTime LastUpdateDate { get; set; }
    /// <summary>
    /// Nullable like Price, so a row may carry a money price, a points price, both or neither.
    /// </summary>
    [Column("fbc_price_points")]
    public decimal? PricePoints { get; set; }

    /// <summary>
    /// Returns a shallow copy. Value and nullable members are duplicated, but the Image byte array
    /// is shared with the original, so writing into the clone's Image bytes changes both objects.
    /// </summary>
    public ICatalog Clone()
    {
      return (Catalog)this.MemberwiseClone();
    }
  }
}
