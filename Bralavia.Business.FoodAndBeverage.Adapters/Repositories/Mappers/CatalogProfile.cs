/*
 * Defines a two-way AutoMapper mapping between the catalog table entity and the domain Catalog.
 * ReverseMap supplies the domain-to-entity direction used for writes.
 */
using AutoMapper;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Mappers
{
    public class CatalogProfile : Profile
    {
        public CatalogProfile()
        {
            CreateMap<Entities.Catalog, Domain.Entities.Catalog>()
               .ReverseMap();
        }
    }
}
