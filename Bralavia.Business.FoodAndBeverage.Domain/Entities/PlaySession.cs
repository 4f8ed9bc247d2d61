/*
 * Holds one play session's identifiers, its account and terminal, the track data and terminal
 * location, and a numeric Type.
 */
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;

namespace Bralavia.Business.FoodAndBeverage.Domain.Entities
{
  public class PlaySession : IPlaySession
  {
    public long PlaySessionId { get; set; }
    public long AccountId { get; set; }
    public int TerminalId { get; set; }
    public string TrackData { get; set; }
    public string TerminalLocation { get; set; }
    public int Type { get; set; }
  }
}
