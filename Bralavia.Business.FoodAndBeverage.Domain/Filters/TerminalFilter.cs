/*
 * Filter on terminal Id and CurrentAccountId, both nullable so either may be omitted.
 */
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Domain.Filters
{
  public class TerminalFilter : IFilter
  {
    public int? Id { get; set; }
    public long? CurrentAccountId { get; set; }
  }
}
