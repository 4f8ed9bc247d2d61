namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Represents the outbound Dto for the Get list orders service.
    /// </summary>
    public class GetListOrderOutDto : OrderDto
    {
        #region Public Methods
        #endregion
    }
}
