/*
 * Serves catalog lookups by passing each request DTO unchanged to one of two injected interactor
 * handlers and returning that handler's result as is. One handler fetches a single catalog and the
 * other a list filtered by criteria.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class CatalogController : ICatalogController
    {
        private readonly IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto> _getCatalog;
        private readonly IInteractorRequestHandler<GetListCatalogInDto, GetListCatalogOutDto> _getListCatalog;

        /// <summary>
        /// Both handlers are required. A null one throws ArgumentNullException when the controller
        /// is built, not on first use.
        /// </summary>
        public CatalogController(IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto> getCatalog, IInteractorRequestHandler<GetListCatalogInDto, GetListCatalogOutDto> getListCatalog)
        {
            _getCatalog = getCatalog ?? throw new ArgumentNullException(nameof(getCatalog));
            _getListCatalog = getListCatalog ?? throw new ArgumentNullException(nameof(getListCatalog));
        }

        public IRequestResult<GetCatalogOutDto> GetCatalog(GetCatalogInDto getCatalogInDto)
        {
            return _getCatalog.Handle(getCatalogInDto);
        }

        public IRequestResult<GetListCatalogOutDto> GetCatalogs(GetListCatalogInDto criteria)
        {
            return _getListCatalog.Handle(criteria);
        }
    }
}
