/*
 * Sends alarm actions for a terminal and account to the dbo.sp_LayoutExternalAlarm stored
 * procedure and reports whether they succeeded. Each public method fixes one action code and calls
 * the shared private helper. The helper logs the request, opens its own SqlConnection from the
 * base repository's connection string, runs the procedure and returns its @success output flag.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Core.Adapters.DataAccess;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories
{
  public class IntelliaRepository : Repository, IIntelliaRepository
  {
    #region Attributes

    private readonly Core.Adapters.Interfaces.ILogger _logger;

    #endregion

    #region  Constructor

    public IntelliaRepository(ILogger logger, IWgdbConnectionAdapter connection) : base(connection)
    {
      // A null logger fails at construction rather than at the first alarm call.
      _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    #endregion

    #region Public Methods

    public bool CreateAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType)
    {
      return ExternalAlarm(TerminalId, AccountId, AlarmType, TypeIntelliaMethod.Create);
    }

    public bool CancelAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType)
    {
      return ExternalAlarm(TerminalId, AccountId, AlarmType, TypeIntelliaMethod.Cancel);
    }

    public bool SolveAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType)
    {
      return ExternalAlarm(TerminalId, AccountId, AlarmType, TypeIntelliaMethod.Solve);
    }

    public bool AbandonAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType)
    {
      return ExternalAlarm(TerminalId, AccountId, AlarmType, TypeIntelliaMethod.Abandon);
    }

    public bool TransferAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType)
    {
      return ExternalAlarm(TerminalId, AccountId, AlarmType, TypeIntelliaMethod.Transfer);
    }
    
    public bool ExpiredAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType)
    {
      return ExternalAlarm(TerminalId, AccountId, AlarmType, TypeIntelliaMethod.Expire);
    }
    #endregion

    #region private
    private enum TypeIntelliaMethod
    {
      Create = 1,
      Cancel = 2,
      Solve = 3,
      Abandon = 4,
      Transfer = 5,
      Expire = 6
    }

    private bool ExternalAlarm(Int32 TerminalId, Int64 AccountId, Int32 AlarmType, TypeIntelliaMethod Method)
    {
      // Only the action, terminal and account are logged, not the alarm type. The action name
      // appears upper-cased, for example TRANSFER.
      _logger.Message($"Intellia SP ExternAlarm '{Method.ToString().ToUpperInvariant()}'. TerminalId : {TerminalId}, AccountId : {AccountId}");

      // The using block disposes the connection both on return and when ExecuteNonQuery throws. No
      // exception is caught, so failures reach the caller.
      using (SqlConnection _conn = new SqlConnection(Connection.ConnectionString()))
      {
        const string _sql_store_procedure = "dbo.sp_LayoutExternalAlarm";

        _conn.Open();

        SqlCommand _cmd = new SqlCommand(_sql_store_procedure, _conn)
        {
          CommandType = CommandType.StoredProcedure
        };

        _cmd.Parameters.Add("@terminal", SqlDbType.Int).Value = TerminalId;
        _cmd.Parameters.Add("@alarmType", SqlDbType.Int).Value = AlarmType;
        _cmd.Parameters.Add("@method", SqlDbType.Int).Value = (Int32)Method;
        _cmd.Parameters.Add("@accountId", SqlDbType.BigInt).Value = AccountId;
        // The bit output parameter is declared before execution so that its value can be read once
        // ExecuteNonQuery returns.
        _cmd.Parameters.Add("@success", SqlDbType.Bit).Direction = ParameterDirection.Output;

        _cmd.ExecuteNonQuery();

        return Convert.ToBoolean(_cmd.Parameters["@success"].Value);
      }
    }
    #endregion
  }
}
