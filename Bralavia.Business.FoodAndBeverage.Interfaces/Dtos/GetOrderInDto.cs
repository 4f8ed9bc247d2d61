/*
 * Wraps a single non-nullable order id as an IFilter for repository queries.
 */
using Dapper.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class GetOrderInDto : IFilter
    {
        #region Public Properties

        public long Id { get; set; }

        #endregion Public Properties
    }
}
