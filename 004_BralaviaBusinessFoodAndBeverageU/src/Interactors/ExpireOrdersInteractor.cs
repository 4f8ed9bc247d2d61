using AutoMapper;
using System;
using System.Collections.Generic;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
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
    /// Meant to expire old orders. Handle returns an empty result built without touching any
    /// dependency.
    /// </summary>
    public class ExpireOrdersInteractor : IInteractorRequestHandler<GetExpireListOrderInDto, GetExpireListOrderOutDto>
    {
        #region Constants

        /// <summary>
        /// Alarm type code kept as a constant and not read by Handle.
        /// </summary>
        private const int intellia_alarm_type_attendant = 1902; 

        #endregion Constants

        #region Members

        private readonly IGeneralParamController _generalParamController;
        private readonly ISyncProvider _syncProvider;
        private readonly IOrderRepository _OrderRepository;
        private readonly IIntelliaRepository _IntelliaRepository;
        private readonly Domain.Common.Mapper<IEnumerable<Domain.Entities.Order>, IEnumerable<GetExpireListOrderOutDto>> _entityToOutDtoMapper;

        private readonly OrderProfile _entityProfile = new OrderProfile();
        private readonly ILogger _logger;
        private readonly IDateTimeProvider _dateTimeProvider;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException even though
        /// Handle does not use them.
        /// </summary>
        public ExpireOrdersInteractor(IGeneralParamController GeneralParamController, ISyncProvider syncProvider,
            IOrderRepository OrderRepository, IIntelliaRepository IntelliaRepository, ILogger logger, IDateTimeProvider dateTimeProvider)
        {
            _generalParamController = GeneralParamController ?? throw new ArgumentNullException(nameof(GeneralParamController));
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _syncProvider = syncProvider ?? throw new ArgumentNullException(nameof(syncProvider));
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

            return _builder.Create();
        }

        #endregion Public Methods
    }
}
