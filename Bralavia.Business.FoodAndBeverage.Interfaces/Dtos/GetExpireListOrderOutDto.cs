namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Represents the outbound Dto for the expire orders service.
    /// </summary>
    public class GetExpireListOrderOutDto : OrderDto
    {
    }
}
