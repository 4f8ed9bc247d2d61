using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Services
{
    /// <summary>
    /// Contract for Synchronisation Context
    /// </summary>
    public interface ISyncContext
    {
        /// <summary>
        /// Runs one catalog synchronisation and returns the sync instance record that describes the
        /// run.
        /// </summary>
        IInstancesSync ExecuteCatalogSync();
    }
}
