/*
 * Loads and saves the session user's culture settings and stamps them with an MD5 fingerprint.
 * SettingsManager reads the stored settings from the session's user settings stream, falling back
 * to freshly initialized data when reading fails, and writes them back by overwriting and
 * truncating that stream. SettingsHelper maps between the stored settings and the web API settings
 * object, converting the culture source enum by member name. It calls SettingsHash.SetHash so each
 * object it returns or saves carries a Hash computed from its culture source name and culture
 * name.
 */
#pragma warning disable 1591

namespace JalmeZo {
    namespace WebApi {
        namespace Data {
            namespace Settings {
                using System.Security.Cryptography;
                using ApplicationServer = Dravodor.JalmeZo.ApplicationServer;
                
                
                /// <summary>
                ///    Class for counting hash
                /// </summary>
                public static class SettingsHash {
                    
                    /// <summary>
                    /// Writes the UTF-8 bytes of the culture source's enum name and then of
                    /// UserCultureName into one buffer with no separator. It hashes the buffer with
                    /// MD5 and renders the hash as 32 uppercase hex digits, dropping the dashes
                    /// BitConverter puts between bytes. The result is stored in settings.Hash as
                    /// well as returned, and settings.Culture must not be null.
                    /// </summary>
                    public static string SetHash(WebApi.Interfaces.Settings.UserSettings settings) {
                        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                            if (!string.IsNullOrEmpty(settings.Culture.CultureSource.ToString())) {
                                byte[] hasCultureSource = System.Text.Encoding.UTF8.GetBytes(settings.Culture.CultureSource.ToString());
                                memoryStream.Write(hasCultureSource, 0, hasCultureSource.Length);
                            }
                            if (!string.IsNullOrEmpty(settings.Culture.UserCultureName)) {
                                byte[] hasUserCultureName = System.Text.Encoding.UTF8.GetBytes(settings.Culture.UserCultureName);
                                memoryStream.Write(hasUserCultureName, 0, hasUserCultureName.Length);
                            }
                            // ComputeHash reads from the current position, which is the end after
                            // the writes; without rewinding, the hash would be that of empty
                            // input.
                            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                            using (MD5 md5 = MD5.Create()) {
                                byte[] hash = md5.ComputeHash(memoryStream);
                                settings.Hash = System.BitConverter.ToString(hash).Replace("-", "");
                                return settings.Hash;
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Wraps one session; unlike TasksLoader, a null session raises
                /// ApplicationException with the SessionIsNull text rather than
                /// ArgumentNullException.
                /// </summary>
                public class SettingsHelper {
                    
                    private ApplicationServer.ISession _Session;
                    
                    public SettingsHelper(ApplicationServer.ISession session) {
                        if ((session == null)) {
                            throw new System.ApplicationException(Resourses.Resource.SessionIsNull);
                        }
                        this._Session = session;
                    }
                    
                    public JalmeZo.WebApi.Interfaces.Settings.UserSettings GetSettings() {
                        JalmeZo.WebApi.Interfaces.Settings.UserSettings settings = new WebApi.Interfaces.Settings.UserSettings();
                        settings.Culture = new WebApi.Interfaces.Settings.CultureSettings();
                        ApplicationServer.UserSettings.UserSettingsData userSettingsData = SettingsManager.GetUserSettingsData(this._Session);
                        settings.Culture.UserCultureName = userSettingsData.Culture.UserCultureName;
                        // The stored enum is converted by its member name, so both culture source
                        // enums must share member names; a name missing on this side makes
                        // Enum.Parse throw ArgumentException.
                        settings.Culture.CultureSource = ((WebApi.Interfaces.Settings.CultureSourceType)(System.Enum.Parse(typeof(WebApi.Interfaces.Settings.CultureSourceType), userSettingsData.Culture.CultureSource.ToString())));
                        SettingsHash.SetHash(settings);
                        return settings;
                    }
                    
                    /// <summary>
                    /// The stored settings are loaded and only the two culture fields are replaced,
                    /// so any other stored data is written back unchanged. The returned hash is
                    /// computed from the incoming object after saving.
                    /// </summary>
                    public string SaveSettings(JalmeZo.WebApi.Interfaces.Settings.UserSettings userSettings) {
                        ApplicationServer.UserSettings.UserSettingsData userSettingsData = SettingsManager.GetUserSettingsData(this._Session);
                        userSettingsData.Culture.UserCultureName = userSettings.Culture.UserCultureName;
                        userSettingsData.Culture.CultureSource = ((ApplicationServer.UserSettings.Culture.CultureSourceType)(System.Enum.Parse(typeof(ApplicationServer.UserSettings.Culture.CultureSourceType), userSettings.Culture.CultureSource.ToString())));
                        SettingsManager.SaveUserSettingsData(this._Session, userSettingsData);
                        SettingsHash.SetHash(userSettings);
                        return userSettings.Hash;
                    }
                    
                    public string GetServerLocalization() {
                        return this._Session.LocalizationManager.SolutionCultureInfo.TwoLetterISOLanguageName;
                    }
                }
                
                /// <summary>
                ///    Class for loading and saving user settings data
                /// </summary>
                public static class SettingsManager {
                    
                    public static Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData GetUserSettingsData(ApplicationServer.ISession session) {
                        Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData dataProfile;
                        try {
                            // Any exception while opening or parsing the stream is caught below,
                            // so a missing or unreadable profile yields a new instance instead of
                            // an error.
                            using (System.IO.Stream stream = ApplicationServer.IO.StreamAccessOptimizer.WrapStream(session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read))) {
                                dataProfile = Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.LoadFromStream(stream);
                            }
                        }
                        catch (System.Exception) {
                            // The new instance is initialized before it is returned; a later
                            // SaveSettings writes this fallback data, with the new culture values,
                            // back over the stream.
                            dataProfile = new Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData();
                            dataProfile.Initialize();
                        }
                        return dataProfile;
                    }
                    
                    public static void SaveUserSettingsData(ApplicationServer.ISession session, Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData userSettingsData) {
                        using (System.IO.Stream stream = ApplicationServer.IO.StreamAccessOptimizer.WrapStream(session.UserSettings.UpdateUserSettings(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite))) {
                            Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.SaveToStream(userSettingsData, stream);
                            // Truncates the stream at the end of the new data. Example: if the
                            // stored profile was 500 bytes and the new one is 300, the trailing
                            // 200 old bytes would otherwise remain after it.
                            stream.SetLength(stream.Position);
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
