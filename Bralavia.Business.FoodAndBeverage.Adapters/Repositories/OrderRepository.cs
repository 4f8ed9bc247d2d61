/*
 * Saves and loads orders by mapping between the food_beverage_orders entity and the domain Order,
 * while the inherited BaseRepository performs the queries. Domain orders are converted to the
 * entity before Insert, Update and Delete. Single rows and lists read back are converted to domain
 * objects. The optional transaction is forwarded untouched to each base call, so order changes can
 * be grouped with other work.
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
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories
{
    public class OrderRepository : BaseRepository, IOrderRepository
    {
        #region constants & attributes
        private readonly Mapper<Order, Domain.Entities.Order> _entityToDomainMapper;
        private readonly Mapper<Domain.Entities.Order, Order> _domainToRepoMapper;
        private readonly Mapper<IEnumerable<Order>, IEnumerable<Domain.Entities.Order>> _entityListToDomainListMapper;
        /// <summary>
        /// The one profile backs all three mappers. The field initializer runs before the
        /// constructor body that needs it.
        /// </summary>
        private readonly OrderProfile _entityProfile = new OrderProfile();

        #endregion

        /// <summary>
        /// Hands the adapter's connection to the base class and builds the mappers over the shared
        /// profile.
        /// </summary>
        public OrderRepository(IWgdbConnectionAdapter connection) : base(connection.Connection())
        {
            _entityToDomainMapper = new Mapper<Order, Domain.Entities.Order>(_entityProfile);
            _entityListToDomainListMapper = new Mapper<IEnumerable<Order>, IEnumerable<Domain.Entities.Order>>(_entityProfile);
            _domainToRepoMapper = new Mapper<Domain.Entities.Order, Order>(_entityProfile);
        }


        public IOrder Get(IFilter entityFilter, IDbTransaction transaction = null)
        {
            return _entityToDomainMapper.Map(base.Get<Order>(entityFilter, transaction));

        }

        public IEnumerable<IOrder> GetList(ICriteria<IFilter, IOption> entityCriteria, IDbTransaction transaction = null)
        {
            return _entityListToDomainListMapper.Map(base.GetList<Order>(entityCriteria, transaction));
        }


        public IOrder Insert(IOrder entity, IDbTransaction transaction = null)
        {
            // The as cast makes any IOrder that is not the domain Order, including the table
            // entity class, null before the mapper sees it. Update and Delete by entity use the
            // same cast.
            var item = base.Insert<int, Order>(_domainToRepoMapper.Map(entity as Domain.Entities.Order), transaction);
            // The value returned by the base Insert is mapped back, so the caller gets a domain
            // object rather than the entity.
            return _entityToDomainMapper.Map(item);
        }

        public int Update(IOrder entity, IDbTransaction transaction = null)
        {
            return base.Update<Order>(_domainToRepoMapper.Map(entity as Domain.Entities.Order), transaction);
        }

        public int Delete(IOrder entity, IDbTransaction transaction = null)
        {
            return base.Delete<Order>(_domainToRepoMapper.Map(entity as Domain.Entities.Order), transaction);
        }

        public int Delete(IFilter entityFilter, IDbTransaction transaction = null)
        {
            // Deleting by filter skips mapping entirely and returns the base method's row count.
            return base.Delete<Order>(entityFilter, transaction);
        }

        public int Count(IFilter entityFilter, IDbTransaction transaction = null)
        {
            return base.RecordCount<Order>(entityFilter, transaction);
        }
    }
}
