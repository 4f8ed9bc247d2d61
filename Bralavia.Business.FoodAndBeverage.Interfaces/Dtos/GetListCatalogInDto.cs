using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Represents the inbound Dto for the Get list catalogs service.
    /// </summary>
    public class GetListCatalogInDto : ICriteria<IFilter, IOption>
    {
        #region Public Properties

        /// <summary>
        /// The filter to apply to the repository query
        /// </summary>
        public IFilter Filter { get; set; }

        /// <summary>
        /// The option to apply to the repository query
        /// </summary>
        public IOption Option { get; set; }

        #endregion
    }
}
