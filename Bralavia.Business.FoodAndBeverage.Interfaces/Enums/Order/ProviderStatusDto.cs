namespace Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order
{
    /// <summary>
    /// Status of communication to provider
    /// </summary>
    public enum ProviderStatusDto
    {
        /// <summary>
        /// NONE
        /// </summary>
        None = 0,

        /// <summary>
        /// PENDING RESPONSE PROVIDER
        /// </summary>
        PendingResponse = 1,

        /// <summary>
        /// CONFIRM RESPONSE PROVIDER
        /// </summary>
        ConfirmedResponse = 2,

        /// <summary>
        /// ERROR RESPONSE PROVIDER
        /// </summary>
        ErrorReponse = 3
    }
}
