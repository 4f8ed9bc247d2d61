/*
 * Reuses every PlaySessionDto field and adds none of its own.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class GetPlaySessionOutDto : PlaySessionDto
    {
        #region Public Properties

        #endregion
    }
}
