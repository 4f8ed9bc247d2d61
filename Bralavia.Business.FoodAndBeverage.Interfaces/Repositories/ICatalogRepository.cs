using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Dapper.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Repositories
{
    /// <summary>
    /// Catalog repository class.
    /// </summary>
    public interface ICatalogRepository : IBaseRepository
    {
        /// <summary>
        /// Gets a Catalog user by criteria.
        /// </summary>
        ICatalog Get(IFilter entityFilter, IDbTransaction transaction = null);

        /// <summary>
        /// Gets Catalog user by criteria.
        /// </summary>
        IEnumerable<ICatalog> GetList(ICriteria<IFilter, IOption> entityCriteria, IDbTransaction transaction = null);

        /// <summary>
        /// Insert a new Catalog.
        /// </summary>
        ICatalog Insert(ICatalog entity, IDbTransaction transaction = null);

        /// <summary>
        /// Update a Catalog.
        /// </summary>
        int Update(ICatalog entity, IDbTransaction transaction = null);

        /// <summary>
        /// Count Catalog user by criteria.
        /// </summary>
        int Count(IFilter entityFilter, IDbTransaction transaction = null);

    }
}
