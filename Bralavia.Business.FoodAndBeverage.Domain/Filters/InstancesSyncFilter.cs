/*
 * Query filter over the InstancesSync columns, exposed as an IFilter and holding values only. Each
 * column has a bare property plus Like_, Diff_, GreaterThan_, LessThan_, From_, To_, IsNull_ and
 * In_ variants. All of them are nullable or reference types, so a fresh instance has every
 * property null and a caller fills in only what it needs.
 */
using Dapper.Interfaces;
using System;

namespace Bralavia.Business.FoodAndBeverage.Domain.Filters
{
    public class InstancesSyncFilter : IFilter
    {
        /// <summary>
        /// Id group; its nine-property pattern repeats for every column in this filter.
        /// </summary>
        public long? Id { get; set; }

        public long? Like_Id { get; set; }

        public long? Diff_Id { get; set; }

        public long? GreaterThan_Id { get; set; }

        public long? LessThan_Id { get; set; }

        public long? From_Id { get; set; }

        public long? To_Id { get; set; }

        public bool? IsNull_Id { get; set; }

        /// <summary>
        /// Non-nullable long elements, matching the non-nullable InstancesSync.Id.
        /// </summary>
        public long[] In_Id { get; set; }

        public int? CatalogInserted { get; set; }

        public int? Like_CatalogInserted { get; set; }

        public int? Diff_CatalogInserted { get; set; }

        public int? GreaterThan_CatalogInserted { get; set; }

        public int? LessThan_CatalogInserted { get; set; }

        public int? From_CatalogInserted { get; set; }

        public int? To_CatalogInserted { get; set; }

        public bool? IsNull_CatalogInserted { get; set; }

        /// <summary>
        /// int?[] because CatalogInserted is nullable on the entity; the CatalogUpdated,
        /// CatalogDeleted and Attemps lists follow the same rule.
        /// </summary>
        public int?[] In_CatalogInserted { get; set; }

        public int? CatalogUpdated { get; set; }

        public int? Like_CatalogUpdated { get; set; }

        public int? Diff_CatalogUpdated { get; set; }

        public int? GreaterThan_CatalogUpdated { get; set; }

        public int? LessThan_CatalogUpdated { get; set; }

        public int? From_CatalogUpdated { get; set; }

        public int? To_CatalogUpdated { get; set; }

        public bool? IsNull_CatalogUpdated { get; set; }

        public int?[] In_CatalogUpdated { get; set; }

        public int? CatalogDeleted { get; set; }

        public int? Like_CatalogDeleted { get; set; }

        public int? Diff_CatalogDeleted { get; set; }

        public int? GreaterThan_CatalogDeleted { get; set; }

        public int? LessThan_CatalogDeleted { get; set; }

        public int? From_CatalogDeleted { get; set; }

        public int? To_CatalogDeleted { get; set; }

        public bool? IsNull_CatalogDeleted { get; set; }

        public int?[] In_CatalogDeleted { get; set; }

        /// <summary>
        /// SyncInsertedBy is a string, so every variant in this group is a string and In_ is a
        /// string array.
        /// </summary>
        public string SyncInsertedBy { get; set; }

        public string Like_SyncInsertedBy { get; set; }

        public string Diff_SyncInsertedBy { get; set; }

        public string GreaterThan_SyncInsertedBy { get; set; }

        public string LessThan_SyncInsertedBy { get; set; }

        public string From_SyncInsertedBy { get; set; }

        public string To_SyncInsertedBy { get; set; }

        public bool? IsNull_SyncInsertedBy { get; set; }

        public string[] In_SyncInsertedBy { get; set; }

        /// <summary>
        /// SyncStatus is int? here while the entity uses the InstanceSyncStatus enum, so callers
        /// cast the enum value to int.
        /// </summary>
        public int? SyncStatus { get; set; }

        public int? Like_SyncStatus { get; set; }

        public int? Diff_SyncStatus { get; set; }

        public int? GreaterThan_SyncStatus { get; set; }

        public int? LessThan_SyncStatus { get; set; }

        public int? From_SyncStatus { get; set; }

        public int? To_SyncStatus { get; set; }

        public bool? IsNull_SyncStatus { get; set; }

        /// <summary>
        /// Plain int elements, since the entity status is a non-nullable enum.
        /// </summary>
        public int[] In_SyncStatus { get; set; }

        public int? Attemps { get; set; }

        public int? Like_Attemps { get; set; }

        public int? Diff_Attemps { get; set; }

        public int? GreaterThan_Attemps { get; set; }

        public int? LessThan_Attemps { get; set; }

        public int? From_Attemps { get; set; }

        public int? To_Attemps { get; set; }

        public bool? IsNull_Attemps { get; set; }

        public int?[] In_Attemps { get; set; }

        public DateTime? SyncDate { get; set; }

        public DateTime? Like_SyncDate { get; set; }

        public DateTime? Diff_SyncDate { get; set; }

        public DateTime? GreaterThan_SyncDate { get; set; }

        public DateTime? LessThan_SyncDate { get; set; }

        public DateTime? From_SyncDate { get; set; }

        public DateTime? To_SyncDate { get; set; }

        public bool? IsNull_SyncDate { get; set; }

        /// <summary>
        /// DateTime?[] because SyncDate is nullable on the entity, unlike In_CreatedDate below,
        /// which takes non-nullable DateTime to match the non-nullable CreatedDate.
        /// </summary>
        public DateTime?[] In_SyncDate { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? Like_CreatedDate { get; set; }

        public DateTime? Diff_CreatedDate { get; set; }

        public DateTime? GreaterThan_CreatedDate { get; set; }

        public DateTime? LessThan_CreatedDate { get; set; }

        public DateTime? From_CreatedDate { get; set; }

        public DateTime? To_CreatedDate { get; set; }

        /// <summary>
        /// IsNull_ is bool?: null leaves it unset, while true and false are both explicit values.
        /// </summary>
        public bool? IsNull_CreatedDate { get; set; }

        public DateTime[] In_CreatedDate { get; set; }
    }
}
