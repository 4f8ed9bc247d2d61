// Stand-in for the maker's core framework (Bralavia.Core.*): request results and their builder, the
// interactor contract, the logger contract, the ForEach extension and the dependency map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Bralavia.Core.Adapters.Enums;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.Infrastructure.Services.Interfaces;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Core.UseCases.Interfaces
{
    public interface IInteractorRequestHandler<TIn, TOut>
    {
        IRequestResult<TOut> Handle(TIn data);
    }

    /// <summary>
    /// Values is null when no value was added; Success is false once any error message is held.
    /// </summary>
    public interface IRequestResult<T>
    {
        IEnumerable<T> Values { get; }
        IEnumerable<RequestMessage> Messages { get; }
        bool Success { get; }
        HttpStatusCode HttpStatusCode { get; }
    }

    public class RequestMessage
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public bool IsError { get; set; }

        public override string ToString() => IsError ? $"error {Code}: {Text}" : Text;
    }
}

namespace Bralavia.Core.UseCases.Builders
{
    public class RequestResultBuilder<T>
    {
        private List<T> _values;

        public List<RequestMessage> Messages { get; } = new List<RequestMessage>();

        public HttpStatusCode HttpStatusCode { get; private set; } = HttpStatusCode.OK;

        public RequestResultBuilder<T> AddValue(T value)
        {
            (_values ??= new List<T>()).Add(value);
            return this;
        }

        public RequestResultBuilder<T> AddMessage(string text)
        {
            Messages.Add(new RequestMessage { Text = text });
            return this;
        }

        public RequestResultBuilder<T> AddMessageError(string code, string text)
        {
            Messages.Add(new RequestMessage { Code = code, Text = text, IsError = true });
            return this;
        }

        public RequestResultBuilder<T> AddHttpStatusCode(HttpStatusCode httpStatusCode)
        {
            HttpStatusCode = httpStatusCode;
            return this;
        }

        public IRequestResult<T> Create()
        {
            return new RequestResult(_values?.ToList(), Messages.ToList(), HttpStatusCode);
        }

        private class RequestResult : IRequestResult<T>
        {
            public RequestResult(IEnumerable<T> values, IEnumerable<RequestMessage> messages, HttpStatusCode httpStatusCode)
            {
                Values = values;
                Messages = messages;
                HttpStatusCode = httpStatusCode;
            }

            public IEnumerable<T> Values { get; }
            public IEnumerable<RequestMessage> Messages { get; }
            public bool Success => !Messages.Any(m => m.IsError);
            public HttpStatusCode HttpStatusCode { get; }
        }
    }
}

namespace Bralavia.Core.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}

namespace Bralavia.Core.Adapters.Interfaces
{
    public interface ILogger
    {
        void Message(string message);
        void Warn(string message);
        void Error(string message);
        void Exception(Exception exception);
    }

    /// <summary>
    /// The interface-to-class map of a module segment.
    /// </summary>
    public interface IDependencies
    {
        Dictionary<Type, Type> TypeDependencies { get; }
    }
}

namespace Bralavia.Core.Adapters.Entities
{
    public class Dependencies : IDependencies
    {
        public Dependencies(Dictionary<Type, Type> typeDependencies)
        {
            TypeDependencies = typeDependencies;
        }

        public Dictionary<Type, Type> TypeDependencies { get; }
    }
}

namespace Bralavia.Core.Adapters.Enums
{
    public enum ModuleSegments
    {
        CatalogService,
        SyncService
    }
}

namespace Bralavia.Core.Infrastructure.Services.Interfaces
{
    public interface IInitService
    {
        IDependencies GetDependencies(ModuleSegments moduleSegments);
    }
}

namespace Bralavia.Core.Infrastructure.Services
{
    public class InitService : IInitService
    {
        private readonly Dictionary<ModuleSegments, IDependencies> _modules;

        public InitService(Dictionary<ModuleSegments, IDependencies> modules)
        {
            _modules = modules ?? throw new ArgumentNullException(nameof(modules));
        }

        public IDependencies GetDependencies(ModuleSegments moduleSegments)
        {
            return _modules[moduleSegments];
        }
    }
}
