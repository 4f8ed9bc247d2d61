/*
 * Contract for host settings: the national currency plus yes/no feature checks, one taking whether
 * the card is virtual.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces
{
    /// <summary>
    /// The host's common queries.
    /// </summary>
    public interface ICommonServices
    {
        string NationalCurrency { get; }
        bool IsCashAdvanceEnabled();
        bool IsGamingTablesEnabled();
        bool IsTitoMode();
        bool IsIntegratedChipAndCreditOperations(bool isVirtualCard);
        bool IsMultiSite();
    }
}
