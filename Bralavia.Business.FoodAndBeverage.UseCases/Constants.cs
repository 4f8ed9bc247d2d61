namespace Bralavia.Business.FoodAndBeverage.UseCases
{
    /// <summary>
    /// Messages and error codes shared by the interactors.
    /// </summary>
    public static class Constants
    {
        public static class Messages
        {
            public const string NoDataAvailable = "data was not retrieved";
        }

        public static class Errors
        {
            public const string UnexpectedCode = "2";
            public const string UnexpectedMessage = "Exception: ";
        }
    }
}
