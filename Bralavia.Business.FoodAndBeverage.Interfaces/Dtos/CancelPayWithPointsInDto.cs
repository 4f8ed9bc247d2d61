/*
 * Holds an account id, a decimal amount and a product name together.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class CancelPayWithPointsInDto
    {
        public long AccountId { get; set; }

        public decimal Amount { get; set; }

        public string ProductName { get; set; }
    }
}
