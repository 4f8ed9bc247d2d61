using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Dapper.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Repositories
{
    /// <summary>
    /// Order repository class.
    /// </summary>
    public interface IOrderRepository : IBaseRepository
    {
        /// <summary>
        /// Gets a Order user by criteria.
        /// </summary>
        IOrder Get(IFilter entityFilter, IDbTransaction transaction = null);

        /// <summary>
        /// Gets Order user by criteria.
        /// </summary>
        IEnumerable<IOrder> GetList(ICriteria<IFilter, IOption> entityCriteria, IDbTransaction transaction = null);

        /// <summary>
        /// Insert a new Order.
        /// </summary>
        IOrder Insert(IOrder entity, IDbTransaction transaction = null);

        /// <summary>
        /// Update a Order.
        /// </summary>
        int Update(IOrder entity, IDbTransaction transaction = null);

        /// <summary>
        /// Count Orders user by criteria.
        /// </summary>
        int Count(IFilter entityFilter, IDbTransaction transaction = null);
    }
}
