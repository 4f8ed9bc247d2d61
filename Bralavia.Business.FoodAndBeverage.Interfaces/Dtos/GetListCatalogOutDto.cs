namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Represents the outbound Dto for the Get list catalogs service.
    /// </summary>
    public class GetListCatalogOutDto : CatalogDto
    {
        #region Public Methods
        #endregion
    }
}
