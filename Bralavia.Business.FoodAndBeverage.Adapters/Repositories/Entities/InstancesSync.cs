/*
 * Maps one row of food_beverage_instances_sync through Dapper's Table, Key and Column attributes.
 * A row holds counts of catalog rows inserted, updated and deleted, plus the sync status, the
 * attempt count and the dates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dapper;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities
{
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  [Table("food_beverage_instances_sync")]
  public class InstancesSync : IInstancesSync
  {
    [Key]
    [Column("fbis_id")]
    public Int64 Id { get; set; }

    [Column("fbis_catalog_inserted")]
    public Int32? CatalogInserted { get; set; }

    [Column("fbis_catalog_updated")]
    public Int32? CatalogUpdated { get; set; }

    [Column("fbis_catalog_deleted")]
    public Int32? CatalogDeleted { get; set; }

    [Column("fbis_sync_inserted_by")]
    public String SyncInsertedBy { get; set; }

    [Column("fbis_sync_status")]
    public InstanceSyncStatus SyncStatus { get; set; }

    /// <summary>
    /// The property keeps the Attemps spelling. AutoMapper's default convention pairs members by
    /// name, so renaming only this side could leave the value uncopied.
    /// </summary>
    [Column("fbis_sync_attemps")]
    public Int32? Attemps { get; set; }

    [Column("fbis_sync_date")]
    public DateTime? SyncDate { get; set; }

    [Column("fbis_created_date")]
    public DateTime CreatedDate { get; set; }
  }
}
