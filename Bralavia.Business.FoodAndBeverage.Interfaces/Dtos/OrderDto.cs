/*
 * Defines order fields inherited unchanged by the request, get, list, expire and state-update
 * DTOs: account, terminal, optional play session, track data, catalog link and type, order and
 * provider statuses, dates and an optional points amount.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;
using System;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines orders fields
    /// </summary>
    public class OrderDto
    {
        #region Public Properties

        public long Id { get; set; }

        public long AccountId { get; set; }

        public int TerminalId { get; set; }

        /// <summary>
        /// Null when the order has no play session.
        /// </summary>
        public long? PlaySessionId { get; set; }

        public string TrackData { get; set; }

        public long CatalogId { get; set; }

        public string TerminalLocation { get; set; }

        public OrderStatusDto Status { get; set; }

        public ProviderStatusDto StatusProvider { get; set; }

        public CatalogTypeDto CatalogType { get; set; }

        public DateTime RequestDate { get; set; }

        public DateTime LastUpdateDate { get; set; }

        public decimal? PointsAmount { get; set; }
        #endregion
    }
}
