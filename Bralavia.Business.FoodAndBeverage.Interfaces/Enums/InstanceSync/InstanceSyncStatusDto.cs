namespace Bralavia.Business.FoodAndBeverage.Interfaces.Enums.InstanceSync
{
    /// <summary>
    /// InstanceSync Status
    /// </summary>
    public enum InstanceSyncStatusDto
    {
        /// <summary>
        /// Status Pending
        /// </summary>
        Pending = 0,

        /// <summary>
        /// Status Processing
        /// </summary>
        Processing = 1,

        /// <summary>
        /// Status Finalized Without All Data Synchronized
        /// </summary>
        FinalizedNoAllSync = 2,

        /// <summary>
        /// Status Finalized Canceled
        /// </summary>
        FinalizedCanceled = 3,

        /// <summary>
        /// Status Finalized Error
        /// </summary>
        FinalizedError = 4,

        /// <summary>
        /// Status Finalized Success
        /// </summary>
        FinalizedSuccess = 5,

        /// <summary>
        /// Status Lapsed
        /// </summary>
        Lapsed = 8,

        /// <summary>
        /// Status Error
        /// </summary>
        Error = 9
    }
}
