namespace Bralavia.Business.FoodAndBeverage.UseCases.Validators
{
    public static class ValidationsBase
    {
        /// <summary>
        ///     Verifica si la cadena es vacía o nula
        /// </summary>
        /// <param name="value"></param>
        /// <returns>bool</returns>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        ///     Revisa si un valor es un porcentaje
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        /// <returns>true o false</returns>
        public static bool IsPercentage(this decimal value, decimal maxValue = 100)
        {
            // Both bounds are inclusive, so with the default maxValue 0 and 100 pass and 100.01
            // fails.
            return value >= 0 && value <= maxValue;
        }
    }
}
