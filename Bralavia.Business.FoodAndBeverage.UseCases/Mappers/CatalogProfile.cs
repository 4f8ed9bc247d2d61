/*
 * Registers AutoMapper maps between catalog entities, their enums and transfer objects; each
 * catalog interactor builds its Mapper from its own instance of this profile.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;


namespace Bralavia.Business.FoodAndBeverage.UseCases.Mappers
{
    public class CatalogProfile
        : Profile
    {
        public CatalogProfile()
        {
            // Enum maps are declared in both directions so that entities and transfer objects
            // convert either way.
            CreateMap<Domain.Interfaces.Enums.CatalogType, CatalogTypeDto>();
            CreateMap<Domain.Interfaces.Enums.CatalogSyncStatus, CatalogSyncStatusDto>();
            CreateMap<Catalog, GetCatalogOutDto>();
            // The list and sync interactors map whole catalog collections, which rest on this
            // per-item map.
            CreateMap<Catalog, GetListCatalogOutDto>();
            CreateMap<CatalogSyncStatusDto, Domain.Interfaces.Enums.CatalogSyncStatus>();
            CreateMap<CatalogTypeDto, Domain.Interfaces.Enums.CatalogType>();
            // Only the inbound direction is declared for this transfer object.
            CreateMap<CatalogDto, Catalog>();

        }
    }
}
