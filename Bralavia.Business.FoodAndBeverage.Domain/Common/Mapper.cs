using AutoMapper;

namespace Bralavia.Business.FoodAndBeverage.Domain.Common
{
    /// <summary>
    /// Maps one type to another with the maps of a single profile.
    /// </summary>
    public class Mapper<TSource, TDestination>
    {
        private readonly IMapper _mapper;

        public Mapper(Profile profile)
        {
            _mapper = new MapperConfiguration(cfg => cfg.AddProfile(profile)).CreateMapper();
        }

        /// <summary>
        /// Returns the mapped object, or null for a null source.
        /// </summary>
        public TDestination Map(TSource source)
        {
            return source == null ? default : _mapper.Map<TSource, TDestination>(source);
        }
    }
}
