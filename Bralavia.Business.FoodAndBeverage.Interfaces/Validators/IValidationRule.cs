using System;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Validators
{
    /// <summary>
    /// A generic rule for validation purpose.
    /// </summary>
    public interface IValidationRule<T>
    {
        /// <summary>
        /// A function containing the validation rule.
        /// </summary>
        Func<T, bool> RuleFunction { get; }

        /// <summary>
        /// Message to be displayed in case of validation failure.
        /// </summary>
        string Message { get; }
    }
}
