using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Mappers
{
    /// <summary>
    ///     Perfil del Mapper
    /// </summary>
    public class PlaySessionProfile : Profile
    {
        /// <summary>
        ///     Constructor del perfil de mapper
        /// </summary>
        public PlaySessionProfile()
        {
            // Outbound map for reads and inbound map for writes; any other direction needs its own
            // CreateMap.
            CreateMap<PlaySession, GetPlaySessionOutDto>();
            CreateMap<PlaySessionDto, PlaySession>();
        }
    }
}
