namespace Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities
{
    /// <summary>
    /// An order placed from a terminal.
    /// </summary>
    public interface IOrder
    {
        string TrackData { get; set; }
    }
}
