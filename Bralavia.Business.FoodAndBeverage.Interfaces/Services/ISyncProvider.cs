/*
 * Declares a provider contract with two boolean flags, a bool echo call, a CatalogDto sequence
 * fetch and a bool order request taking an OrderDto.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Services
{
    /// <summary>
    /// Contract for External Provider Synchronisation
    /// </summary>
    public interface ISyncProvider
    {
        bool HasBigAttendantButton { get; }

        bool CancelOrderOnIntelliaError { get; }

        bool Echo();

        IEnumerable<CatalogDto> GetSyncCatalogs();

        bool RequestOrder(OrderDto order);
    }
}
