namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Fields shared by the sync instance in and out DTOs.
    /// </summary>
    public class InstancesSyncDto
    {
        #region Public Properties
        /// <summary>
        /// User who inserted the sync process
        /// </summary>
        public string SyncInsertedBy { get; set; }

        #endregion
    }
}
