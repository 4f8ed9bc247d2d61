/*
 * Sets up AutoMapper between the order entity and the domain Order. ReverseMap adds the
 * domain-to-entity direction that OrderRepository uses before writes.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers
{
    public class OrderProfile : Profile
    {
        public OrderProfile()
        {
            CreateMap<Entities.Order, Domain.Entities.Order>()
               .ReverseMap();
        }
    }
}
