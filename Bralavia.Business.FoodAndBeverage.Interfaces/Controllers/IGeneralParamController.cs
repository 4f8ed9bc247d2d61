using System;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    /// <summary>
    /// Bralavia General Params from Food and Beverage usage
    /// </summary>
    public interface IGeneralParamController
    {
        /// <summary>
        /// Enables or Disables new Food and Beverege module
        /// </summary>
        bool FoodAndBeverageEnabled { get; }

        /// <summary>
        /// Enables or Disables Synchronisation manual or automatic
        /// </summary>
        bool SynchroEnabled { get; }

        /// <summary>
        /// Checks if a synchronization in automatic mode must be executed in a daily manner
        /// </summary>
        TimeSpan SynchroTime { get; }

        /// <summary>
        /// Last synchronization date and time
        /// </summary>
        DateTime SynchroDateTime { get; }

        /// <summary>
        /// Bralavia last synchronization export code
        /// </summary>
        string SynchroExportCode { get; }

        /// <summary>
        /// Time in seconds that may be waited by an anonymous player to confirm an order cancellation, after this time the order can not be canceled
        /// </summary>
        int CancelPeriod { get; }

        /// <summary>
        /// Enables or Disables orders module 
        /// </summary>
        bool OrdersEnabled { get; }

        /// <summary>
        /// Enables or Disables intellia calls module 
        /// </summary>
        bool IntelliaEnabled { get; }

        /// <summary>
        /// Orders limit visualization
        /// </summary>
        int OrdersSize { get; }

        /// <summary>
        /// Enables or Disables attendant inside the orders module
        /// </summary>
        bool AttendantEnabled { get; }

        /// <summary>
        /// Provider name
        /// </summary>
        string ProviderName { get; }

        /// <summary>
        /// Provider endpoint url to synchronizarion process
        /// </summary>
        string ProviderEndpoint { get; }

        /// <summary>
        /// Provider authentication key
        /// </summary>
        string ProviderSecretKey { get; }

        /// <summary>
        /// Message code to be send in the alarm notification
        /// </summary>
        int MessageCode1 { get; }

        /// <summary>
        /// Message code to be send in the alarm notification
        /// </summary>
        int MessageCode2 { get; }

        /// <summary>
        /// Provider till identifier
        /// </summary>
        int ProviderTillID { get; }

        /// <summary>
        /// Provider operator identifier
        /// </summary>
        int ProviderOperatorID { get; }

        /// <summary>
        /// Enables or Disables test mode
        /// </summary>
        bool ProviderTestMode { get; }

        /// <summary>
        /// Enables or Disables open attendant modal to attendant oder delivery
        /// </summary>
        bool DeliveredEnabled { get; }

        /// <summary>
        /// Time in minutes that orders may be expired
        /// </summary>
        int ExpirePeriod { get; }    

        /// <summary>
        /// Currency symbol
        /// </summary>
        string CurrencySymbol { get; }

        /// <summary>
        /// Language used for resources
        /// </summary>
        string Language { get; }

        /// <summary>
        /// Enables or Disables new Confirmation Screen
        /// </summary>
        bool RequestConfirmationScreenEnabled { get; }

        /// <summary>
        /// Time in seconds that the processing screen will be displayed
        /// </summary>
        int ElapsedTimeSecondsScreenRequestingOrder { get; }

        /// <summary>
        /// Enables or Disables ShowTerminalLocation
        /// </summary>
        bool ShowTerminalLocation { get; }

        /// <summary>
        /// Turns on ordering paid with points. Paying that way depends on the catalog entry having
        /// a PricePoints value.
        /// </summary>
        bool RequestByPoints { get; }
    }
}
