/*
 * Maps rows of v_play_sessions_basic_info, keyed by PlaySessionId, through Dapper's attributes.
 * The columns carry ps_, ac_ and te_ prefixes, so one row brings track data and terminal location
 * alongside the session fields.
 */
using System.Diagnostics.CodeAnalysis;
using Dapper;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities
{
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  [Table("v_play_sessions_basic_info")]
  public class PlaySession : IPlaySession
  {
    [Key]
    [Column("ps_play_session_id")]
    public long PlaySessionId { get; set; }

    [Column("ps_account_id")]
    public long AccountId { get; set; }

    [Column("ps_terminal_id")]
    public int TerminalId { get; set; }

    [Column("ac_trackdata")]
    public string TrackData { get; set; }

    [Column("te_terminal_location")]
    public string TerminalLocation { get; set; }

    [Column("ps_status")]
    public string Status { get; set; }

    [Column("ps_type")]
    public int Type { get; set; }

    /// <summary>
    /// Shallow copy. Every member is a value type or a string, so the clone shares nothing that can
    /// be changed in place.
    /// </summary>
    public IPlaySession Clone()
    {
      return (PlaySession)this.MemberwiseClone();
    }
  }

}
