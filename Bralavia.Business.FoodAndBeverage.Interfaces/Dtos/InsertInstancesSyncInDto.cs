using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Enums.InstanceSync;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Input that starts a new sync instance.
    /// </summary>
    public class InsertInstancesSyncInDto : InstancesSyncDto
    {
        #region Public Properties

        /// <summary>
        /// Number of attempts that must have to sync data
        /// </summary>
        public int NumberAttemps { get; set; }

        #endregion
    }
}
