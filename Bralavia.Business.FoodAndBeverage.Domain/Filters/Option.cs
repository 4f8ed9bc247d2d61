/*
 * Paging and ordering settings: nullable Limit and PageNumber, and an OrderBy string, each
 * optional.
 */
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Domain.Filters
{
    public class Option : IOption
    {
        public int? Limit { get; set; }
        public int? PageNumber { get; set; }

        public string OrderBy { get; set; }
    }
}
