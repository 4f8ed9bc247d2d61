/*
 * Base class for database-backed tests: each test gets freshly truncated tables, then reaches the
 * module either through a service provider that ExampleHost builds on first use or through small
 * SQL helpers that each open their own connection per call. Test parallelization is off for the
 * whole assembly because every test truncates and refills the same tables.
 */
using System;
using Bralavia.Database;
using Dapper;
using FoodAndBeverage.Example;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FoodAndBeverage.Tests
{
    /// <summary>
    /// Each test starts on empty tables with Intellia off, and builds the classes of DIServices'
    /// map as the example does, after it has set its own settings.
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        /// <summary>
        /// Null until Provider is first read; Dispose disposes it only if the test built it.
        /// </summary>
        private ServiceProvider _provider;

        protected DbTest()
        {
            // RESTART IDENTITY resets the serial ids, so the ids of the first rows a test inserts
            // start at 1 in every test.
            Execute("TRUNCATE general_params, accounts, terminals, play_sessions, account_points, " +
                    "food_beverage_catalogs, food_beverage_orders, food_beverage_instances_sync RESTART IDENTITY");
            // Intellia is switched off right after the truncate, so alarms are raised only in a
            // test that sets it back to 1.
            Setting("Intellia", "Enabled", "0");
        }

        /// <summary>
        /// Built on first read, so Setting calls made earlier in a test are in place when
        /// ExampleHost builds; later settings are still seen where a service queries general_params
        /// on each read.
        /// </summary>
        protected ServiceProvider Provider => _provider ??= ExampleHost.Build(new ConsoleLogger());

        protected T Get<T>() => Provider.GetRequiredService<T>();

        protected static void Execute(string sql, object parameters = null)
        {
            using (var connection = new NpgsqlConnection(WGDB.ConnectionString))
            {
                connection.Execute(sql, parameters);
            }
        }

        /// <summary>
        /// ExecuteScalar gives the first column of the first row; with RETURNING it yields the new
        /// row's id.
        /// </summary>
        protected static T Scalar<T>(string sql, object parameters = null)
        {
            using (var connection = new NpgsqlConnection(WGDB.ConnectionString))
            {
                return connection.ExecuteScalar<T>(sql, parameters);
            }
        }

        /// <summary>
        /// QuerySingle throws unless exactly one row comes back.
        /// </summary>
        protected static T Row<T>(string sql, object parameters = null)
        {
            using (var connection = new NpgsqlConnection(WGDB.ConnectionString))
            {
                return connection.QuerySingle<T>(sql, parameters);
            }
        }

        protected static void Setting(string group, string subject, string value)
        {
            // Upsert keyed on group and subject, so calling Setting twice for one key keeps the
            // last value; the VALUES list relies on the table's column order.
            Execute("INSERT INTO general_params VALUES (@group, @subject, @value) " +
                    "ON CONFLICT (gp_group_key, gp_subject_key) DO UPDATE SET gp_key_value = EXCLUDED.gp_key_value",
                    new { group, subject, value });
        }

        /// <summary>
        /// Returns fbc_id, the database id, not the external id; every row is stored with sync
        /// status 2 and sync id 0.
        /// </summary>
        protected static long Catalog(long externalId, int type, string name, decimal? pricePoints = null)
        {
            return Scalar<long>("INSERT INTO food_beverage_catalogs (fbc_external_id, fbc_type, fbc_name, fbc_price_points, " +
                                "fbc_sync_status, fbc_sync_id, fbc_created_date, fbc_last_update_date) " +
                                "VALUES (@externalId, @type, @name, @pricePoints, 2, 0, LOCALTIMESTAMP, LOCALTIMESTAMP) RETURNING fbc_id",
                                new { externalId, type, name, pricePoints });
        }

        /// <summary>
        /// An order requested minutesAgo minutes before the database clock.
        /// </summary>
        protected static long Order(long accountId, int status, int catalogType = 2, string trackData = "T1",
                                    decimal? points = null, int minutesAgo = 0, long? folioAccountId = null, long catalogId = 1)
        {
            // Every order is on terminal 10 with provider status 2, and its last update date is
            // the database's current time; e.g. minutesAgo 40 gives a request date 40 minutes old.
            return Scalar<long>("INSERT INTO food_beverage_orders (fbo_account_id, fbo_terminal_id, fbo_track_data, fbo_catalog_id, " +
                                "fbo_status, fbo_provider_status, fbo_catalog_type, fbo_request_date, fbo_last_update_date, " +
                                "fbo_points_amount, fbo_folio_account_id) VALUES (@accountId, 10, @trackData, @catalogId, @status, 2, " +
                                "@catalogType, LOCALTIMESTAMP - make_interval(mins => @minutesAgo), LOCALTIMESTAMP, @points, @folioAccountId) RETURNING fbo_id",
                                new { accountId, status, catalogType, trackData, points, minutesAgo, folioAccountId, catalogId });
        }

        public virtual void Dispose()
        {
            // Null-conditional because a test that never called Get has no provider.
            _provider?.Dispose();
        }
    }
}
