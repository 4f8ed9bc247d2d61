/*
 * Validates a list request with the injected rules, asks the repository for the matching orders,
 * and maps the whole list in one call with a Mapper built on OrderProfile. Each output DTO becomes
 * a separate value of one RequestResultBuilder. Rule failures, an empty list and exceptions all
 * end as messages on that same result, so only the constructor throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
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
    /// Lists the orders that the request's filter and options select, one value per order.
    /// </summary>
    public class GetListOrderInteractor : IInteractorRequestHandler<GetListOrderInDto, GetListOrderOutDto>
    {
        #region Fields
        private readonly IOrderRepository _OrderRepository;
        private readonly IRules<GetListOrderInDto> _getListOrderRules;
        private readonly Mapper<IEnumerable<Order>, IEnumerable<GetListOrderOutDto>> _entityToOutDtoMapper;
        /// <summary>
        /// Field initializers run before the constructor body, so the profile exists when it is
        /// handed to the Mapper.
        /// </summary>
        private readonly OrderProfile _entityProfile = new OrderProfile();
        #endregion Fields

        #region Constructors
        public GetListOrderInteractor(IOrderRepository OrderRepository, IRules<GetListOrderInDto> getListOrderRules)
        {
            _OrderRepository = OrderRepository ?? throw new ArgumentNullException(nameof(OrderRepository));
            _getListOrderRules = getListOrderRules ?? throw new ArgumentNullException(nameof(getListOrderRules));
            _entityToOutDtoMapper = new Mapper<IEnumerable<Order>, IEnumerable<GetListOrderOutDto>>(_entityProfile);
        }
        #endregion Constructors

        #region IInteractorRequestHandler
        /// <summary>
        /// No match is a success with a message; "3" for each failing rule, "2" for an exception.
        /// </summary>
        public IRequestResult<GetListOrderOutDto> Handle(GetListOrderInDto criteria)
        {
            RequestResultBuilder<GetListOrderOutDto> _builder = new RequestResultBuilder<GetListOrderOutDto>();
            try
            {
                var validationResult = _getListOrderRules.Validate(criteria);
                if (!validationResult.Any())
                {
                    // The cast throws on anything but an IEnumerable<Order>, and a null list makes
                    // Any throw; both are caught and reported as code "2".
                    var orderList = (IEnumerable<Order>)_OrderRepository.GetList(criteria);
                    // An empty list is not an error: the result gets a plain message and no value.
                    if (orderList.Any())
                    {
                        // Three orders give three values, in the order the mapper returns them.
                        _entityToOutDtoMapper.Map(orderList).ForEach(o => { _builder.AddValue(o); });
                        _builder.AddMessage("data was retrieved sucessfully");
                    }
                    else
                    {
                        _builder.AddMessage("data was not retrieved");
                    }
                }
                else
                {
                    validationResult.ForEach(error => { _builder.AddMessageError("3", error.Message); });
                }
            }
            catch (Exception ex)
            {
                // Rule, repository and mapper exceptions all land here; only ex.Message is kept,
                // after the "Exception: " prefix.
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            return _builder.Create();
        }
        #endregion IInteractorRequestHandler
    }
}
