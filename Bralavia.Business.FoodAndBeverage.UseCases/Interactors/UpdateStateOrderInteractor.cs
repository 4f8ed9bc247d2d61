/*
 * Changes the status of one stored order. After the injected rules pass, it loads the order by Id,
 * sets Status from the request and LastUpdateDate from the injected IDateTimeProvider, then saves
 * it through the repository. It returns the saved entity, mapped by OrderProfile. Results, errors
 * and exceptions all go to one RequestResultBuilder, so Handle does not throw; the constructor
 * does, on any null dependency.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    /// <summary>
    /// Gives a stored order a new status and LastUpdateDate and returns it.
    /// </summary>
    public class UpdateStateOrderInteractor : IInteractorRequestHandler<UpdateStateOrderInDto, UpdateStateOrderOutDto>
    {
        #region Fields
        private readonly IOrderRepository _OrderRepository;
        private readonly IRules<UpdateStateOrderInDto> _updateStateOrderRules;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly Mapper<Order, UpdateStateOrderOutDto> _entityToOutDtoMapper;
        /// <summary>
        /// Created by its initializer before the constructor body runs, so it is ready when the
        /// Mapper is built from it.
        /// </summary>
        private readonly OrderProfile _entityProfile = new OrderProfile();
        #endregion Fields

        #region Constructors
        public UpdateStateOrderInteractor(IOrderRepository OrderRepository, IRules<UpdateStateOrderInDto> updateStateOrderRules, IDateTimeProvider dateTimeProvider)
        {
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _updateStateOrderRules = updateStateOrderRules ?? throw new ArgumentNullException(nameof(updateStateOrderRules));
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
            _entityToOutDtoMapper = new Mapper<Order, UpdateStateOrderOutDto>(_entityProfile);
        }
        #endregion Constructors

        #region IInteractorRequestHandler
        /// <summary>
        /// Code "1" when no order has that Id, "3" for each failing rule, "2" for an exception.
        /// </summary>
        public IRequestResult<UpdateStateOrderOutDto> Handle(UpdateStateOrderInDto data)
        {
            RequestResultBuilder<UpdateStateOrderOutDto> _builder = new RequestResultBuilder<UpdateStateOrderOutDto>();
            try
            {
                var validationResult = _updateStateOrderRules.Validate(data);
                if (!validationResult.Any())
                {
                    // The filter carries only the Id. A null result means there is no such order,
                    // which gives code "1" with nothing saved.
                    var order = (Order)_OrderRepository.Get(new OrderFilter() { Id = data.Id });
                    if (order != null)
                    {
                        // The enum cast checks nothing, so a Status that no OrderStatus member
                        // has, such as 3, is stored unless the rules reject it.
                        order.Status = (OrderStatus)data.Status;
                        // Both fields are set before Update, so the saved row and the returned DTO
                        // carry the same status and time.
                        order.LastUpdateDate = _dateTimeProvider.Now;
                        _OrderRepository.Update(order);
                        // The value is added only after Update returns; if Update throws, the
                        // catch reports code "2" and no value was added.
                        _builder.AddValue(_entityToOutDtoMapper.Map(order));
                        _builder.AddMessage("order state was updated successfully");
                    }
                    else
                    {
                        _builder.AddMessageError("1", "data was not retrieved");
                    }
                }
                else
                {
                    validationResult.ForEach(error => { _builder.AddMessageError("3", error.Message); });
                }
            }
            catch (Exception ex)
            {
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            return _builder.Create();
        }
        #endregion IInteractorRequestHandler
    }
}
