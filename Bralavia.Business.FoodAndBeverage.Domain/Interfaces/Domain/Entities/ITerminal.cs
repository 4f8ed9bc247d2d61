namespace Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities
{
    /// <summary>
    /// A terminal and the account linked to it.
    /// </summary>
    public interface ITerminal
    {
        long CurrentAccountId { get; set; }
    }
}
