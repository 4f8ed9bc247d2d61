using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Dapper.Interfaces;
using System.Data;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Repositories
{
    /// <summary>
    /// Play Session repository class
    /// </summary>
    public interface IPlaySessionRepository : IBaseRepository
    {
        /// <summary>
        /// Gets a PlaySessions by criteria.
        /// </summary>
        IPlaySession Get(IFilter entityFilter, IDbTransaction transaction = null);
    }
}
