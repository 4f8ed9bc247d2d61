/*
 * Reads the current time once, asks the order repository for open orders requested before the
 * cutoff, and walks that list in memory: each order is marked Expired and saved, then the alarm is
 * raised for it when enabled. The saved orders are mapped to output DTOs only after the loop
 * finishes. Any exception outside the alarm call ends the run with an error message, and this
 * method does not undo the orders saved before it.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    /// <summary>
    /// Expires the orders still open (Requested, Active or Queued) that were requested more than
    /// ExpirePeriod minutes ago, and raises the expired alarm for waiter and food orders.
    /// </summary>
    public class ExpireOrdersInteractor : IInteractorRequestHandler<GetExpireListOrderInDto, GetExpireListOrderOutDto>
    {
        #region Constants

        /// <summary>
        /// Alarm type passed to ExpiredAlarm for expired waiter and food orders.
        /// </summary>
        private const int intellia_alarm_type_attendant = 1902; 

        #endregion Constants

        #region Members

        private readonly IGeneralParamController _generalParamController;
        private readonly ISyncProvider _syncProvider;
        private readonly IOrderRepository _OrderRepository;
        private readonly IIntelliaRepository _IntelliaRepository;
        /// <summary>
        /// Maps the whole list of expired entities in one call, using the same profile instance as
        /// _entityProfile.
        /// </summary>
        private readonly Domain.Common.Mapper<IEnumerable<Domain.Entities.Order>, IEnumerable<GetExpireListOrderOutDto>> _entityToOutDtoMapper;

        private readonly OrderProfile _entityProfile = new OrderProfile();
        private readonly ILogger _logger;
        private readonly IDateTimeProvider _dateTimeProvider;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException.
        /// </summary>
        public ExpireOrdersInteractor(IGeneralParamController GeneralParamController, ISyncProvider syncProvider,
            IOrderRepository OrderRepository, IIntelliaRepository IntelliaRepository, ILogger logger, IDateTimeProvider dateTimeProvider)
        {
            _generalParamController = GeneralParamController ?? throw new ArgumentNullException(nameof(GeneralParamController));
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _syncProvider = syncProvider ?? throw new ArgumentNullException(nameof(syncProvider));
            // _entityProfile is set by its field initializer, which runs before the constructor
            // body, so the mapper receives a non-null profile here.
            _entityToOutDtoMapper = new Domain.Common.Mapper<IEnumerable<Domain.Entities.Order>, IEnumerable<GetExpireListOrderOutDto>>(_entityProfile);
            _IntelliaRepository = IntelliaRepository ?? throw new ArgumentNullException(nameof(IntelliaRepository));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        #endregion Constructor

        #region Public Methods

        public IRequestResult<GetExpireListOrderOutDto> Handle(GetExpireListOrderInDto data)
        {
            var _builder = new RequestResultBuilder<GetExpireListOrderOutDto>();

            try
            {
                // The same instant serves as both the cutoff base and LastUpdateDate. For example,
                // with ExpirePeriod 30 and now 12:00, the cutoff is 11:30, and every updated order
                // gets LastUpdateDate 12:00.
                var now = _dateTimeProvider.Now;
                // The Cast throws if the repository returns another implementation of the order
                // interface, and the outer catch reports that. ToList fixes the set, so the loop,
                // the Any check and the mapping all see the same orders.
                var expiredOrders = _OrderRepository.GetList(new Criteria(new OrderFilter()
                {
                    In_Status = new[] { OrderStatus.Requested, OrderStatus.Active, OrderStatus.Queued },
                    LessThan_RequestDate = now.AddMinutes(-_generalParamController.ExpirePeriod)
                })).Cast<Domain.Entities.Order>().ToList();

                expiredOrders.ForEach(order =>
                {
                    order.Status = OrderStatus.Expired;
                    order.LastUpdateDate = now;
                    // The order is saved before any alarm is tried, so it stays Expired even when
                    // the alarm fails.
                    _OrderRepository.Update(order);

                    // An alarm failure is logged and does not stop the other orders.
                    if (_generalParamController.IntelliaEnabled
                        && (order.CatalogType == CatalogType.Waiter || order.CatalogType == CatalogType.Food))
                    {
                        try
                        {
                            // A false return only logs a warning that names the account, terminal
                            // and order. Nothing is retried.
                            if (!_IntelliaRepository.ExpiredAlarm(order.TerminalId, order.AccountId, intellia_alarm_type_attendant))
                            {
                                _logger.Warn($"Intellia Alarm -> Result: Error. AccountId:'{order.AccountId}', TerminalId:'{order.TerminalId}', OrderId:'{order.Id}'");
                            }
                        }
                        catch (Exception exIntellia)
                        {
                            // An exception is logged and swallowed here, so the next order is
                            // still processed.
                            _logger.Exception(exIntellia);
                        }
                    }
                });

                // With no matching orders, the result carries only the message and no values.
                if (expiredOrders.Any())
                {
                    // Each mapped DTO is added as its own value, in the order the mapper returns
                    // them.
                    _entityToOutDtoMapper.Map(expiredOrders).ForEach(o => _builder.AddValue(o));
                    _builder.AddMessage("orders were expired successfully");
                }
                else
                {
                    _builder.AddMessage("no orders to expire");
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the standard unexpected-error message. It is
                // not rethrown.
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            // Every path reaches here, so the caller always gets a result object and never an
            // exception from this method.
            return _builder.Create();
        }

        #endregion Public Methods
    }
}
