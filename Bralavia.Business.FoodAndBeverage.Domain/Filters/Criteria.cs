/*
 * Bundles an optional IFilter with an optional IOption into one ICriteria; the constructors set
 * either, both or neither, and both stay settable afterwards.
 */
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Domain.Filters
{
    public class Criteria : ICriteria<IFilter, IOption>
    {
        public Criteria() { }

        public Criteria(IFilter filter)
        {
            Filter = filter;
        }

        public Criteria(IOption option)
        {
            Option = option;
        }

        /// <summary>
        /// Chains to the filter constructor, then sets Option.
        /// </summary>
        public Criteria(IFilter filter, IOption option) : this(filter)
        {
            Option = option;
        }

        public IFilter Filter { get; set; }

        public IOption Option { get; set; }
    }
}
