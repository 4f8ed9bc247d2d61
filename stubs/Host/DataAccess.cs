// Stand-in for the maker's core data access (Bralavia.Core.*): the connection adapter, here on
// PostgreSQL, the Repository base and the general params services over the general_params table.
using System;
using System.Data;
using Bralavia.Core.Infrastructure.Services.Common.Interfaces;
using Bralavia.Core.Interfaces;
using Bralavia.Database;
using Dapper;
using Npgsql;

namespace Bralavia.Core.Interfaces
{
    public interface IWgdbConnectionAdapter
    {
        IDbConnection Connection();
        string ConnectionString();
    }
}

namespace Bralavia.Core.Adapters.DataAccess
{
    /// <summary>
    /// Opens connections to the database that WGDB names.
    /// </summary>
    public class WgdbConnectionAdapter : IWgdbConnectionAdapter
    {
        public IDbConnection Connection()
        {
            return new NpgsqlConnection(ConnectionString());
        }

        public string ConnectionString()
        {
            return WGDB.ConnectionString;
        }
    }

    public abstract class Repository
    {
        protected Repository(IWgdbConnectionAdapter connection)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        protected IWgdbConnectionAdapter Connection { get; }
    }
}

namespace Bralavia.Core.Infrastructure.Services.Common.Interfaces
{
    public interface IGeneralParamServices
    {
        bool GetBoolean(string groupKey, string subjectKey, bool defaultValue);
        string GetString(string groupKey, string subjectKey, string defaultValue);
    }
}

namespace Bralavia.Core.Infrastructure.Services.Common
{
    /// <summary>
    /// Reads one value of general_params by group and subject key; a missing row gives the default.
    /// </summary>
    public class GeneralParamServices : IGeneralParamServices
    {
        private readonly IWgdbConnectionAdapter _connection;

        public GeneralParamServices(IWgdbConnectionAdapter connection)
        {
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        public string GetString(string groupKey, string subjectKey, string defaultValue)
        {
            using (var connection = _connection.Connection())
            {
                return connection.QueryFirstOrDefault<string>(
                    "SELECT gp_key_value FROM general_params WHERE gp_group_key = @groupKey AND gp_subject_key = @subjectKey",
                    new { groupKey, subjectKey }) ?? defaultValue;
            }
        }

        /// <summary>
        /// "1" and "true" are true, any other stored value is false.
        /// </summary>
        public bool GetBoolean(string groupKey, string subjectKey, bool defaultValue)
        {
            var value = GetString(groupKey, subjectKey, null);
            if (value == null)
            {
                return defaultValue;
            }
            value = value.Trim();
            return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
