/*
 * Loads one play session row through the base repository and converts it into the domain play
 * session. The constructor takes the connection from the adapter and passes it to the base class.
 * Both mappers are built from the same profile instance, so the two directions share one set of
 * mapping rules.
 */
using Dapper;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers;
using Bralavia.Core.Interfaces;
using System.Data;
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories
{
    public class PlaySessionRepository : BaseRepository, IPlaySessionRepository
    {
        private readonly Mapper<Entities.PlaySession, Domain.Entities.PlaySession> _entityToDomainMapper;
        private readonly Mapper<Domain.Entities.PlaySession, Entities.PlaySession> _domainToRepoMapper;
        private readonly PlaySessionProfile _entityProfile = new PlaySessionProfile();

        public PlaySessionRepository(IWgdbConnectionAdapter connection) : base(connection.Connection())
        {
            _entityToDomainMapper = new Mapper<Entities.PlaySession, Domain.Entities.PlaySession>(_entityProfile);
            _domainToRepoMapper = new Mapper<Domain.Entities.PlaySession, Entities.PlaySession>(_entityProfile);
        }

        public IPlaySession Get(IFilter entityFilter, IDbTransaction transaction = null)
        {
            // The base Get reads the repository entity that matches the filter, inside the
            // caller's transaction when one is given, and the mapper then turns it into the domain
            // type.
            return _entityToDomainMapper.Map(Get<Entities.PlaySession>(entityFilter, transaction));
        }

    }
}
