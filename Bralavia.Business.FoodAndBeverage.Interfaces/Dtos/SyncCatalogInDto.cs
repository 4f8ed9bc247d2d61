using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Represents the data structure for the Synchronization process
    /// </summary>
    public class SyncCatalogInDto : ICriteria<IFilter, IOption>
    {
        #region Properties

        /// <summary>
        /// The filter to apply to the repository query
        /// </summary>
        public IFilter Filter { get; set; }

        /// <summary>
        /// The option to apply to the repository query
        /// </summary>
        public IOption Option { get; set; }

        /// <summary>
        /// Number of attempts for the sync run.
        /// </summary>
        public int Attemps { get; set; }

        #endregion
    }
}
