namespace Bralavia.Business.FoodAndBeverage.Interfaces.Validators
{
    /// <summary>
    /// The rule methods for validating a T; its Rules class casts it to the concrete class.
    /// </summary>
    public interface IValidations<T>
    {
    }
}
