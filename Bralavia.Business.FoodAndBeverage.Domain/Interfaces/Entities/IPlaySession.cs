namespace Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities
{
    /// <summary>
    /// A play session on a terminal.
    /// </summary>
    public interface IPlaySession
    {
    }
}
