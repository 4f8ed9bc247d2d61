/*
 * Lets a command line reach the module. Build registers the interface-to-class map that DIServices
 * gives for the catalog segment, plus the logger and one shared connection. Call resolves an
 * interface found by its simple name, then reads a property or invokes a method with arguments
 * read from one JSON text. Show prints a request result's messages, success flag and values, the
 * values as a table through DatatablePresenter. SettingsFor and ConcreteConverter let JSON fill
 * IOption and IFilter properties with concrete classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Adapters.Controllers;
using Bralavia.Business.FoodAndBeverage.Adapters.Presenters;
using Bralavia.Business.FoodAndBeverage.Adapters.Services;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.Adapters.DataAccess;
using Bralavia.Core.Adapters.Enums;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.Infrastructure.Services.Common;
using Bralavia.Core.Interfaces;
using Bralavia.Core.UseCases.Interfaces;
using Dapper.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace FoodAndBeverage.Example
{
    /// <summary>
    /// The host's part: builds every class of DIServices' map with the host's logger and
    /// connection, and calls a member named "Interface.Member" with a JSON argument.
    /// </summary>
    public static class ExampleHost
    {
        /// <summary>
        /// The concrete filter that a list request's IFilter is read as.
        /// </summary>
        private static readonly Dictionary<Type, Type> FilterTypes = new Dictionary<Type, Type>
        {
            { typeof(GetListCatalogInDto), typeof(CatalogFilter) },
            { typeof(GetListOrderInDto), typeof(OrderFilter) },
            { typeof(SyncCatalogInDto), typeof(CatalogFilter) }
        };

        public static ServiceProvider Build(ILogger logger)
        {
            // One connection serves the general-parameter lookup and, as a singleton, every class
            // the provider builds.
            var connection = new WgdbConnectionAdapter();
            var generalParamController = new GeneralParamController(new GeneralParamServices(connection), new DateTimeProvider());
            var dependencies = DIServices.GetDependencies(generalParamController, ModuleSegments.CatalogService);

            var services = new ServiceCollection();
            foreach (var dependency in dependencies.TypeDependencies)
            {
                services.AddTransient(dependency.Key, dependency.Value);
            }
            services.AddSingleton(logger);
            services.AddSingleton<IWgdbConnectionAdapter>(connection);
            return services.BuildServiceProvider();
        }

        /// <summary>
        /// Calls the member and returns what it returned, or the property's value.
        /// </summary>
        public static object Call(IServiceProvider provider, string member, string jsonArgument)
        {
            var dot = member.LastIndexOf('.');
            // -1 (no dot) and 0 (leading dot) leave no interface name; otherwise the last dot
            // splits, so "IX.Get" gives IX and Get.
            if (dot <= 0)
            {
                throw new ArgumentException($"'{member}' is not <Interface>.<Member>.");
            }
            var interfaceName = member.Substring(0, dot);
            var memberName = member.Substring(dot + 1);
            // The search covers only exported interfaces of assemblies that DIServices' assembly
            // references and whose names start with Bralavia.Business. It matches Type.Name, which
            // has no namespace, so an interface name that still holds a dot never matches.
            var contract = typeof(DIServices).Assembly.GetReferencedAssemblies()
                .Where(a => a.Name.StartsWith("Bralavia.Business", StringComparison.Ordinal))
                .Select(System.Reflection.Assembly.Load)
                .SelectMany(a => a.GetExportedTypes())
                .FirstOrDefault(t => t.IsInterface && t.Name == interfaceName)
                ?? throw new ArgumentException($"No contract named {interfaceName}.");
            // Throws InvalidOperationException if Build registered no class for the interface.
            var instance = provider.GetRequiredService(contract);

            // A property of that name wins over a method; on an interface, GetProperty and
            // GetMethods see only its own members, not inherited ones.
            var property = contract.GetProperty(memberName);
            if (property != null)
            {
                return property.GetValue(instance);
            }

            var method = contract.GetMethods().FirstOrDefault(m => m.Name == memberName)
                ?? throw new ArgumentException($"{interfaceName} has no member {memberName}.");
            // Every parameter is read from the same JSON text, with settings for its own type. A
            // missing argument is read as JSON null, and a method without parameters gets an empty
            // array.
            var arguments = method.GetParameters()
                .Select(p => JsonConvert.DeserializeObject(jsonArgument ?? "null", p.ParameterType, SettingsFor(p.ParameterType)))
                .ToArray();
            return method.Invoke(instance, arguments);
        }

        /// <summary>
        /// Messages, success and values of a request result; any other value as it is.
        /// </summary>
        public static string Show(object result)
        {
            // Anything that does not implement IRequestResult<>, null included, is printed with
            // Convert.ToString.
            var resultType = result?.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequestResult<>));
            if (resultType == null)
            {
                return Convert.ToString(result) ?? "null";
            }

            var lines = new List<string>();
            foreach (var message in (IEnumerable<RequestMessage>)resultType.GetProperty("Messages").GetValue(result))
            {
                lines.Add("message: " + message);
            }
            lines.Add("success: " + resultType.GetProperty("Success").GetValue(result));

            var valueType = resultType.GetGenericArguments()[0];
            var values = (System.Collections.IEnumerable)resultType.GetProperty("Values").GetValue(result);
            // valueType itself is added because GetInterfaces on IEnumerable<X> does not list that
            // interface. String is excluded because it is an IEnumerable<char>. For example, two
            // List<X> values of 3 and 2 items give a table of 5 X rows.
            var listOf = valueType.GetInterfaces().Concat(new[] { valueType })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (values != null && listOf != null && valueType != typeof(string))
            {
                // A result whose value is itself a list shows the items of its lists.
                valueType = listOf.GetGenericArguments()[0];
                values = values.Cast<System.Collections.IEnumerable>().SelectMany(v => v.Cast<object>()).ToList();
            }
            lines.Add(values == null ? "values: none" : Table(valueType, values));
            return string.Join(Environment.NewLine, lines);
        }

        private static string Table(Type valueType, System.Collections.IEnumerable values)
        {
            // Needs a public parameterless constructor. Cast supplies the IEnumerable<T> that
            // Present expects; an item of another type throws when Present enumerates it.
            var presenter = Activator.CreateInstance(typeof(DatatablePresenter<>).MakeGenericType(valueType));
            var typedValues = typeof(Enumerable).GetMethod(nameof(Enumerable.Cast)).MakeGenericMethod(valueType).Invoke(null, new object[] { values });
            var table = (DataTable)presenter.GetType().GetMethod("Present").Invoke(presenter, new[] { typedValues });

            var lines = new List<string> { string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) };
            foreach (DataRow row in table.Rows)
            {
                // DBNull prints as null and byte arrays as their length, e.g. "(2048 bytes)";
                // other cells use Convert.ToString.
                lines.Add(string.Join(" | ", row.ItemArray.Select(v => v == DBNull.Value ? "null" : v is byte[] bytes ? $"({bytes.Length} bytes)" : Convert.ToString(v))));
            }
            return string.Join(Environment.NewLine, lines);
        }

        private static JsonSerializerSettings SettingsFor(Type parameterType)
        {
            // New settings per parameter, so the IFilter converter for one parameter type never
            // reaches another; without one, Json.NET cannot create an IFilter and throws.
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(new ConcreteConverter(typeof(IOption), typeof(Option)));
            if (FilterTypes.TryGetValue(parameterType, out var filterType))
            {
                settings.Converters.Add(new ConcreteConverter(typeof(IFilter), filterType));
            }
            return settings;
        }

        /// <summary>
        /// Reads a property typed by an interface as the given class.
        /// </summary>
        private class ConcreteConverter : JsonConverter
        {
            private readonly Type _contract;
            private readonly Type _concrete;

            public ConcreteConverter(Type contract, Type concrete)
            {
                _contract = contract;
                _concrete = concrete;
            }

            /// <summary>
            /// Read only: with CanWrite false, Json.NET never calls WriteJson.
            /// </summary>
            public override bool CanWrite => false;

            /// <summary>
            /// Only the exact interface matches, so ReadJson's call for the concrete class does not
            /// come back to this converter.
            /// </summary>
            public override bool CanConvert(Type objectType) => objectType == _contract;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return serializer.Deserialize(reader, _concrete);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
