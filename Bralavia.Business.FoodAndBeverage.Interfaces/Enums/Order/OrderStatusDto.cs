namespace Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order
{
    /// <summary>
    /// Status Of OrderDto
    /// </summary>
    public enum OrderStatusDto
    {
        /// <summary>
        /// None Status
        /// </summary>
        None = 0,

        /// <summary>
        /// Open Status
        /// from pending to open when call IPC Or is delivered by attendant
        /// </summary>
        Open = 1,

        /// <summary>
        /// In Progress Status
        /// </summary>
        InProgress = 2,

        /// <summary>
        /// Paid Status
        /// </summary>
        Paid = 3,

        /// <summary>
        /// Canceled by user Status
        /// </summary>
        CanceledByUser = 4,

        /// <summary>
        /// Canceled by system Status
        /// </summary>
        CanceledBySystem = 5,

        /// <summary>
        /// Open Attendant Status
        /// from pending to open when call IPC Or waiting attendant
        /// </summary>
        OpenAttendant = 6,

        /// <summary>
        /// Expired Status
        /// </summary>
        Expired = 7,

        /// <summary>
        /// Abandoned Status
        /// </summary>
        Abandoned = 8,

        /// <summary>
        /// Rejected Status
        /// </summary>
        Rejected = 9,

        /// <summary>
        /// Cancelled Status, the same as Canceled by system
        /// </summary>
        Cancelled = CanceledBySystem,
    }
}
