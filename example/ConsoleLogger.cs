/*
 * Implements ILogger by writing each call as one line on standard error, tagged by level, so
 * standard output stays free for results; exceptions show only their Message.
 */
using System;
using Bralavia.Core.Adapters.Interfaces;

namespace FoodAndBeverage.Example
{
    /// <summary>
    /// The host's logger: writes each line to standard error.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public void Message(string message) => Console.Error.WriteLine("[info] " + message);

        public void Warn(string message) => Console.Error.WriteLine("[warn] " + message);

        public void Error(string message) => Console.Error.WriteLine("[error] " + message);

        public void Exception(Exception exception) => Console.Error.WriteLine("[exception] " + exception.Message);
    }
}
