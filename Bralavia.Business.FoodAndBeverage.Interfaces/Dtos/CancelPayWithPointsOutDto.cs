/*
 * Declares an empty class, so its instances carry no data.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class CancelPayWithPointsOutDto
    {
    }
}
