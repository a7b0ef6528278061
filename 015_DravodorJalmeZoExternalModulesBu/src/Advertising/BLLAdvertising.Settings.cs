/*
 * Loads and saves the advertising-message settings for one session. It tracks whether a commercial
 * license is installed, whether the acting user and the server as a whole allow advertising
 * messages, when the user last saw one, and whether the recorded first start lies at least 30 days
 * from now. The constructor reads everything once through _LoadAdvertisingSettings, which starts
 * from defaults and replaces a value only when the store returns it under the expected tag. The
 * setters then write each change straight back through the session's ObjectDataManager, so the
 * session passed in must stay usable for the object's whole lifetime.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.Schema.Settings.Attributes;
using GlobalSettings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising
{
    /// <summary>
    /// The getters return values cached at construction, so changes made elsewhere in the store
    /// after that are not seen by an existing instance.
    /// </summary>
    public class Settings
    {
        #region Constants and Fields

        /// <summary>
        /// Tag of the first-start date kept on the categories storage object, built from a raw
        /// 32-bit value.
        /// </summary>
        public static TPropertyTag _FIRST_START_DATE = PropertyTag.FromUInt32(2302148672u);

        public static TPropertyTag _UNIQUE_SERVER_ID = PropertyTag.FromUInt32(2302214174u);

        private const string LICENSE_COMMERCIAL = "Commercial";

        /// <summary>
        /// Number of days compared with the distance between now and the first-start date.
        /// </summary>
        private const int START_ADVERTISING_INTERVAL = 30;

        /// <summary>
        /// Kept after construction because every setter writes through this session.
        /// </summary>
        private ISession _Session;

        private bool _UserAdvertisingEnabled;

        private DateTime _UserLastAdvertisingDate;

        #endregion

        #region Explicit Constructors

        public Settings(ISession session)
        {
            this._Session = session;

            bool isCommercialLicense;
            bool userAdvertEnabled;

            DateTime userLastAdvertDate;
            bool globalAdvertisingEnabled;

            // Results come back through out parameters and are assigned afterwards.
            // IsFirstStartDateChecked is the exception: the loader sets it directly.
            this._LoadAdvertisingSettings(
                this._Session, 
                out isCommercialLicense, 
                out userAdvertEnabled, 
                out userLastAdvertDate, 
                out globalAdvertisingEnabled);

            this.IsCommercialLicense = isCommercialLicense;
            this._UserAdvertisingEnabled = userAdvertEnabled;
            this._UserLastAdvertisingDate = userLastAdvertDate;
            this._GlobalAdvertisingEnabled = globalAdvertisingEnabled;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Признак, указывающий, что дата первого запуска проверялась на дату истечения срока действия специального 
        /// лицензирования
        /// </summary>
        public bool IsFirstStartDateChecked { get; private set; }

        /// <summary>
        /// Признак, показывающий что установлена коммерческая лицензия
        /// </summary>
        public bool IsCommercialLicense { get; private set; }

        public bool UserAdvertisingEnabled
        {
            get
            {
                return this._UserAdvertisingEnabled;
            }

            set
            {
                this._UserAdvertisingEnabled = value;
                // Writes the value at once to the acting user's object under the same tag the
                // loader reads, so the next Settings built for that user sees it.
                ObjectProperty prop = ObjectPropertyBuilder.Create(this._UserAdvertisingEnabled, Attributes.EnableAdvertisingMessages.Tag);
                this._Session.ObjectDataManager.SetProperties(this._Session.AccessControlManager.RoleManager.ActAsUserOID, new[] { prop });
            }
        }

        public DateTime UserLastAdvertisingDate
        {
            get
            {
                return this._UserLastAdvertisingDate;
            }

            set
            {
                this._UserLastAdvertisingDate = value;
                // The date is stored on the acting user's object, next to the user's enable flag.
                ObjectProperty prop = ObjectPropertyBuilder.Create(this._UserLastAdvertisingDate, Attributes.LastMessageDisplayed.Tag);
                this._Session.ObjectDataManager.SetProperties(this._Session.AccessControlManager.RoleManager.ActAsUserOID, new[] { prop });
            }
        }

        /// <summary>
        /// This initializer runs before the constructor body, which then overwrites it with the
        /// loaded value.
        /// </summary>
        private bool _GlobalAdvertisingEnabled = true;

        public bool GlobalAdvertisingEnabled
        {
            get
            {
                return this._GlobalAdvertisingEnabled;
            }

            set
            {
                this._GlobalAdvertisingEnabled = value;
                // Uses the same EnableAdvertisingMessages tag as the user setting but writes to
                // the global settings object. The target object is the only thing that separates
                // the two switches.
                ObjectProperty prop = ObjectPropertyBuilder.Create(this._GlobalAdvertisingEnabled, Attributes.EnableAdvertisingMessages.Tag);
                this._Session.ObjectDataManager.SetProperties(GlobalSettings.ObjectID, new[] { prop });
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Starts from defaults and keeps each default whenever the store returns null or a slot
        /// carrying another tag. The defaults are no commercial license, advertising enabled for
        /// both the user and the server, a last message one year before today's date, and the
        /// first-start flag unset.
        /// </summary>
        private void _LoadAdvertisingSettings(
            ISession session, 
            out bool isCommercialLicense, 
            out bool userAdvertEnabled, 
            out DateTime userLastAdvertDate, 
            out bool globalAdvertisingEnabled)
        {
            // дефолтные значения
            isCommercialLicense = false;
            userAdvertEnabled = true;
            userLastAdvertDate = DateTime.Now.Date.AddYears(-1);
            globalAdvertisingEnabled = true;
            IsFirstStartDateChecked = false;
            
            var properties = this._Session.ObjectDataManager.GetProperties(Categories.Objects.CategoriesStorageOID, new[] { _FIRST_START_DATE });

            // A result counts only if its first slot carries the requested tag.
            if (properties != null && properties[0].PropertyTag.IsEquals(_FIRST_START_DATE))
            {
                DateTime firstRunDate = DateTime.FromFileTime(properties[0].Value.GettVal()).ToLocalTime();
                
                // Math.Abs makes the check two-sided. A first start 20 days ago leaves the flag
                // false, while one 45 days ago, or 45 days in the future, sets it.
                if (Math.Abs((DateTime.Now - firstRunDate).TotalDays) >= START_ADVERTISING_INTERVAL)
                {
                    IsFirstStartDateChecked = true;
                }
            }

            // The license value arrives as a string. bool.TryParse accepts only true or false, in
            // any letter case and with surrounding whitespace, so any other text leaves
            // isCommercialLicense false.
            string value = session.LicensingManager.GetLicenseUserValue(LICENSE_COMMERCIAL);

            if (!string.IsNullOrWhiteSpace(value))
            {
                bool result;

                if (bool.TryParse(value, out result))
                {
                    isCommercialLicense = result;
                }
            }

            // Both user values are fetched in one call. Slots 0 and 1 are read in the order the
            // tags were requested, and each slot's tag is checked on its own, so one value can be
            // applied without the other.
            properties = session.ObjectDataManager.GetProperties(
                session.AccessControlManager.RoleManager.ActAsUserOID, 
                new[] { Attributes.EnableAdvertisingMessages.Tag, Attributes.LastMessageDisplayed.Tag });

            if (properties != null)
            {
                if (properties[0].PropertyTag.IsEquals(Attributes.EnableAdvertisingMessages.Tag))
                {
                    userAdvertEnabled = properties[0].Value.GetbVal();
                }

                if (properties[1].PropertyTag.IsEquals(Attributes.LastMessageDisplayed.Tag))
                {
                    // The stored value is read as a Windows file time and turned into a local
                    // DateTime.
                    var data = DateTime.FromFileTime(properties[1].Value.GettVal());
                    userLastAdvertDate = data.ToLocalTime();
                }
            }

            // The global switch is read from the server settings object, not from the acting user.
            var globalSettings = session.ObjectDataManager.GetProperties(GlobalSettings.ObjectID, new[] { Attributes.EnableAdvertisingMessages.Tag });

            if (globalSettings != null && globalSettings[0].PropertyTag.IsEquals(Attributes.EnableAdvertisingMessages.Tag))
            {
                globalAdvertisingEnabled = globalSettings[0].Value.GetbVal();
            }
        }

        #endregion
    }
}
