/*
 * Reads terminal rows and maps them to the domain Terminal. It offers no writes.
 * GetAccountIdLinked builds on Get to report which account, if any, is currently tied to a
 * terminal.
 */
using Dapper;
using Dapper.Interfaces;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Core.Interfaces;
using System.Data;
using Bralavia.Business.FoodAndBeverage.Domain.Common;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories
{
    public class TerminalRepository : BaseRepository, ITerminalRepository
    {
        #region constants & attributes
        private readonly Mapper<Terminal, Domain.Entities.Terminal> _entityToDomainMapper;
        /// <summary>
        /// Only the entity-to-domain mapper is created from this profile, since the repository
        /// never writes terminals.
        /// </summary>
        private readonly TerminalProfile _entityProfile = new TerminalProfile();

        #endregion

        public TerminalRepository(IWgdbConnectionAdapter connection) : base(connection.Connection())
        {
            _entityToDomainMapper = new Mapper<Terminal, Domain.Entities.Terminal>(_entityProfile);
        }


        public ITerminal Get(IFilter entityFilter, IDbTransaction transaction = null)
        {
            return _entityToDomainMapper.Map(base.Get<Terminal>(entityFilter, transaction));
        }

        public long? GetAccountIdLinked(IFilter entityFilter, IDbTransaction transaction = null)
        {
            var terminalInfo = Get(entityFilter, transaction);
            // A null result and an id of zero or less both come back as null, so callers see a
            // single no-account case. For example, CurrentAccountId 0 gives null and 1234 gives
            // 1234.
            return (terminalInfo != null && terminalInfo.CurrentAccountId > 0)
                 ? terminalInfo.CurrentAccountId
                 : (long?)null;
        }
    }
}
