/*
 * Registers AutoMapper maps for instance sync: status maps both ways between entity and DTO, while
 * sync records map only from insert input to entity and from entity to insert output.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.InstanceSync;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Mappers
{
    public class InstancesSyncProfile : Profile
    {
        public InstancesSyncProfile()
        {
            // No member rules are given, so AutoMapper pairs members by its name conventions.
            CreateMap<InstanceSyncStatus, InstanceSyncStatusDto>();
            CreateMap<InstancesSync, InsertInstancesSyncOutDto>();
            CreateMap<InstanceSyncStatusDto, InstanceSyncStatus>();
            CreateMap<InsertInstancesSyncInDto, InstancesSync>();
        }
    }
}
