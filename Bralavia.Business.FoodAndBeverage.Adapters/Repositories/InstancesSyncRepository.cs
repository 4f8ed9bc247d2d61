/*
 * Persists instance-sync records by converting between the table entity and the domain
 * InstancesSync. The inherited BaseRepository methods do the database work. Incoming domain
 * objects are mapped to the entity before Update and Delete, and results from Get, GetList and
 * Insert are mapped back to the domain type. An optional transaction flows unchanged into every
 * base call, so these operations can take part in a caller's transaction.
 */
using Dapper;
using Dapper.Interfaces;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Core.Interfaces;
using System.Data;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories
{
    public class InstancesSyncRepository : BaseRepository, IInstancesSyncRepository
    {
        #region constants & attributes
        private readonly Mapper<InstancesSync, Domain.Entities.InstancesSync> _entityToDomainMapper;
        private readonly Mapper<Domain.Entities.InstancesSync, InstancesSync> _domainToRepoMapper;
        private readonly Mapper<IEnumerable<InstancesSync>, IEnumerable<Domain.Entities.InstancesSync>> _entityListToDomainListMapper;
        /// <summary>
        /// Shared by the single-item, list and reverse mappers. It is created by the field
        /// initializer, which runs before the constructor that uses it.
        /// </summary>
        private readonly InstancesSyncProfile _entityProfile = new InstancesSyncProfile();

        #endregion

        /// <summary>
        /// Passes the connection taken from the adapter to the base class, then creates the three
        /// mappers over the one profile.
        /// </summary>
        public InstancesSyncRepository(IWgdbConnectionAdapter connection) : base(connection.Connection())
        {
            _entityToDomainMapper = new Mapper<InstancesSync, Domain.Entities.InstancesSync>(_entityProfile);
            _entityListToDomainListMapper = new Mapper<IEnumerable<InstancesSync>, IEnumerable<Domain.Entities.InstancesSync>>(_entityProfile);
            _domainToRepoMapper = new Mapper<Domain.Entities.InstancesSync, InstancesSync>(_entityProfile);
        }


        public IInstancesSync Get(IFilter entityFilter, IDbTransaction transaction = null)
        {
            return _entityToDomainMapper.Map(base.Get<InstancesSync>(entityFilter, transaction));

        }

        public IEnumerable<IInstancesSync> GetList(ICriteria<IFilter, IOption> entityCriteria, IDbTransaction transaction = null)
        {
            // An empty sequence from the base query becomes an empty domain sequence through the
            // list mapper.
            return _entityListToDomainListMapper.Map(base.GetList<InstancesSync>(entityCriteria, transaction));
        }


        public IInstancesSync Insert(IInstancesSync entity, IDbTransaction transaction = null)
        {
            // Any IInstancesSync other than the domain InstancesSync, such as the entity class,
            // turns into null under the as cast before mapping. Update and Delete on an entity
            // work the same way.
            var item = base.Insert<int, InstancesSync>(_domainToRepoMapper.Map(entity as Domain.Entities.InstancesSync), transaction);
            return _entityToDomainMapper.Map(item);
        }

        public int Update(IInstancesSync entity, IDbTransaction transaction = null)
        {
            return base.Update<InstancesSync>(_domainToRepoMapper.Map(entity as Domain.Entities.InstancesSync), transaction);
        }

        public int Delete(IInstancesSync entity, IDbTransaction transaction = null)
        {
            return base.Delete<InstancesSync>(_domainToRepoMapper.Map(entity as Domain.Entities.InstancesSync), transaction);
        }

        public int Delete(IFilter entityFilter, IDbTransaction transaction = null)
        {
            // Removes rows matching the filter directly and returns the base method's affected-row
            // count without any mapping.
            return base.Delete<InstancesSync>(entityFilter, transaction);
        }

        public int Count(IFilter entityFilter, IDbTransaction transaction = null)
        {
            // Returns the base RecordCount result. No entity is loaded, so no mapper is involved.
            return base.RecordCount<InstancesSync>(entityFilter, transaction);
        }
    }
}
