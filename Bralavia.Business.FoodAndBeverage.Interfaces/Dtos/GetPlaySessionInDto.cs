/*
 * Serves as an IFilter pairing a play session id with an integer status.
 */
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class GetPlaySessionInDto : IFilter
    {
        #region Public Properties

        public long PlaySessionId { get; set; }

        public int Status { get; set; }

        #endregion Public Properties
    }
}
