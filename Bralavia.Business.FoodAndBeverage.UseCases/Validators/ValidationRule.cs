/*
 * Pairs a predicate with the message reported when the predicate returns false; BaseValidation
 * stores and runs these rules in order.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class ValidationRule<T> : IValidationRule<T>
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ValidationRule(Func<T, bool> rule, string message = null)
        {
            RuleFunction = rule;
            // The message is null when the caller omits it, whereas BaseValidation passes
            // string.Empty for its message-less AddRule overload.
            Message = message;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Regla
        /// </summary>
        public Func<T, bool> RuleFunction { get; }

        /// <summary>
        /// Mensaje
        /// </summary>
        public string Message { get; }
        #endregion Properties
    }
}
