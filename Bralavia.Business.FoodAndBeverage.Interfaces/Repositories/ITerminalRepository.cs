using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Dapper.Interfaces;
using System.Data;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Repositories
{
    /// <summary>
    /// Terminal repository class
    /// </summary>
    public interface ITerminalRepository : IBaseRepository
    {
        /// <summary>
        /// Gets a Terminal by criteria.
        /// </summary>
        ITerminal Get(IFilter entityFilter, IDbTransaction transaction = null);

        /// <summary>
        /// Gets AccountId that is the terminal on site
        /// </summary>
        long? GetAccountIdLinked(IFilter entityFilter, IDbTransaction transaction = null);
    }
}
