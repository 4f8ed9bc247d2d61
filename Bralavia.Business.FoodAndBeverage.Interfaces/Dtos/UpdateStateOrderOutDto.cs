namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines a UpdateStateOrderOutDto object
    /// </summary>
    public class UpdateStateOrderOutDto : OrderDto
    {
        #region Public Methods

        #endregion
    }
}
