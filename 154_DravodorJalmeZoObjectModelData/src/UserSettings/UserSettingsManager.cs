/*
 * Holds one user's settings for a session. They are loaded lazily from the session's user-settings
 * stream and written back only when they have changed. Initialize must be called first, because
 * every other member goes through the stored session. LoadSettings reads once and caches the
 * result; any failure while reading falls back to ResetSettings, which replaces the cache with
 * defaults and removes the stored settings. SaveSettings writes only a cache that has been loaded
 * and marked dirty.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings
{
    public class UserSettingsManager : System.MarshalByRefObject, Dravodor.JalmeZo.ApplicationServer.UserSettings.IUserSettingsManager
    {
        IJalmeZoSession _Session;

        UserSettingsData _UserSettingsData;

        #region IUserSettingsManager Members
        public void Initialize(IJalmeZoSession session)
        {
            _Session = session;
        }

        public void LoadSettings()
        {
            // Cached after the first successful load or reset, so later calls do not read the
            // stream again.
            if (_UserSettingsData != null)
            {
                return;
            }

            try
            {
                using (System.IO.Stream stream = StreamAccessOptimizer.WrapStream(this._Session.Session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.Read)))
                {
                    _UserSettingsData = UserSettingsData.LoadFromStream(stream);
                }
            }
            catch
            {
                // Any exception during the read, including unreadable data, ends in defaults, and
                // the stored settings are deleted rather than kept.
                this.ResetSettings();
            }
        }

        public void SaveSettings()
        {
            if (_UserSettingsData == null)
            {
                return;
            }

            // Nothing is written unless the settings were changed after loading.
            if (!_UserSettingsData.Dirty)
            {
                return;
            }

            using (System.IO.Stream stream = StreamAccessOptimizer.WrapStream(this._Session.Session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.CreateAndReadWrite)))
            {
                UserSettingsData.SaveToStream(_UserSettingsData, stream);
                // Truncates the stream at the end of what was just written, so leftover bytes from
                // a longer earlier save do not remain.
                stream.SetLength(stream.Position);
            }
        }

        /// <summary>
        /// Restore the default values in settings
        /// </summary>
        /// <remarks>
        /// Must not call LoadSettings, because LoadSettings calls it when loading fails.
        /// </remarks>
        public void ResetSettings()
        {
            _UserSettingsData = new UserSettingsData();

            _UserSettingsData.Initialize();

            //Видаляємо налаштування для User-а
            this._Session.Session.UserSettings.Remove();
        }

        public UserSettingsData Settings
        {
            get
            {
                // Reading Settings triggers the lazy load on first access.
                this.LoadSettings();

                return _UserSettingsData;
            }
        }
        #endregion
    }
}
