/*
 * Stores the source of the user's culture and an optional culture name, and raises Dirty only when
 * a setter receives a different value.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture
{
    [Serializable]
    public class CultureSettings : BaseSettings
    {
        /// <summary>
        /// The defaults go through the setters, so a new instance already reads Dirty, because the
        /// name field starts null and null differs from String.Empty.
        /// </summary>
        public CultureSettings()
        {
            this.CultureSource = CultureSourceType.FromServer;
            this.UserCultureName = String.Empty;
        }

        CultureSourceType _CultureSource;

        public CultureSourceType CultureSource
        {
            get
            {
                return _CultureSource;
            }
            set
            {
                if (_CultureSource != value)
                {
                    this.Dirty = true;
                }
                _CultureSource = value;
            }
        }

        string _UserCultureName;

        public string UserCultureName
        {
            get
            {
                return _UserCultureName;
            }
            set
            {
                if (_UserCultureName != value)
                {
                    this.Dirty = true;
                }
                _UserCultureName = value;
            }
        }
    }
}
