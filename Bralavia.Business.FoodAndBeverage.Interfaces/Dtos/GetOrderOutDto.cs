namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines the Order data transfer object
    /// </summary>
    public class GetOrderOutDto : OrderDto
    {
    }
}
