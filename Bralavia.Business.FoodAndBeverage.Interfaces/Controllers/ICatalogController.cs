using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    /// <summary>
    /// Contract For Catalog Controller
    /// </summary>
    public interface ICatalogController
    {
        /// <summary>
        /// Returns a List Of Catalogs Filter by GetCatalogInDto
        /// </summary>
        IRequestResult<GetListCatalogOutDto> GetCatalogs(GetListCatalogInDto criteria);

        /// <summary>
        /// Returns a Catalog by Id
        /// </summary>
        IRequestResult<GetCatalogOutDto> GetCatalog(GetCatalogInDto getCatalogInDto);
    }
}
