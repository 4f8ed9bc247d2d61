/*
 * Mutable record of one order: the account, terminal and optional play session it came from, the
 * catalog entry and its type, an order status plus a separate provider status, request and update
 * times, and an optional points amount.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Domain.Entities
{
  public class Order : IOrder
  {
    public long Id { get; set; }
    public long AccountId { get; set; }
    public int TerminalId { get; set; }
    /// <summary>
    /// Nullable, so an order can exist without a play session.
    /// </summary>
    public long? PlaySessionId { get; set; }
    public string TrackData { get; set; }
    public long CatalogId { get; set; }
    public string TerminalLocation { get; set; }
    public OrderStatus Status { get; set; }
    public ProviderStatus StatusProvider { get; set; }
    public CatalogType CatalogType { get; set; }
    public DateTime RequestDate { get; set; }
    public DateTime LastUpdateDate { get; set; }
    public decimal? PointsAmount { get; set; }
    /// <summary>
    /// FolioAccountId is nullable; it is kept so that an update writes back the stored value.
    /// </summary>
    public long? FolioAccountId { get; set; }
  }
}
