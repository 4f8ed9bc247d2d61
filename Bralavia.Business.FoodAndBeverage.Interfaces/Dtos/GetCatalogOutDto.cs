namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines the catalog data transfer object
    /// </summary>
    public class GetCatalogOutDto : CatalogDto
    {
    }
}
