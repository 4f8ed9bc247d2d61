namespace Bralavia.Business.FoodAndBeverage.Interfaces.Validators
{
    /// <summary>
    /// A generic object wich defines the result of a validation step.
    /// </summary>
    public interface IValidationResult
    {
        /// <summary>
        /// True is the validation was successful.
        /// </summary>
        bool IsValid { get; set; }

        /// <summary>
        /// A error message if applicable.
        /// </summary>
        string Message { get; set; }
    }
}
