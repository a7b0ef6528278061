/*
 * Reports whether license options are on for the session: Resolutions asks the session for the
 * value stored under one fixed key, and it is true only when that text parses as a boolean true.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.License
{
    class Licensing
    {
        #region Чтениe себя

        private const string _RESOLUTIONS_LICENSE = "EDMS_Resolutions";

        IJalmeZoSession _Session;

        #endregion

        #region Инициализация себя

        public Licensing(IJalmeZoSession session)
        {
            _Session = session;
        }

        #endregion

        #region Чтениe свойств себя

        private bool _GetBool(string key)
        {
            string value = _Session.GetLicenseValue(key);
            bool result;

            // A missing or empty value, or one that does not parse as a boolean such as "yes",
            // falls through to false.
            if (!string.IsNullOrEmpty(value))
                if (bool.TryParse(value, out result))
                    return result;

            // не нашли значения по умолчанию для оставшихся лицензий
            return false;
        }

        public bool Resolutions
        {
            // Nothing is cached here, so each read makes a fresh session lookup.
            get { return _GetBool(_RESOLUTIONS_LICENSE); }
        }
        
        #endregion
    }
}
