using System;
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Validators
{
    /// <summary>
    ///  A generic validator interface.
    /// </summary>
    public interface IValidator<T>
    {
        /// <summary>
        /// Adds a new rule to validate.
        /// </summary>
        /// <param name="validationRule">A function (bool) which returns the validation result.</param>
        /// <param name="message">The message in case of a failure.</param>
        IValidator<T> AddRule(Func<T, bool> validationRule, string message);

        /// <summary>
        /// Adds a new rule to validate.
        /// </summary>
        /// <param name="validationRule">A function (bool) which returns the validation result.</param>
        IValidator<T> AddRule(Func<T, bool> validationRule);

        /// <summary>
        /// Add a new rule from an exisiting rule definition.
        /// </summary>
        /// <param name="validationRule">A function (bool) which returns the result of the rule</param>
        /// <param name="addRule">If true the rule is added to the collections otherwise it's skipped.</param>
        /// <param name="message">The message in case of a failure.</param>
        IValidator<T> AddRule(Func<T, bool> validationRule, bool addRule, string message);

        /// <summary>
        /// Returns all the rule of the validator.
        /// </summary>
        IEnumerable<IValidationRule<T>> Rules { get; }

        /// <summary>
        /// Returns a collection of results for the given validation subject.
        /// </summary>
        /// <param name="validationSubject">The object to perform the validation on.</param>
        IEnumerable<IValidationResult> Validate(T validationSubject);

        /// <summary>
        /// Checks if a validation subject is valid.
        /// </summary>
        /// <param name="validationSubject">The object to perform the validation on.</param>
        bool IsValid(T validationSubject);
    }
}
