/*
 * Pairs a terminal Id with the account currently recorded on it.
 */
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Domain.Entities
{
  public class Terminal : ITerminal
  {
    public int Id { get; set; }
    public long CurrentAccountId { get; set; }
  }
}
