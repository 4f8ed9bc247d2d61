namespace Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums
{
    /// <summary>
    /// Provider side of an order; the values are those of ProviderStatusDto.
    /// </summary>
    public enum ProviderStatus
    {
        Pending = 1,
        Confirmed = 2,
        Error = 3
    }

    /// <summary>
    /// State of an order; the values are those of OrderStatusDto.
    /// </summary>
    public enum OrderStatus
    {
        Requested = 0,
        Active = 1,
        Cancelled = 5,
        Queued = 6,
        Expired = 7,
        Rejected = 9
    }

    /// <summary>
    /// Kind of a catalog entry; the values are those of CatalogTypeDto. Credit has no DTO member.
    /// </summary>
    public enum CatalogType
    {
        Food = 2,
        Waiter = 3,
        Credit = 100
    }

    /// <summary>
    /// Sync state of a catalog entry; the values are those of CatalogSyncStatusDto.
    /// </summary>
    public enum CatalogSyncStatus
    {
        Pending = 0,
        Processing = 1,
        Performed = 2,
        Deleted = 3,
        ApplyDelete = Deleted,
        Error = 9,
        ApplyDeleteFailed = Error
    }

    /// <summary>
    /// State of a sync run; the values are those of InstanceSyncStatusDto.
    /// </summary>
    public enum InstanceSyncStatus
    {
        Pending = 0,
        ReadyToSync = Pending,
        Processing = 1,
        InProgress = Processing,
        WarmingUp = Processing,
        DoneWithErrors = 2,
        ErrorStartSync = 4,
        Done = 5,
        Timeout = 8,
        Error = 9
    }

    /// <summary>
    /// Error codes of the points payment.
    /// </summary>
    public enum ErrorMessageCode
    {
        ErrorOnGetProduct = 1001,
        CreatePaymentFailed = 1002,
        CancelPaymentFailed = 1003,
        RequestPaymentFailed = 1004
    }
}
