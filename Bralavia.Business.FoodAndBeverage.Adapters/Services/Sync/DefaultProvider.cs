/*
 * A sync provider that always reports success: Echo and RequestOrder return true and the feature
 * flags are fixed. It returns no catalogs, so LoadingProviderCatalogState always goes straight to
 * CheckingProcessState.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services.Sync
{
    public class DefaultProvider : ISyncProvider
    {
        public bool HasBigAttendantButton => true;

        public bool CancelOrderOnIntelliaError => true;

        public bool ExternalWebQR => false;

        public bool Echo()
        {
            return true;
        }

        public IEnumerable<CatalogDto> GetSyncCatalogs()
        {
            return new List<CatalogDto>();
        }

        public bool RequestOrder(OrderDto order)
        {
            return true;
        }
    }
}
