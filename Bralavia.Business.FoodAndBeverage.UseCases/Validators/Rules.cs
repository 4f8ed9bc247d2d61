using System.Collections.Generic;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    /// <summary>
    /// Clase custom validation
    /// </summary>
    /// <typeparam name="T">Cualquier clase T</typeparam>
    public abstract class Rules<T> : IRules<T>
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected Rules()
        {
            // Every instance gets its own empty rule list; subclasses add their rules in
            // Configure.
            Validation = new BaseValidation<T>();
        }
        #endregion Constructors
        #region Properties
        /// <summary>
        /// Propiedades de validaciones
        /// </summary>
        public BaseValidation<T> Validation { get; private set; }
        #endregion Properties

        #region IRules
        /// <summary>
        /// Objetos de configuración con la que se revisa la validación
        /// </summary>
        public virtual void Configure() { }

        /// <summary>
        /// Método para validar el objeto.
        /// </summary>
        public virtual IEnumerable<IValidationResult> Validate(T entity)
        {
            // Returns one result per failing rule; callers treat an empty sequence as valid.
            return Validation.Validate(entity);
        }

        /// <summary>
        /// Método para validar si un objeto es válido
        /// </summary>
        public virtual bool IsValid(T entity)
        {
            // Stops at the first failing rule, unlike Validate, which runs them all.
            return Validation.IsValid(entity);
        }
        #endregion IRules
    }
}
