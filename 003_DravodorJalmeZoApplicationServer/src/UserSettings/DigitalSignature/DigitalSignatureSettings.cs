/*
 * Stores a user's digital-signature preferences: whether MobileID is used, a phone number, an
 * operator code, a packaging checkbox state and the last export folder. Each setter compares the
 * new value with the old one and raises the inherited Dirty flag only on a change.
 * UserSettingsData holds this group, but its Dirty and ResetDirty do not check it, so changes made
 * here are visible only through this object's own Dirty.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.DigitalSignature
{
    [Serializable]
    public class DigitalSignatureSettings : BaseSettings
    {
        private bool _UseMobileID;
        private string _PhoneNumber;
        /// <summary>
        /// A plain integer code; its meaning is not defined in this class.
        /// </summary>
        private int _MobileOperator;
        private bool _CheckBoxSinglePackage;
        private string _LastExportFolderPath;

        /// <summary>
        /// No defaults are assigned, so the fields keep false, null and 0 and a new instance is not
        /// Dirty.
        /// </summary>
        public DigitalSignatureSettings()
        {
        }

        /// <summary>
        /// Подписывать с MobileID
        /// </summary>
        public bool UseMobileID
        {
            get
            {
                return _UseMobileID;
            }
            set
            {
                if (_UseMobileID != value)
                {
                    this.Dirty = true;
                }
                _UseMobileID = value;
            }
        }

        /// <summary>
        /// Номер телефона
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                // String inequality compares content, so null and an empty string count as
                // different and raise Dirty.
                if (_PhoneNumber != value)
                {
                    this.Dirty = true;
                }
                _PhoneNumber = value;
            }
        }

        /// <summary>
        /// Оператор мобильной связи
        /// </summary>
        public int MobileOperator
        {
            get
            {
                return _MobileOperator;
            }
            set
            {
                if (_MobileOperator != value)
                {
                    this.Dirty = true;
                }
                _MobileOperator = value;
            }
        }

        /// <summary>
        /// This property has no enum or range checking; any bool change raises Dirty like the other
        /// setters.
        /// </summary>
        public bool CheckBoxSinglePackage
        {
            get
            {
                return _CheckBoxSinglePackage;
            }
            set
            {
                if (_CheckBoxSinglePackage != value)
                {
                    this.Dirty = true;
                }
                _CheckBoxSinglePackage = value;
            }
        }

        /// <summary>
        /// Путь к последней папке выбранной в окне "Экспорт подписей"
        /// </summary>
        public string LastExportFolderPath
        {
            get
            {
                return _LastExportFolderPath;
            }
            set
            {
                // Paths are compared exactly as strings, so a change only in letter case or a
                // trailing separator still raises Dirty.
                if (_LastExportFolderPath != value)
                {
                    this.Dirty = true;
                }
                _LastExportFolderPath = value;
            }
        }
    }
}
