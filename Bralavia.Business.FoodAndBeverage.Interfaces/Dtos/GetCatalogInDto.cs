using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Catalog lookup by internal or external id. Both are nullable, so either one can be left out.
    /// </summary>
    public class GetCatalogInDto : IFilter
    {
        #region Public Properties

        /// <summary>
        /// Internal Catalog Identifier
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// External Catalog Identifier
        /// </summary>
        public long? ExternalId { get; set; }

        #endregion
    }
}
