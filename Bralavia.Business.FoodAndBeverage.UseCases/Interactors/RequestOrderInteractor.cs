/*
 * Turns a food and beverage order request into a stored order, has it confirmed by a sync
 * provider, and can then raise an Intellia attendant alarm. Handle runs the steps in order:
 * validate, map the DTO to an Order, stamp it through MapData, resolve a linked virtual account
 * for terminals with no card, insert, call the sync provider, then update the row to Active and
 * Confirmed. Failures after the insert go through ErrorReponseProvider, which rewrites the stored
 * row with an error provider status. Both mappers share a single OrderProfile, and LogData writes
 * entities and DTOs to the logger as JSON.
 */
using AutoMapper;
using Dapper.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class RequestOrderInteractor : IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto>
    {
        private readonly IOrderRepository _OrderRepository;
        private readonly ICatalogRepository _CatalogRepository;
        private readonly IGeneralParamController _generalParamController;
        private readonly IIntelliaRepository _IntelliaRepository;
        private readonly ITerminalRepository _TerminalRepository;

        private readonly ISyncProvider _syncProvider;
        private readonly IRules<RequestOrderInDto> _requestOrderRules;

        private readonly Mapper<RequestOrderInDto, Order> _InDtoToEntityMapper;
        private readonly Mapper<Order, RequestOrderOutDto> _entityToOutDtoMapper;
        /// <summary>
        /// Field initializers run before the constructor body, so this profile already exists when
        /// both mappers are built from it.
        /// </summary>
        private readonly OrderProfile _entityProfile = new OrderProfile();
        private readonly ILogger _logger;
        private readonly IDateTimeProvider _dateTimeProvider;

        /// <summary>
        /// Alarm type that Handle passes to CreateAlarm.
        /// </summary>
        private const Int32 intellia_alarm_type_attendant = 1902;

        /// <summary>
        /// Every injected dependency is null-checked, and a null one throws ArgumentNullException.
        /// </summary>
        public RequestOrderInteractor(IOrderRepository OrderRepository,
                                       ICatalogRepository CatalogRepository,
                                       ITerminalRepository TerminalRepository,
                                       IRules<RequestOrderInDto> requestOrderRules,
                                       ISyncProvider syncProvider,
                                       IGeneralParamController GeneralParamController,
                                       IIntelliaRepository IntelliaRepository,
                                       ILogger logger,
                                       IDateTimeProvider dateTimeProvider
                                       )
        {
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _CatalogRepository = CatalogRepository ?? throw new ArgumentNullException(nameof(CatalogRepository));
            _TerminalRepository = TerminalRepository ?? throw new ArgumentNullException(nameof(TerminalRepository));
            _requestOrderRules = requestOrderRules ?? throw new ArgumentNullException(nameof(requestOrderRules));
            _syncProvider = syncProvider ?? throw new ArgumentNullException(nameof(syncProvider));
            _InDtoToEntityMapper = new Mapper<RequestOrderInDto, Order>(_entityProfile);
            _entityToOutDtoMapper = new Mapper<Order, RequestOrderOutDto>(_entityProfile);
            _generalParamController = GeneralParamController ?? throw new ArgumentNullException(nameof(GeneralParamController));
            _IntelliaRepository = IntelliaRepository ?? throw new ArgumentNullException(nameof(IntelliaRepository)); 
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        /// <summary>
        /// Returns a result with the output DTO only when the provider confirms the order. When the
        /// mapper returns null, the result has no value and no message. When the insert returns
        /// null, the error code is "999999". Validation results are reported under the code "3".
        /// Any exception goes to the outer catch, which reports the unexpected error constants and
        /// then calls ErrorReponseProvider. orderDto stays null until the insert succeeds, so
        /// failures before that point do not rewrite any row.
        /// </summary>
        public IRequestResult<RequestOrderOutDto> Handle(RequestOrderInDto data)
        {
            RequestResultBuilder<RequestOrderOutDto> _builder = new RequestResultBuilder<RequestOrderOutDto>();
            RequestOrderOutDto orderDto = null;

            try
            {
                IEnumerable<IValidationResult> validationResult = _requestOrderRules.Validate(data);
                if (!validationResult.Any())
                {
                    Order entity = _InDtoToEntityMapper.Map(data);
                    if (entity != null)
                    {
                        // MapData must run before the account lookup and the insert, because it
                        // sets the dates, the Pending provider status and the catalog type that
                        // get stored.
                        MapData(data,entity);

                        if (GetVirtualAccountNonCardedPlayer(entity))
                        {
                            Order insertedOrder = (Order)_OrderRepository.Insert(entity);
                            if (insertedOrder != null)
                            {
                                orderDto = _entityToOutDtoMapper.Map(insertedOrder);
                                if (_syncProvider.RequestOrder(orderDto))
                                {
                                    // The id is taken from the DTO mapped from the inserted row,
                                    // because the updates below are applied to entity and not to
                                    // insertedOrder.
                                    entity.Id = orderDto.Id;
                                    entity.Status = OrderStatus.Active;
                                    entity.StatusProvider = ProviderStatus.Confirmed;
                                      
                                    LogData(entity, "RequestOrder In data");

                                    // A result of zero or less is treated as no row updated. The
                                    // row is then rewritten with the error provider status, but
                                    // the flow continues and the DTO is still returned.
                                    Int32 updateData = _OrderRepository.Update(entity);
                                    _logger.Message($"RequestOrder Update().");
                                    if (updateData <= 0)
                                    {
                                        ErrorReponseProvider(data, orderDto);
                                    }

                                    // The DTO was mapped while the order was still Pending, so the
                                    // confirmed provider status is copied onto it here.
                                    orderDto.StatusProvider = (Interfaces.Enums.Order.ProviderStatusDto)entity.StatusProvider;
                                    LogData(orderDto, "RequestOrder Out data");

                                    // The alarm runs only for Waiter or Food catalog types. Orders
                                    // that MapData received as Queued always have the Waiter type.
                                    if (_generalParamController.IntelliaEnabled
                                        && entity.CatalogType != CatalogType.Credit
                                        && (entity.CatalogType == CatalogType.Waiter || entity.CatalogType == CatalogType.Food))
                                    {
                                        _logger.Message($"Intellia Alarm -> Start process.");
                                        Boolean resultIntellia = false;
                                        try
                                        {
                                            // Status and StatusProvider were set to Active and
                                            // Confirmed just above, so the switch always calls
                                            // CreateAlarm here, and the else branch is reached
                                            // only when TerminalId is zero or negative.
                                            if (entity.TerminalId > 0  && entity.StatusProvider == ProviderStatus.Confirmed)
                                            {
                                                switch (entity.Status)
                                                {
                                                    case OrderStatus.Active:
                                                    case OrderStatus.Queued:
                                                        resultIntellia = _IntelliaRepository.CreateAlarm(entity.TerminalId, entity.AccountId, intellia_alarm_type_attendant);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                                // A false result from CreateAlarm is turned into an
                                                // exception so that it takes the same catch path as
                                                // a missing terminal.
                                                if (!resultIntellia) throw new NullReferenceException($"Intellia Alarm -> Result: Error. AccountId:'{entity.AccountId}', TerminalId:'{entity.TerminalId}', OrderId:'{entity.Id}'"); 
                                            }
                                            else
                                            {
                                                throw new NullReferenceException($"Intellia Alarm -> TerminalId not defined or provider not confirmed. Status : {entity.Status}, TerminalId : {entity.TerminalId}, StatusProvider : {entity.StatusProvider} ");
                                            }
                                        }
                                        catch (Exception exIntellia)
                                        {
                                            LogData(entity, "IntelliaOrder error data", true);
                                            _logger.Exception(exIntellia);
                                            // If the provider does not cancel on Intellia errors,
                                            // the error is only logged and the order stays Active
                                            // and Confirmed with a success result.
                                            if (_syncProvider.CancelOrderOnIntelliaError)
                                            {
                                                entity.Status = OrderStatus.Cancelled;
                                                entity.StatusProvider = ProviderStatus.Error;

                                                orderDto.Status = (Interfaces.Enums.Order.OrderStatusDto)entity.Status;
                                                orderDto.StatusProvider = (Interfaces.Enums.Order.ProviderStatusDto)entity.StatusProvider;
                                                // data.Status is changed as well, because the
                                                // rethrown exception reaches the outer catch, and
                                                // ErrorReponseProvider rebuilds the order from data.
                                                data.Status = (Interfaces.Enums.Order.OrderStatusDto)entity.Status;

                                                if (_OrderRepository.Update(entity) <= 0)
                                                {
                                                    ErrorReponseProvider(data, orderDto);
                                                }

                                                // Rethrowing sends control to the outer catch, which
                                                // adds the unexpected error message and rewrites the
                                                // row once more through ErrorReponseProvider.
                                                throw exIntellia;
                                            }
                                        }
                                        // On the swallowed error path, this logs a result of
                                        // false.
                                        _logger.Message($"Intellia Alarm -> End process. Result process : {resultIntellia}.");
                                    }
                                }
                                else
                                {
                                    // An unconfirmed order is an error: the catch below reports
                                    // code "2" and marks the row with the provider error status.
                                    throw new InvalidOperationException($"Provider did not confirm the order. OrderId:'{orderDto.Id}'");
                                }

                                _builder.AddValue(orderDto);
                                _builder.AddMessage("data was requested successfully");
                            }
                            else
                            {
                                _builder.AddMessageError("999999", "Unexpected database error");
                            }
                        }
                        else
                        {
                            // Thrown only for a terminal with empty track data that has no linked
                            // account. orderDto is still null, so the outer catch writes nothing
                            // to the store.
                            throw new InvalidOperationException($"Non carded player. Terminal have not account virtual linked. TerminalId:'{entity.TerminalId}'");
                        }
                    }
                }
                else
                {
                    validationResult.ForEach(error =>
                    {
                        _builder.AddMessageError("3", error.Message);
                    });
                }
            }
            catch (Exception ex)
            {
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
                ErrorReponseProvider(data, orderDto);
            }

            return _builder.Create();
        }

        /// <summary>
        /// Both dates read the clock separately, and every order starts with a Pending provider
        /// status. Requested orders take the type of the catalog found by data.CatalogId and keep
        /// the mapped type when no catalog is found. Queued orders are forced to Waiter, and orders
        /// with any other status keep their mapped catalog type.
        /// </summary>
        private void MapData(RequestOrderInDto data, Order entity)
        {
            entity.RequestDate = _dateTimeProvider.Now;
            entity.LastUpdateDate = _dateTimeProvider.Now;
            entity.StatusProvider = ProviderStatus.Pending;

            switch (entity.Status)
            {
                case OrderStatus.Requested:
                    ICatalog orderCatalog = _CatalogRepository.Get(new CatalogFilter() { Id = data.CatalogId });
                    if (orderCatalog != null)
                    {
                        entity.CatalogType = orderCatalog.Type;
                    }
                    break;
                case OrderStatus.Queued:
                    entity.CatalogType = CatalogType.Waiter;
                    break;
                default:
                    // no action
                    break;
            }
        }

        /// <summary>
        /// Rebuilds an order from the input and stores it with an error provider status. It has no
        /// effect when orderDto is null, for example when the failure happened before insert, so
        /// the mapping and catalog lookup that may have failed are not run again.
        /// </summary>
        private void ErrorReponseProvider(RequestOrderInDto data, RequestOrderOutDto orderDto)
        {
            _logger.Warn("Error response Provider.");
            if (orderDto != null)
            {
                // The order is rebuilt from the input rather than taken from the caller, so the
                // rewrite uses the input values with fresh dates and the id of the stored row.
                Order orderUpd = _InDtoToEntityMapper.Map(data);

                MapData(data, orderUpd);
                orderUpd.StatusProvider = ProviderStatus.Error;

                orderUpd.Id = orderDto.Id;
                _OrderRepository.Update(orderUpd);
            }

        }

        /// <summary>
        /// Returns false only when TerminalId is positive, the track data is blank or "0", and the
        /// terminal has no linked account. For example, TerminalId 5 with TrackData "0" clears
        /// TrackData to null and replaces AccountId with the linked id. A TerminalId of zero or
        /// less returns true without changing anything.
        /// </summary>
        private Boolean GetVirtualAccountNonCardedPlayer(Order order)
        {
            if (order.TerminalId > 0)
            {
                if (order.TrackData == "0" || string.IsNullOrWhiteSpace(order.TrackData))
                {
                    order.TrackData = null;
                    Int64? accountIdLinked = _TerminalRepository.GetAccountIdLinked(new TerminalFilter() { Id = order.TerminalId });
                    if (accountIdLinked != null)
                    {
                        order.AccountId = (Int64)accountIdLinked;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void LogData(Object data, String prefixLog, Boolean isError = false)
        {
            // Writes indented JSON with enums as their names, and sends it to Error or Message
            // depending on isError.
            String dataLog = $"{prefixLog}. DataJSON : " +  JsonConvert.SerializeObject(data, Formatting.Indented, new StringEnumConverter());
            if(isError)
            {
                _logger.Error(dataLog);
            }
            else
            {
                _logger.Message(dataLog);
            }
        }
    }
}
