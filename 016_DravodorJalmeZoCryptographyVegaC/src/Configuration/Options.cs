/*
 * Options keeps the chosen VegaCom signing certificate as a serial number in the per-user stored
 * settings and turns it into a certificate object only when it is read. Creating an Options loads
 * the stored settings. IsConfigured checks for a non-empty serial number. The Certificate getter
 * searches the current user's "MY" store for that serial number and caches the match, while the
 * setter and Reset write the serial number and save it.
 */
using Dravodor.JalmeZo.Cryptography.Storage;

namespace Dravodor.JalmeZo.Cryptography.VegaCom.Configuration
{
    /// <summary>
    /// Represents VegaCom plug-in options.
    /// </summary>
    internal class Options
    {
        #region Constants

        /// <summary>
        /// Represents name of certificate property within Managed Data Storage as key.
        /// </summary>
        public static readonly string CertSerialNumber = "CertSerialNumber";

        #endregion


        #region Properties

        /// <summary>
        /// Represents signature certificate.
        /// </summary>
        public VegaCOM.ICertificate Certificate
        {
            get
            {
                // With no stored serial number the getter returns null without opening the store.
                if (!IsConfigured)
                    return null;

                // A cached certificate is reused, but a search that finds nothing leaves the field
                // null, so the next read searches again.
                if (_Certificate == null)
                {
                    VegaCOM.IStore store = new VegaCOM.Store();
                    store.Open(VegaCOM.VEGACOM_STORE_LOCATION.VEGACOM_STORE_CURRENT_USER, "MY", VegaCOM.VEGACOM_STORE_OPEN_MODE.VEGACOM_STORE_OPEN_READ_ONLY);
                    try
                    {
                        foreach (VegaCOM.ICertificate cer in store.Certificates)
                        {
                            if (cer == null) continue;                           
                            // This is exact string equality, and the first matching certificate
                            // wins.
                            if (cer.SerialNumber == StorableSettings.Instance.Value.CertSerialNumber)
                            {
                                _Certificate = cer;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // Closing in finally releases the store even if enumeration throws.
                        store.Close();
                    }
                }

                return _Certificate;
            }

            set
            {
                if (value == null) 
                    throw new System.ArgumentNullException("value");
               
                _Certificate = value;
                // The cache and the stored serial number change together before saving.
                StorableSettings.Instance.Value.CertSerialNumber = value.SerialNumber;

                StorableSettings.Instance.Save();
            }
        }

        /// <summary>
        /// Value indicating if plug-in is configured.
        /// </summary>
        public bool IsConfigured
        {
            get 
            {
                return !string.IsNullOrEmpty(StorableSettings.Instance.Value.CertSerialNumber); 
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Resets settings.
        /// </summary>
        public void Reset()
        {
            // After this IsConfigured is false, so Certificate returns null.
            StorableSettings.Instance.Value.CertSerialNumber = string.Empty;
            StorableSettings.Instance.Save();
        }


        public Options()
        {
            // This reloads the shared settings instance so that the properties read what is
            // currently persisted.
            StorableSettings.Instance.Load();
        }

        #endregion


        #region Fields

        VegaCOM.ICertificate _Certificate;

        #endregion
    }
}
