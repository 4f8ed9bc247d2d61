using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Dapper.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Repositories
{
    /// <summary>
    /// InstancesSync repository class.
    /// </summary>
    public interface IInstancesSyncRepository : IBaseRepository
    {
        /// <summary>
        /// Gets a Instances user by criteria.
        /// </summary>
        IInstancesSync Get(IFilter entityFilter, IDbTransaction transaction = null);

        /// <summary>
        /// Gets Instances user by criteria.
        /// </summary>
        IEnumerable<IInstancesSync> GetList(ICriteria<IFilter, IOption> entityCriteria, IDbTransaction transaction = null);

        /// <summary>
        /// Insert a new instance user.
        /// </summary>
        IInstancesSync Insert(IInstancesSync entity, IDbTransaction transaction = null);

        /// <summary>
        /// Update an InstancesSync.
        /// </summary>
        int Update(IInstancesSync entity, IDbTransaction transaction = null);

        /// <summary>
        /// Delete A InstancesSync.
        /// </summary>
        int Delete(IInstancesSync entity, IDbTransaction transaction = null);

        /// <summary>
        /// Delete a InstancesSync by criteria filter.
        /// </summary>
        int Delete(IFilter entityFilter, IDbTransaction transaction = null);

        /// <summary>
        /// Count Instances user by criteria.
        /// </summary>
        int Count(IFilter entityFilter, IDbTransaction transaction = null);

    }
}
