using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines a UpdateOrderAccountInDto object
    /// </summary>
    public class UpdateOrderAccountInDto
    {
        #region Public Methods
        /// <summary>
        /// Order to update.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Play session to link to the order.
        /// </summary>
        public long PlaySessionId { get; set; }

        /// <summary>
        /// New order status.
        /// </summary>
        public OrderStatusDto Status { get; set; }

        /// <summary>
        /// Terminal to link to the order.
        /// </summary>
        public int TerminalId { get; set; }

        /// <summary>
        /// Terminal location to link to the order.
        /// </summary>
        public string TerminalLocation { get; set; }

        /// <summary>
        /// Account whose orders are listed.
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// Folio account of the orders; null lists them whatever their folio account.
        /// </summary>
        public long? FolioAccountId { get; set; }

        #endregion
    }
}
