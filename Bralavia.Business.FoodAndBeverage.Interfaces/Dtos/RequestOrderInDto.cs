/*
 * Inherits every OrderDto field unchanged and declares no members of its own.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.Catalog;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class RequestOrderInDto : OrderDto
    {
        #region Public Methods

        #endregion
    }
}
