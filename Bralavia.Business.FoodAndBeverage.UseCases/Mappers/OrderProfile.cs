/*
 * Registers AutoMapper maps for orders. The domain Order maps to each order output DTO, each
 * request or update input DTO maps back to Order, and both status enums map in each direction
 * between their domain and DTO forms.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Order;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Mappers
{
    public class OrderProfile
        : Profile
    {
        public OrderProfile()
        {
            // The status enums are registered both ways (see the reverse maps below), so status
            // members convert whether an Order is being read out or built from input.
            CreateMap<Domain.Interfaces.Enums.OrderStatus, OrderStatusDto>();
            CreateMap<Domain.Interfaces.Enums.ProviderStatus, ProviderStatusDto>();
            CreateMap<Order, GetOrderOutDto>();
            CreateMap<Order, RequestOrderOutDto>();
            CreateMap<Order, UpdateStateOrderOutDto>();
            CreateMap<Order, GetListOrderOutDto>();
            CreateMap<Order, GetExpireListOrderOutDto>();
            CreateMap<OrderStatusDto, Domain.Interfaces.Enums.OrderStatus>();
            CreateMap<ProviderStatusDto, Domain.Interfaces.Enums.ProviderStatus>();
            // These three maps point the other way, from incoming DTOs to the Order entity.
            CreateMap<RequestOrderInDto, Order>();
            CreateMap<UpdateStateOrderInDto, Order>();
            CreateMap<UpdateOrderAccountInDto, Order>();
        }
    }
}
