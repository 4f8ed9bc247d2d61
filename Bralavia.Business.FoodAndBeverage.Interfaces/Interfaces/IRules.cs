using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces
{
    /// <summary>
    /// Rule set for validating an entity of type T.
    /// </summary>
    public interface IRules<T>
    {
        /// <summary>
        /// Sets up the rules; it has to run before Validate or IsValid can use them.
        /// </summary>
        void Configure();

        /// <summary>
        /// Returns a collection of results for the given validation subject.
        /// </summary>
        IEnumerable<IValidationResult> Validate(T entity);

        /// <summary>
        /// Checks if the entity is valid on the current rules.
        /// </summary>
        /// <param name="entity">The entity to validate.</param>
        /// <returns>true or false</returns>
        bool IsValid(T entity);
    }
}
