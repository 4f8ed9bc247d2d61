/*
 * Exposes two synchronisation entry points. Each wraps its input in a DTO and hands it to an
 * injected interactor handler: one syncs the catalog with a given number of attempts, and the
 * other runs order expiry.
 */
using System.Collections.Generic;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class SyncController: ISyncController
    {
        private readonly IInteractorRequestHandler<SyncCatalogInDto, IEnumerable<GetListCatalogOutDto>> _syncCatalog;
        private readonly IInteractorRequestHandler<GetExpireListOrderInDto, GetExpireListOrderOutDto> _expireOrders;

        public SyncController(IInteractorRequestHandler<SyncCatalogInDto, IEnumerable<GetListCatalogOutDto>> syncCatalog,
        IInteractorRequestHandler<GetExpireListOrderInDto, GetExpireListOrderOutDto> expireOrders)
        {
            _syncCatalog = syncCatalog;
            _expireOrders = expireOrders;
        }

        /// <summary>
        /// numberOfAttemps is copied into Attemps without any check on its value.
        /// </summary>
        public IRequestResult<IEnumerable<GetListCatalogOutDto>> Sync(int numberOfAttemps)
        {
            return _syncCatalog.Handle(new SyncCatalogInDto() { Attemps = numberOfAttemps });
        }

        public IRequestResult<GetExpireListOrderOutDto> ExpireOrders()
        {
            // The input DTO is created with no properties set.
            return _expireOrders.Handle(new GetExpireListOrderInDto());
        }
    }
}
