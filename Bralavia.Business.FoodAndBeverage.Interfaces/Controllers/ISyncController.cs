using System.Collections.Generic;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    /// <summary>
    /// Starts catalog synchronisation and order expiry. Each call returns an IRequestResult wrapper
    /// instead of throwing.
    /// </summary>
    public interface ISyncController
    {
        /// <summary>
        /// First Request to Synchronize Products with Provider
        /// </summary>
        IRequestResult<IEnumerable<GetListCatalogOutDto>> Sync(int numberOfAttemps);

        /// <summary>
        /// Call to process and Expire Visible Order
        /// </summary>
        IRequestResult<GetExpireListOrderOutDto> ExpireOrders();
    }
}
