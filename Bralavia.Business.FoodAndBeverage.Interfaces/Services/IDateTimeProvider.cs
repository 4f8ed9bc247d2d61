using System;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Services
{
    /// <summary>
    /// Date and time provider interface
    /// </summary>
    public interface IDateTimeProvider
    {
        /// <summary>
        /// Current date and time
        /// </summary>
        DateTime Now { get; }
    }
}
