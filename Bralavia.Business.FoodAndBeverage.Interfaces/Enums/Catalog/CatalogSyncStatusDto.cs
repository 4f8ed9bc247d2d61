namespace Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog
{
    /// <summary>
    /// Status of the catalog data transfer
    /// </summary>
    public enum CatalogSyncStatusDto
    {
        /// <summary>
        /// Data is pending to synchronise
        /// </summary>
        Pending = 0,

        /// <summary>
        /// Data is marked as Inserted
        /// </summary>
        Inserted = 1,

        /// <summary>
        /// Data is marked as Updated
        /// </summary>
        Updated = 2,

        /// <summary>
        /// Data is marked as Deleted
        /// </summary>
        Deleted = 3,

        /// <summary>
        /// Data has a error
        /// </summary>
        Error = 9
    }
}
