namespace Bralavia.Business.FoodAndBeverage.Domain.Entities
{
    /// <summary>
    /// Type of a play session; a parent session groups others and is never a player's session.
    /// </summary>
    public enum CashDeskSessionType
    {
        SESSION_PARENT = 1
    }
}
