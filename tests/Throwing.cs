using System;
using System.Reflection;

namespace FoodAndBeverage.Tests
{
    /// <summary>
    /// The tests' own implementation of any interface: every call throws.
    /// </summary>
    public class Throwing : DispatchProxy
    {
        public static T Of<T>() => Create<T, Throwing>();

        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            throw new InvalidOperationException(targetMethod.Name + " failed");
    }
}
