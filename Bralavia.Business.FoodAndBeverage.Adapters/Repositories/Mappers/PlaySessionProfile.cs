/*
 * Defines a two-way AutoMapper mapping between the play session entity and the domain PlaySession,
 * with ReverseMap supplying the domain-to-entity direction.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers
{
    public class PlaySessionProfile : Profile
    {
        public PlaySessionProfile()
        {
            CreateMap<Entities.PlaySession, Domain.Entities.PlaySession>()
               .ReverseMap();
        }
    }
}
