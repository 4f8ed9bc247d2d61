/*
 * Stores and reads catalog rows by translating between the table entity and the domain Catalog,
 * leaving the queries themselves to the inherited generic BaseRepository methods. Writes map the
 * domain object down to the entity first. Reads and Insert map what comes back up to the domain
 * type. Every method passes its optional transaction straight through, so several calls can share
 * one caller's unit of work.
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
    public class CatalogRepository : BaseRepository, ICatalogRepository
    {
        #region constants & attributes
        private readonly Mapper<Catalog, Domain.Entities.Catalog> _entityToDomainMapper;
        private readonly Mapper<Domain.Entities.Catalog, Catalog> _domainToRepoMapper;
        private readonly Mapper<IEnumerable<Catalog>, IEnumerable<Domain.Entities.Catalog>> _entityListToDomainListMapper;
        /// <summary>
        /// One profile instance feeds all three mappers built in the constructor. C# runs field
        /// initializers before the constructor body, so the profile already exists when those
        /// mappers are created.
        /// </summary>
        private readonly CatalogProfile _entityProfile = new CatalogProfile();

        #endregion

        /// <summary>
        /// The adapter's Connection() result goes to the base constructor, and the three mappers
        /// are then built from the shared profile.
        /// </summary>
        public CatalogRepository(IWgdbConnectionAdapter connection) : base(connection.Connection())
        {
            _entityToDomainMapper = new Mapper<Catalog, Domain.Entities.Catalog>(_entityProfile);
            _entityListToDomainListMapper = new Mapper<IEnumerable<Catalog>, IEnumerable<Domain.Entities.Catalog>>(_entityProfile);
            _domainToRepoMapper = new Mapper<Domain.Entities.Catalog, Catalog>(_entityProfile);
        }


        public ICatalog Get(IFilter entityFilter, IDbTransaction transaction = null)
        {
            return _entityToDomainMapper.Map(base.Get<Catalog>(entityFilter, transaction));

        }

        public IEnumerable<ICatalog> GetList(ICriteria<IFilter, IOption> entityCriteria, IDbTransaction transaction = null)
        {
            // The list mapper converts the whole sequence in one call instead of mapping item by
            // item.
            return _entityListToDomainListMapper.Map(base.GetList<Catalog>(entityCriteria, transaction));
        }


        public ICatalog Insert(ICatalog entity, IDbTransaction transaction = null)
        {
            // The as cast yields null for any ICatalog that is not the domain Catalog, including
            // the table entity class in this namespace, and that null is what the mapper receives.
            // Update and the entity overload of Delete cast the same way.
            var item = base.Insert<int, Catalog>(_domainToRepoMapper.Map(entity as Domain.Entities.Catalog), transaction);
            return _entityToDomainMapper.Map(item);
        }

        public int Update(ICatalog entity, IDbTransaction transaction = null)
        {
            return base.Update<Catalog>(_domainToRepoMapper.Map(entity as Domain.Entities.Catalog), transaction);
        }

        public int Delete(ICatalog entity, IDbTransaction transaction = null)
        {
            return base.Delete<Catalog>(_domainToRepoMapper.Map(entity as Domain.Entities.Catalog), transaction);
        }

        public int Delete(IFilter entityFilter, IDbTransaction transaction = null)
        {
            // This overload deletes by filter, so nothing is mapped. The count of affected rows
            // comes straight from the base class.
            return base.Delete<Catalog>(entityFilter, transaction);
        }

        public int Count(IFilter entityFilter, IDbTransaction transaction = null)
        {
            return base.RecordCount<Catalog>(entityFilter, transaction);
        }
    }
}
