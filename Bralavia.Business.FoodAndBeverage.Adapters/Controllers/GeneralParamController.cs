/*
 * Reads food-and-beverage settings from the general parameter service on demand. Each property
 * makes a fresh lookup by group and subject key with a fallback default, and the controller keeps
 * no copy between reads. Numeric settings are read as strings and converted with Convert.ToInt32,
 * so a stored value that is not an integer throws FormatException from the getter. A private
 * helper parses the synchro time, and both SynchroTime and SynchroDateTime use it. SynchroDateTime
 * also takes the current time from the injected date-time provider.
 */
using System;
using System.Text.RegularExpressions;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Core.Infrastructure.Services.Common.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class GeneralParamController : IGeneralParamController
    {
        /// <summary>
        /// Group keys go in the first argument of the parameter service. Most settings below pass
        /// SUBJECTKEY_FOODANDBEVERAGE in that position instead.
        /// </summary>
        private const string GROUPKEY_FOODANDBEVERAGE = "FoodAndBeverage";
        private const string GROUPKEY_INTELLIA = "Intellia";
        private const string GROUPKEY_SASHOST = "SasHost";
        private const string GROUPKEY_FEATURES = "Features";

        private const string SUBJECTKEY_FOODANDBEVERAGE = "FoodAndBeverage";

        private const string EXTERNAL_WEB_QR_PROVIDER = "ExternalWebQR";                
        private readonly IGeneralParamServices _generalParamServices;
        private readonly IDateTimeProvider _dateTimeProvider;

        public GeneralParamController(
            IGeneralParamServices generalParamServices,
            IDateTimeProvider dateTimeProvider
        )
        {
            _generalParamServices = generalParamServices ?? throw new ArgumentNullException(nameof(generalParamServices));
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        public bool FoodAndBeverageEnabled
        {
            get
            {
                // Both flags must be true: the food-and-beverage switch in the Features group and
                // the module's own Enabled flag. Each defaults to false, and when the first is
                // false the short-circuit && skips the second lookup.
                return _generalParamServices.GetBoolean(GROUPKEY_FEATURES, SUBJECTKEY_FOODANDBEVERAGE, false) &&
                        _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "Enabled", false);
            }
        }


        public bool AttendantEnabled
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "Attendant.Enabled", true);
            }
        }

        public int CancelPeriod
        {
            get
            {
                // The default 60 is passed as a string, so it goes through the same
                // Convert.ToInt32 conversion as a stored value.
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "Cancel.MaxTimeToCancel", "60"));
            }
        }

        public bool OrdersEnabled
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "MyOrders.Enabled", true);
            }
        }

        public bool IntelliaEnabled
        {
            get
            {
                return _generalParamServices.GetBoolean(GROUPKEY_INTELLIA, "Enabled", true);
            }
        }

        public int OrdersSize
        {
            get
            {
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "MyOrders.MaxSize", "3"));
            }
        }

        public bool SynchroEnabled
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "Synchro.Enabled", false);
            }
        }

        public string SynchroExportCode
        {
            get
            {
                return _generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.ExportCode", "");
            }
        }

        /// <summary>
        /// Parses Synchro.Time as four digits HHMM, so 1230 gives 12:30. The pattern is not
        /// anchored, so the first valid HHMM run anywhere in the string is taken. If nothing
        /// matches, as with 2460, the result falls back to 05:00, the same as the default string
        /// 0500.
        /// </summary>
        private HoursMinutesDto GetHourMinuteSynchroTime()
        {
            var match = Regex.Match(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "Synchro.Time", "0500"), "(?<hour>[01][0-9]|2[0-3])(?<minutes>[0-5][0-9])");
            int hour = 5;
            int minutes = 0;
            if (match.Success)
            {
                hour = int.Parse(match.Groups["hour"].Value);
                minutes = int.Parse(match.Groups["minutes"].Value);
            }
            return new HoursMinutesDto
            {
                Hours = hour,
                Minutes = minutes
            };
        }

        public TimeSpan SynchroTime
        {
            get
            {
                var time = GetHourMinuteSynchroTime();
                // Time of day only; seconds are always zero.
                return new TimeSpan(time.Hours, time.Minutes, 0);                
            }
        }


        /// <summary>
        /// Returns today's date at the synchro time once the current hour has reached the synchro
        /// hour, and today's midnight before that. With a 05:30 setting, 03:10 gives today 00:00
        /// and 14:00 gives today 05:30. Only hours are compared, so 05:10 already gives today
        /// 05:30.
        /// </summary>
        public DateTime SynchroDateTime
        {
            get
            {                
                var time = GetHourMinuteSynchroTime();
                var now = _dateTimeProvider.Now;
                if (now.Hour < time.Hours)
                {
                    // Each call to the helper returns a new instance, so zeroing it here affects
                    // no other reader. This is the reason HoursMinutesDto has setters.
                    time.Hours = 0;
                    time.Minutes = 0;
                }
                var timeSpan = new TimeSpan(time.Hours, time.Minutes, 0);
                return now.Date + timeSpan;
            }
        }

        public string ProviderName
        {
            get
            {
                return _generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "Provider.Name", "");
            }
        }

        public string ProviderEndpoint
        {
            get
            {
                return _generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.EndPoint", "");
            }
        }

        public string ProviderSecretKey
        {
            get
            {
                return _generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.Token", "");
            }
        }

        public int MessageCode1
        {
            get
            {
                // Like the other External numeric ids, the default is the string 0, converted the
                // same way as a stored value.
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.Message.ID1", "0"));
            }
        }

        public int MessageCode2
        {
            get
            {
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.Message.ID2", "0"));
            }
        }

        public int ProviderTillID
        {
            get
            {
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.TillID", "0"));
            }
        }

        public int ProviderOperatorID
        {
            get
            {
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "External.OperatorID", "0"));
            }
        }

        public bool ProviderTestMode
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "External.TestMode", false);
            }
        }

        public bool DeliveredEnabled
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "Delivery.Enabled", true);
            }
        }

        public int ExpirePeriod
        {
            get
            {
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "ExpireAfterMinutes", "30"));
            }
        }

        public string CurrencySymbol
        {
            get
            {
                // Read from the SasHost group rather than the food-and-beverage one, with $ as the
                // default.
                return _generalParamServices.GetString(GROUPKEY_SASHOST, "CurrencySymbol", "$");
            }
        }

        public string Language
        {
            get
            {
                var language = _generalParamServices.GetString(GROUPKEY_SASHOST, "Language", "en-US");
                // A semicolon-separated value keeps only its first entry, so en-US;fr-FR gives
                // en-US. A value without a semicolon is returned unchanged.
                if (language.Contains(";"))
                {
                    language = language.Split(';')[0];
                }
                return language;
            }
        }

        public bool RequestConfirmationScreenEnabled
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "RequestConfirmationScreen.Enabled", true);
            }
        }

        public int ElapsedTimeSecondsScreenRequestingOrder
        {
            get
            {
                return Convert.ToInt32(_generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "ElapsedTimeSecondsScreenRequestingOrder", "5"));
            }
        }

        public bool ShowTerminalLocation
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "ShowTerminalLocation", false);
            }
        }

        public bool RequestByPoints
        {
            get
            {
                return _generalParamServices.GetBoolean(SUBJECTKEY_FOODANDBEVERAGE, "RequestByPoints", false);
            }
        }

        public string ExternalURL
        {
            get
            {
                return _generalParamServices.GetString(SUBJECTKEY_FOODANDBEVERAGE, "ExternalURL", string.Empty);
            }
        }
        /// <summary>
        /// Mutable hour and minute pair returned by the synchro-time parser. Hours stay within 0–23
        /// and minutes within 0–59, whether parsed or defaulted.
        /// </summary>
        private class HoursMinutesDto
        {
            public int Hours { get; set; }
            public int Minutes { get; set; }
        }
    }
}
