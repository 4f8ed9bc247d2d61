/*
 * Holds an ordered list of predicate rules, each with a message, and checks a subject against
 * them. Rules are added through chained AddRule calls, each of which returns the same instance.
 * Validate runs every rule and returns one result for each rule that fails. IsValid stops at the
 * first failing rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public class BaseValidation<T> : IValidator<T>
    {
        #region Fields
        private List<ValidationRule<T>> _rules;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseValidation()
        {
            _rules = new List<ValidationRule<T>>();
        }

        #endregion Constructors

        #region IValidator

        public IValidator<T> AddRule(Func<T, bool> validationRule)
        {
            // A rule added without a message stores string.Empty, so its failure result has an
            // empty message.
            _rules.Add(new ValidationRule<T>(validationRule, string.Empty));
            return this;
        }

        public IValidator<T> AddRule(Func<T, bool> validationRule, string message)
        {
            _rules.Add(new ValidationRule<T>(validationRule, message));
            return this;
        }

        /// <summary>
        /// When addRule is false, the rule is skipped but the same instance is still returned,
        /// which keeps a chain of AddRule calls unbroken.
        /// </summary>
        public IValidator<T> AddRule(Func<T, bool> validationRule, bool addRule, string message)
        {
            if (addRule)
            {
                _rules.Add(new ValidationRule<T>(validationRule, message));
            }
            return this;
        }


        /// <summary>
        /// List rules
        /// </summary>
        public IEnumerable<IValidationRule<T>> Rules => _rules;


        public IEnumerable<IValidationResult> Validate(T validationSubject)
        {
            // Rules that pass add nothing here; for example, three rules where only the second
            // fails give a single result carrying the second rule's message.
            var result = new List<ValidationResult>();

            // Rules run in the order they were added, and all of them run even after one fails.
            foreach (var rule in Rules)
            {
                var resultRule = rule.RuleFunction(validationSubject);

                if (!resultRule)
                {
                    // IsValid is false for every result produced here, because a result is only
                    // created for a failing rule.
                    var validationResult = new ValidationResult { IsValid = resultRule, Message = rule.Message };
                    result.Add(validationResult);
                }
            }

            return result;
        }

        public bool IsValid(T validationSubject)
        {
            // Any stops at the first failing rule; with no rules added, this returns true.
            return !Rules.Any(r => !r.RuleFunction(validationSubject));
        }
        #endregion IValidator
    }
}
