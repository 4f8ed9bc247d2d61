/*
 * Pairs the instance-sync entity with its domain type in both directions. ReverseMap gives
 * InstancesSyncRepository the mapping it needs for inserts and updates.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers
{
    public class InstancesSyncProfile : Profile
    {
        public InstancesSyncProfile()
        {
            CreateMap<Entities.InstancesSync, Domain.Entities.InstancesSync>()
               .ReverseMap();
        }
    }
}
