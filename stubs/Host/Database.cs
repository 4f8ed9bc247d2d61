// Stand-in for the host program's database helpers (Bralavia.Database) and the WELVOLIA statics
// that CommonServices calls; each answer is read from the general_params table.
using System;
using System.Data.Common;
using Bralavia.Core.Adapters.DataAccess;
using Bralavia.Core.Infrastructure.Services.Common;
using Dapper;
using Npgsql;

namespace Bralavia.Database
{
    public static class WGDB
    {
        /// <summary>
        /// Set by the host; defaults to the FOODANDBEVERAGE_DB environment variable, else the
        /// private cluster that stubs/database/start.sh runs.
        /// </summary>
        public static string ConnectionString { get; set; } =
            Environment.GetEnvironmentVariable("FOODANDBEVERAGE_DB")
            ?? "Host=localhost;Port=54329;Username=postgres;Database=foodandbeverage";

        /// <summary>
        /// The database clock.
        /// </summary>
        public static DateTime Now
        {
            get
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    return connection.ExecuteScalar<DateTime>("SELECT LOCALTIMESTAMP");
                }
            }
        }

        internal static GeneralParamServices GeneralParams => new GeneralParamServices(new WgdbConnectionAdapter());
    }

    /// <summary>
    /// A connection with an open transaction; disposing it without a commit rolls it back.
    /// </summary>
    public class DB_TRX : IDisposable
    {
        private readonly NpgsqlConnection _connection;

        public DB_TRX()
        {
            _connection = new NpgsqlConnection(WGDB.ConnectionString);
            _connection.Open();
            SqlTransaction = _connection.BeginTransaction();
        }

        public DbTransaction SqlTransaction { get; }

        public void Dispose()
        {
            SqlTransaction.Dispose();
            _connection.Dispose();
        }
    }

    public static class Misc_Database
    {
        public static bool IsCenter()
        {
            return WGDB.GeneralParams.GetBoolean("Site", "MultiSiteCenter", false);
        }
    }
}

namespace WELVOLIA.Common
{
    public static class CurrencyExchange
    {
        public static string GetNationalCurrency()
        {
            return Bralavia.Database.WGDB.GeneralParams.GetString("RegionalOptions", "CurrencyISOCode", "");
        }

        public static bool IsCashAdvanceEnabled()
        {
            return Bralavia.Database.WGDB.GeneralParams.GetBoolean("CashAdvance", "Enabled", false);
        }
    }

    public static class GamingTableBusinessLogic
    {
        public static bool IsGamingTablesEnabled()
        {
            return Bralavia.Database.WGDB.GeneralParams.GetBoolean("GamingTables", "Enabled", false);
        }
    }

    public static class FeatureChips
    {
        /// <summary>
        /// Chips and credit are integrated when the setting is on, and never for a virtual card.
        /// </summary>
        public static bool IsIntegratedChipAndCreditOperations(bool isVirtualCard)
        {
            return !isVirtualCard && Bralavia.Database.WGDB.GeneralParams.GetBoolean("GamingTables", "IntegratedChipAndCreditOperations", false);
        }
    }
}

namespace WELVOLIA.Common.TITO
{
    public static class Utils
    {
        public static bool IsTitoMode()
        {
            return Bralavia.Database.WGDB.GeneralParams.GetBoolean("TITO", "TITOMode", false);
        }
    }
}
