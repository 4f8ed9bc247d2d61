namespace Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog
{
    /// <summary>
    /// Kind of a catalog entry: Category and Product build the menu tree, and the View values mark
    /// special buttons rather than orderable items.
    /// </summary>
    public enum CatalogTypeDto
    {
        /// <summary>
        /// Zero is the default, so an entry whose type was never set reads as None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Category Type Of Catalog
        /// </summary>
        Category = 1,

        /// <summary>
        /// Product Type Of Catalog
        /// </summary>
        Product = 2,

        /// <summary>
        /// Special Type of View Category
        /// ONLY ATTENDANT
        /// </summary>
        ViewAttendantButton = 3,

        /// <summary>
        /// Special Type of View Category
        /// ONLY ORDERS
        /// </summary>
        ViewOrderButton = 4,

        /// <summary>
        /// Special Type of View Category
        /// ONLY DELIVERY
        /// </summary>
        ViewActionDelivery = 5,

        /// <summary>
        /// Special Type of View Category
        /// ATTENDANT WITH AMPLIFICATION BUTTON
        /// </summary>
        ViewAttendantBigButton = 6
    }
}
