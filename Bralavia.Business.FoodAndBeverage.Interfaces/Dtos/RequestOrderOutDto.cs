namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Represents a out model for request order controller.
    /// </summary>
    public class RequestOrderOutDto : OrderDto
    {
        #region Public Methods

        #endregion
    }
}
