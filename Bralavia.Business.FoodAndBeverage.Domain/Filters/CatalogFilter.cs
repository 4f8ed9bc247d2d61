/*
 * Query filter over the Catalog columns, passed around as an IFilter. Each column appears as a
 * bare property and, for every column except PricePoints, as a set of prefixed variants (Like_,
 * Diff_, GreaterThan_, LessThan_, From_, To_, IsNull_, In_). Every property is nullable or a
 * reference type, so a new filter has all of them null and a caller sets only the conditions it
 * wants. The class holds values only and builds no query itself.
 */
using Dapper.Interfaces;
using System;

namespace Bralavia.Business.FoodAndBeverage.Domain.Filters
{
    public class CatalogFilter : IFilter
    {
        /// <summary>
        /// Id group; this nine-property pattern repeats for every column below. IsNull_ is a bool?,
        /// so it has three states: null leaves it unset, while true and false are both explicit
        /// settings.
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
        /// In_Id uses non-nullable long elements, matching the non-nullable Catalog.Id; In_ lists
        /// for the nullable columns (ParentId, Price, Number, Sort) use nullable element types
        /// instead.
        /// </summary>
        public long[] In_Id { get; set; }

        public long? ExternalId { get; set; }

        public long? Like_ExternalId { get; set; }

        public long? Diff_ExternalId { get; set; }

        public long? GreaterThan_ExternalId { get; set; }

        public long? LessThan_ExternalId { get; set; }

        public long? From_ExternalId { get; set; }

        public long? To_ExternalId { get; set; }

        public bool? IsNull_ExternalId { get; set; }

        public long[] In_ExternalId { get; set; }

        /// <summary>
        /// Type is an int? rather than the CatalogType enum used on Catalog, so a caller must cast
        /// the enum value to int when filling this, Diff_Type or any other member of the group.
        /// </summary>
        public int? Type { get; set; }

        public int? Like_Type { get; set; }

        public int? Diff_Type { get; set; }

        public int? GreaterThan_Type { get; set; }

        public int? LessThan_Type { get; set; }

        public int? From_Type { get; set; }

        public int? To_Type { get; set; }

        public bool? IsNull_Type { get; set; }

        /// <summary>
        /// Plain int elements, as Catalog.Type cannot be null.
        /// </summary>
        public int[] In_Type { get; set; }

        public long? ParentId { get; set; }

        public long? Like_ParentId { get; set; }

        public long? Diff_ParentId { get; set; }

        public long? GreaterThan_ParentId { get; set; }

        public long? LessThan_ParentId { get; set; }

        public long? From_ParentId { get; set; }

        public long? To_ParentId { get; set; }

        public bool? IsNull_ParentId { get; set; }

        /// <summary>
        /// long?[] allows a null element alongside ids, matching the nullable Catalog.ParentId.
        /// </summary>
        public long?[] In_ParentId { get; set; }

        public string Name { get; set; }

        public string Like_Name { get; set; }

        public string Diff_Name { get; set; }

        public string GreaterThan_Name { get; set; }

        public string LessThan_Name { get; set; }

        public string From_Name { get; set; }

        public string To_Name { get; set; }

        public bool? IsNull_Name { get; set; }

        public string[] In_Name { get; set; }

        public string LongName { get; set; }

        public string Like_LongName { get; set; }

        public string Diff_LongName { get; set; }

        public string GreaterThan_LongName { get; set; }

        public string LessThan_LongName { get; set; }

        public string From_LongName { get; set; }

        public string To_LongName { get; set; }

        public bool? IsNull_LongName { get; set; }

        public string[] In_LongName { get; set; }

        /// <summary>
        /// Image columns are byte arrays, so every comparison variant here holds a whole array, and
        /// In_Image is an array of arrays.
        /// </summary>
        public byte[] Image { get; set; }

        public byte[] Like_Image { get; set; }

        public byte[] Diff_Image { get; set; }

        public byte[] GreaterThan_Image { get; set; }

        public byte[] LessThan_Image { get; set; }

        public byte[] From_Image { get; set; }

        public byte[] To_Image { get; set; }

        public bool? IsNull_Image { get; set; }

        public byte[][] In_Image { get; set; }

        /// <summary>
        /// Price group; In_Price below takes decimal? elements because Catalog.Price is nullable.
        /// </summary>
        public decimal? Price { get; set; }

        public decimal? Like_Price { get; set; }

        public decimal? Diff_Price { get; set; }

        public decimal? GreaterThan_Price { get; set; }

        public decimal? LessThan_Price { get; set; }

        public decimal? From_Price { get; set; }

        public decimal? To_Price { get; set; }

        public bool? IsNull_Price { get; set; }

        public decimal?[] In_Price { get; set; }

        public int? Number { get; set; }

        public int? Like_Number { get; set; }

        public int? Diff_Number { get; set; }

        public int? GreaterThan_Number { get; set; }

        public int? LessThan_Number { get; set; }

        public int? From_Number { get; set; }

        public int? To_Number { get; set; }

        public bool? IsNull_Number { get; set; }

        /// <summary>
        /// int? elements, matching the nullable Catalog.Number; In_Sort below follows the same rule
        /// for Catalog.Sort.
        /// </summary>
        public int?[] In_Number { get; set; }

        public int? Sort { get; set; }

        public int? Like_Sort { get; set; }

        public int? Diff_Sort { get; set; }

        public int? GreaterThan_Sort { get; set; }

        public int? LessThan_Sort { get; set; }

        public int? From_Sort { get; set; }

        public int? To_Sort { get; set; }

        public bool? IsNull_Sort { get; set; }

        public int?[] In_Sort { get; set; }

        public string Comment { get; set; }

        public string Like_Comment { get; set; }

        public string Diff_Comment { get; set; }

        public string GreaterThan_Comment { get; set; }

        public string LessThan_Comment { get; set; }

        public string From_Comment { get; set; }

        public string To_Comment { get; set; }

        public bool? IsNull_Comment { get; set; }

        public string[] In_Comment { get; set; }

        /// <summary>
        /// SyncStatus is int? while Catalog.SyncStatus is a CatalogSyncStatus enum, so callers cast
        /// the enum to int here, as with Type.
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
        /// Non-nullable int elements, matching the non-nullable entity status.
        /// </summary>
        public int[] In_SyncStatus { get; set; }

        public long? SyncId { get; set; }

        public long? Like_SyncId { get; set; }

        public long? Diff_SyncId { get; set; }

        public long? GreaterThan_SyncId { get; set; }

        public long? LessThan_SyncId { get; set; }

        public long? From_SyncId { get; set; }

        public long? To_SyncId { get; set; }

        public bool? IsNull_SyncId { get; set; }

        public long[] In_SyncId { get; set; }

        /// <summary>
        /// Dates follow the same pattern; In_CreatedDate and In_LastUpdateDate take non-nullable
        /// DateTime elements because both entity dates are non-nullable.
        /// </summary>
        public DateTime? CreatedDate { get; set; }

        public DateTime? Like_CreatedDate { get; set; }

        public DateTime? Diff_CreatedDate { get; set; }

        public DateTime? GreaterThan_CreatedDate { get; set; }

        public DateTime? LessThan_CreatedDate { get; set; }

        public DateTime? From_CreatedDate { get; set; }

        public DateTime? To_CreatedDate { get; set; }

        public bool? IsNull_CreatedDate { get; set; }

        public DateTime[] In_CreatedDate { get; set; }

        public DateTime? LastUpdateDate { get; set; }

        public DateTime? Like_LastUpdateDate { get; set; }

        public DateTime? Diff_LastUpdateDate { get; set; }

        public DateTime? GreaterThan_LastUpdateDate { get; set; }

        public DateTime? LessThan_LastUpdateDate { get; set; }

        public DateTime? From_LastUpdateDate { get; set; }

        public DateTime? To_LastUpdateDate { get; set; }

        public bool? IsNull_LastUpdateDate { get; set; }

        public DateTime[] In_LastUpdateDate { get; set; }

        /// <summary>
        /// Only the bare PricePoints property exists; unlike every other column in this filter, it
        /// has no prefixed variants.
        /// </summary>
        public decimal? PricePoints { get; set; }
    }
}
