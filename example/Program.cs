using System;
using Bralavia.Database;

namespace FoodAndBeverage.Example
{
    public static class Program
    {
        /// <summary>
        /// example &lt;Interface&gt;.&lt;Member&gt; [JSON argument]; the connection comes from the
        /// FOODANDBEVERAGE_DB environment variable, else the stand-in database cluster.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: example <Interface>.<Member> [JSON argument]");
                return 2;
            }

            Console.Error.WriteLine("[info] database: " + WGDB.ConnectionString);
            using (var provider = ExampleHost.Build(new ConsoleLogger()))
            {
                var result = ExampleHost.Call(provider, args[0], args.Length > 1 ? args[1] : null);
                Console.WriteLine(ExampleHost.Show(result));
            }
            return 0;
        }
    }
}
