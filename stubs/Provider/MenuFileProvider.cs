// Stand-in for the food provider, an outside service reached through a sync plug-in that DIServices
// loads from the Providers folder. Its menu is the JSON file (a list of CatalogDto) that the provider
// endpoint setting names; each requested order is appended to "<menu file>.orders" beside it.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.FoodAndBeverage.Sync
{
    public class MenuFileProvider : ISyncProvider
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private readonly IGeneralParamController _generalParamController;

        public MenuFileProvider(IGeneralParamController generalParamController)
        {
            _generalParamController = generalParamController;
        }

        public bool HasBigAttendantButton => false;

        public bool CancelOrderOnIntelliaError => true;

        private string MenuFile => _generalParamController.ProviderEndpoint;

        /// <summary>
        /// The provider is reachable when its menu can be read.
        /// </summary>
        public bool Echo()
        {
            try
            {
                GetSyncCatalogs();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (JsonException)
            {
                return false;
            }
            catch (System.ArgumentException)
            {
                return false;
            }
        }

        public IEnumerable<CatalogDto> GetSyncCatalogs()
        {
            return JsonSerializer.Deserialize<List<CatalogDto>>(File.ReadAllText(MenuFile), JsonOptions) ?? new List<CatalogDto>();
        }

        /// <summary>
        /// Accepts the order once it is recorded; an order that cannot be recorded is refused.
        /// </summary>
        public bool RequestOrder(OrderDto order)
        {
            try
            {
                File.AppendAllText(MenuFile + ".orders", JsonSerializer.Serialize(order, JsonOptions) + "\n");
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
