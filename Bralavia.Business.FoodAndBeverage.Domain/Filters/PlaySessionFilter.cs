/*
 * Filter with a single nullable Id, left null when unset.
 */
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Domain.Filters
{
  public class PlaySessionFilter : IFilter
  {
    public long? Id { get; set; }
  }
}
