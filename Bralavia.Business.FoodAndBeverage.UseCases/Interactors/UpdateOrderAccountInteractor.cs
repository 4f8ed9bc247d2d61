/*
 * Retrieves the orders that match an account id, an order status and a folio account id, and
 * returns them as list DTOs. When nothing qualifies, it returns an empty placeholder DTO together
 * with a no-data message. A private helper marks an order's provider status as Error, saves it,
 * and maps it to a state DTO. All dependencies are injected and null-checked, and failures come
 * back as error messages rather than exceptions.
 */
using AutoMapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;


namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class UpdateOrderAccountInteractor : IInteractorRequestHandler<UpdateOrderAccountInDto, GetListOrderOutDto>
    {
        #region Members

        private readonly IOrderRepository _OrderRepository;
        private readonly ILogger _logger;
        private readonly IIntelliaRepository _IntelliaRepository;
        private readonly IGeneralParamController _generalParamController;
        private readonly ISyncProvider _syncProvider;
        private readonly IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// Both mappers are built from the one _entityProfile instance. This one maps a whole order
        /// list in a single call.
        /// </summary>
        private readonly Domain.Common.Mapper<IEnumerable<Domain.Entities.Order>, IEnumerable<GetListOrderOutDto>> _entityToOutListDtoMapper;
        private readonly Domain.Common.Mapper<Domain.Entities.Order, UpdateStateOrderOutDto> _entityToOutDtoMapper;
        private readonly OrderProfile _entityProfile = new OrderProfile();

        #endregion Members

        #region Constants

        private const int intellia_alarm_type_attendant = 1902;

        #endregion Constants

        #region Constructor

        public UpdateOrderAccountInteractor(IOrderRepository OrderRepository, ISyncProvider syncProvider,
            IGeneralParamController GeneralParamController, IIntelliaRepository IntelliaRepository, ILogger logger, IDateTimeProvider dateTimeProvider)
        {
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _syncProvider = syncProvider ?? throw new ArgumentNullException(nameof(syncProvider));
            _generalParamController = GeneralParamController ?? throw new ArgumentNullException(nameof(GeneralParamController));
            _IntelliaRepository = IntelliaRepository ?? throw new ArgumentNullException(nameof(IntelliaRepository));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _entityToOutListDtoMapper = new Domain.Common.Mapper<IEnumerable<Domain.Entities.Order>, IEnumerable<GetListOrderOutDto>>(_entityProfile);
            _entityToOutDtoMapper = new Domain.Common.Mapper<Domain.Entities.Order, UpdateStateOrderOutDto>(_entityProfile);
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// When orderDto is non-null, its Id replaces the entity's Id before the update, so the
        /// saved row is the one named by the DTO. The passed entity is changed in place.
        /// </summary>
        private UpdateStateOrderOutDto ErrorReponseProvider(Domain.Entities.Order entity, UpdateStateOrderOutDto orderDto)
        {
            if (orderDto != null)
                entity.Id = orderDto.Id;
            entity.StatusProvider = Domain.Interfaces.Enums.ProviderStatus.Error;
            _OrderRepository.Update(entity);
            return _entityToOutDtoMapper.Map(entity);
        }

        #endregion Private Methods

        #region Public Methods

        public IRequestResult<GetListOrderOutDto> Handle(UpdateOrderAccountInDto data)
        {
            var _builder = new RequestResultBuilder<GetListOrderOutDto>();

            try
            {
                // The DTO status is cast to the domain enum by its underlying value before
                // filtering.
                var OrderList = _OrderRepository.GetList(new Criteria(new OrderFilter() { AccountId = data.AccountId, Status = (Domain.Interfaces.Enums.OrderStatus?)data.Status, FolioAccountId = data.FolioAccountId }));

                // Orders are returned when at least one has TrackData, or when the requested
                // status is Cancelled. Either way the whole list is returned, including orders
                // without TrackData. For example, two orders without TrackData and a non-Cancelled
                // status produce the placeholder instead.
                if(OrderList != null && OrderList.Any() && OrderList.Any(x => x.TrackData != null || data.Status == Interfaces.Enums.Order.OrderStatusDto.Cancelled))
                {
                    // Each mapped DTO is added to the builder as a separate value.
                    var orderListBase = _entityToOutListDtoMapper.Map(OrderList as IEnumerable<Domain.Entities.Order>);

                    orderListBase.ForEach(o =>
                    {
                        _builder.AddValue(o);
                    });

				}
                else
                {
                    // A blank DTO is added so the response still carries a value alongside the
                    // no-data message.
                    _builder.AddValue(new GetListOrderOutDto());
					_builder.AddMessage(Constants.Messages.NoDataAvailable);
				}
			}
            catch (Exception ex)
            {
                // Any exception thrown by the query or the mapping is turned into one error
                // message that includes the exception text.
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            return _builder.Create();
        }
    }
    #endregion Public Methods

}
