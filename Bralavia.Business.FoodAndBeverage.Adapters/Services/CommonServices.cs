/*
 * Exposes platform-wide settings through ICommonServices as instance members: the national
 * currency, cash advance, gaming tables, TITO mode, integrated chip and credit operations, and
 * multisite. Each member only forwards to a static helper, so the class holds no state of its own
 * beyond what the Repository base keeps.
 */
using WELVOLIA.Common;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Core.Adapters.DataAccess;
using Bralavia.Core.Interfaces;
using Bralavia.Database;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class CommonServices : Repository, ICommonServices
    {
        /// <summary>
        /// The connection is handed to the Repository base; none of the members here read it.
        /// </summary>
        public CommonServices(IWgdbConnectionAdapter connection) : base(connection)
        {
            
        }

        public string NationalCurrency => CurrencyExchange.GetNationalCurrency();
        public bool IsCashAdvanceEnabled()
        {
            return WELVOLIA.Common.CurrencyExchange.IsCashAdvanceEnabled();
        }

        public bool IsGamingTablesEnabled()
        {
            return GamingTableBusinessLogic.IsGamingTablesEnabled();
        }

        public bool IsTitoMode()
        {
            return WELVOLIA.Common.TITO.Utils.IsTitoMode();
        }

        public bool IsIntegratedChipAndCreditOperations(bool isVirtualCard)
        {
            return FeatureChips.IsIntegratedChipAndCreditOperations(isVirtualCard);
        }

        /// <summary>
        /// Multisite is reported from Misc_Database.IsCenter.
        /// </summary>
        public bool IsMultiSite()
        {
            return Misc_Database.IsCenter();
        }
    }
}
