/*
 * Maps one row of food_beverage_orders through Dapper's Table, Key and Column attributes. A row
 * records the account, the terminal, an optional play session, the ordered catalog item and its
 * type, the order and provider statuses, the dates, a points amount and an optional folio account.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dapper;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [Table("food_beverage_orders")]
    public class Order : IOrder
    {
        [Key]
        [Column("fbo_id")]
        public long Id { get; set; }

        [Column("fbo_account_id")]
        public long AccountId { get; set; }

        [Column("fbo_terminal_id")]
        public int TerminalId { get; set; }

        [Column("fbo_play_session_id")]
        public long? PlaySessionId { get; set; }

        [Column("fbo_track_data")]
        public string TrackData { get; set; }

        [Column("fbo_catalog_id")]
        public long CatalogId { get; set; }

        [Column("fbo_terminal_location")]
        public string TerminalLocation { get; set; }

        [Column("fbo_status")]
        public OrderStatus Status { get; set; }

        /// <summary>
        /// The property is named StatusProvider while the column reads provider_status. The Column
        /// attribute ties them together, and AutoMapper pairs this member with the domain Order by
        /// the property name, not the column.
        /// </summary>
        [Column("fbo_provider_status")]
        public ProviderStatus StatusProvider { get; set; }

        [Column("fbo_catalog_type")]
        public CatalogType CatalogType { get; set; }

        [Column("fbo_request_date")]
        public DateTime RequestDate { get; set; }

        [Column("fbo_last_update_date")]
        public DateTime LastUpdateDate { get; set; }

        [Column("fbo_points_amount")]
        public decimal? PointsAmount { get; set; }

        [Column("fbo_folio_account_id")]
        public long? FolioAccountId { get; set; }
    }

}
