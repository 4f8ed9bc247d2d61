/*
 * Holds account id, amount, product name and track data; the cancel input lacks only TrackData.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class PayWithPointsInDto
    {
        #region Properties
        public long AccountId { get; set; }

        public decimal Amount { get; set; }

        public string ProductName { get; set; }

        public string TrackData { get; set; }
        #endregion
    }
}
