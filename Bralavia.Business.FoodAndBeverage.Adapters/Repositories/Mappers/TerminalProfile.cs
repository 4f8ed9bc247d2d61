/*
 * Maps the terminal entity to the domain Terminal and back. TerminalRepository builds only the
 * entity-to-domain mapper from this profile.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers
{
    public class TerminalProfile : Profile
    {
        public TerminalProfile()
        {
            CreateMap<Entities.Terminal, Domain.Entities.Terminal>()
               .ReverseMap();
        }
    }
}
