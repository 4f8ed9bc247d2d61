/*
 * Defines play session fields, namely session, account and terminal ids plus track data and
 * location, which GetPlaySessionOutDto inherits unchanged.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    /// <summary>
    /// Defines playsessions fields
    /// </summary>
    public class PlaySessionDto
    {
        #region Public Properties

        public long PlaySessionId { get; set; }

        public long AccountId { get; set; }

        public int TerminalId { get; set; }

        public string TrackData { get; set; }

        public string TerminalLocation { get; set; }

        #endregion
    }
}
