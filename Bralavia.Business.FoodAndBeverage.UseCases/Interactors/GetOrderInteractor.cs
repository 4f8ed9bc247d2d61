/*
 * Returns one order by Id. The injected rules check the request, the repository is asked with an
 * OrderFilter holding only that Id, and a Mapper built on OrderProfile turns the found order into
 * a GetOrderOutDto. Every outcome, exceptions included, is written as messages on one
 * RequestResultBuilder result, so only the constructor throws, on a null dependency.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    /// <summary>
    /// Returns one order by Id.
    /// </summary>
    public class GetOrderInteractor
        : IInteractorRequestHandler<GetOrderInDto, GetOrderOutDto>
    {
        #region Fields
        private readonly IOrderRepository _OrderRepository;
        private readonly IRules<GetOrderInDto> _getOrderRules;
        private readonly Mapper<Order, GetOrderOutDto> _entityToOutDtoMapper;
        private readonly OrderProfile _entityProfile = new OrderProfile();
        #endregion Fields

        #region Constructors
        public GetOrderInteractor(IOrderRepository OrderRepository, IRules<GetOrderInDto> getOrderRules)
        {
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _getOrderRules = getOrderRules ?? throw new ArgumentNullException(nameof(getOrderRules));
            // Each instance builds its own AutoMapper configuration from the single profile, which
            // its field initializer has already created.
            _entityToOutDtoMapper = new Mapper<Order, GetOrderOutDto>(_entityProfile);
        }
        #endregion Constructors

        #region IInteractorRequestHandler
        /// <summary>
        /// Code "1" when no order has that Id, "3" for each failing rule, "2" for an exception.
        /// </summary>
        public IRequestResult<GetOrderOutDto> Handle(GetOrderInDto getOrderInDto)
        {
            RequestResultBuilder<GetOrderOutDto> _builder = new RequestResultBuilder<GetOrderOutDto>();
            try
            {
                var validationResult = _getOrderRules.Validate(getOrderInDto);
                // The repository is not touched unless every rule passed.
                if (!validationResult.Any())
                {
                    // Only Id is set on the filter and the rest keeps its defaults. A null result
                    // cast to Order stays null, while a result of another type throws
                    // InvalidCastException and ends as code "2".
                    var order = (Order)_OrderRepository.Get(new OrderFilter() { Id = getOrderInDto.Id });
                    if (order != null)
                    {
                        _builder.AddValue(_entityToOutDtoMapper.Map(order));
                        _builder.AddMessage("data was retrieved sucessfully");
                    }
                    else
                    {
                        // In the list interactor no match is a plain message, but here a missing
                        // order is an error, and no value is added.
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
