/*
 * Builds, once per process and under a lock, the shared list of encryption and signature providers
 * that CryptoProviders hands out. The first read of CryptoProviders calls _Load. _Load checks for
 * a disable marker file next to the application, then adds one provider for each qualifying FPK
 * plug-in library, followed by the S/MIME and PGP EML providers. The list is cached in a static
 * field. A failed load clears it so the next read tries again, while a disabled or empty result
 * stays cached.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.FPK;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Класс, отвечающий за загрузку плагинов, обеспечивающих шифрование и цифровую подпись
    ///  и предоставляющий список загруженных плагинов
    /// </summary>
    class SecurityPlugins
    {
        #region Static members. Plain properties and methods

        /// <summary>
        /// Список плагинов
        /// </summary>
        static List<IEncryptionSignatureCryptoProvider> _CryptoProvidersList;

        /// <summary>
        /// Объект синхронизации загрузки плагинов
        /// </summary>
        static readonly object _LoadLock = new object();

        /// <summary>
        /// получить список загруженных плагинов
        /// </summary>
        public static List<IEncryptionSignatureCryptoProvider> CryptoProviders
        {
            get
            {
                // Every read goes through _Load. After the first successful load it returns at
                // once, and the same list instance is handed to all callers.
                _Load();
                return _CryptoProvidersList;
            }
        }

        /// <summary>
        /// загрузка плагинов FPK
        /// </summary>
        static private void _LoadFPKPlugins()
        {
            // FPK providers are skipped entirely when FPKCrypted reports plug-ins off or no
            // manager wrapper exists. The EML providers are still added afterwards.
            if (!FPKCrypted.IsSecurityPluginsEnabled)
                return;

            if (CryptoPluginsManagerWrapper.Instance == null)
                return;

            // The manager is loaded here only if nothing has loaded it earlier.
            if (!CryptoPluginsManagerWrapper.Instance.Loaded)
                CryptoPluginsManagerWrapper.Instance.Load("Default", 14u);

            var libraries = CryptoPluginsManagerWrapper.Instance.Libraries;

            if (libraries.Count == 0)
                return;

            // Each library yields at most one provider, judged only by its first plug-in. A
            // library with no plug-ins, or whose first plug-in can neither encrypt nor sign, is
            // passed over.
            for (int i = 0; i < libraries.Count; i++)
            {
                var plugins = libraries[i].Plugins;

                if (plugins.Count == 0)
                    continue;

                if (!plugins[0].CanEncrypt && !plugins[0].CanSign)
                    continue;

                // The provider wraps the whole library, while its display name and description are
                // taken from the first plug-in.
                BRADADEX.CryptoProviderBRADADEX provider = new BRADADEX.CryptoProviderBRADADEX(libraries[i]);
                provider.Name = plugins[0].DisplayName;
                provider.Description = plugins[0].CommandName;

                _CryptoProvidersList.Add(provider);
            }
        }
        /// <summary>
        /// загрузка плагинов EML
        /// </summary>
        static private void _LoadEMLPlugins()
        {
            // S/MIME

            CryptoProviderEMLSmime crypt_provider_eml_smime = new CryptoProviderEMLSmime();
            // EML providers are added after all FPK ones, so they always come last in the list.
            crypt_provider_eml_smime.Name = "S/MIME";
            crypt_provider_eml_smime.Description = "S/MIME encryption and signature";

            _CryptoProvidersList.Add(crypt_provider_eml_smime);

            // PGP

            EML.PGP.CryptoProviderEMLPGP crypt_provider_eml_pgp = new EML.PGP.CryptoProviderEMLPGP();
            crypt_provider_eml_pgp.Name = "PGP";
            crypt_provider_eml_pgp.Description = "PGP signature";

            _CryptoProvidersList.Add(crypt_provider_eml_pgp);
        }

        /// <summary>
        /// If a file with this name exists in the application base directory, _Load returns with an
        /// empty provider list.
        /// </summary>
        private const string _EMAIL_ENCRYPTION_PLUGINS_DISABLED_BEACON_FILE_NAME = "email_encryption_plugins_disabled.dat";
        /// <summary>
        /// Cached answer plus a flag saying whether it was computed, so the file check runs at most
        /// once per process.
        /// </summary>
        private static bool __EmailEncryptionPluginsEnabled;
        private static bool __EmailEncryptionPluginsEnableLoaded;

        private static bool _EmailEncryptionPluginsEnabled
        {
            get
            {
                if (!__EmailEncryptionPluginsEnableLoaded)
                {
                    try
                    {
                        // Any exception from the check leaves the enabled flag false, so a failing
                        // check counts the same as the marker file being present.
                        if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, _EMAIL_ENCRYPTION_PLUGINS_DISABLED_BEACON_FILE_NAME)))
                        {
                            __EmailEncryptionPluginsEnabled = true;
                        }
                    }
                    catch (Exception)
                    { }

                    // Set after the try block, so a failed check is cached as well and not
                    // repeated.
                    __EmailEncryptionPluginsEnableLoaded = true;
                }

                return __EmailEncryptionPluginsEnabled;
            }
        }
        /// <summary>
        /// загрузка плагинов, обеспечивающих шифрование и цифровую подпись
        /// </summary>
        static private void _Load()
        {
            // The lock makes concurrent first readers wait, so only one of them builds the list
            // and the others see the finished one.
            lock (_LoadLock)
            {
                // если все плагины уже загружены, выходим из метода
                if (_CryptoProvidersList != null)
                    return;

                // создаем список для хранения загруженных плагинов
                _CryptoProvidersList = new List<IEncryptionSignatureCryptoProvider>();

                // The list is assigned before loading. When plug-ins are disabled it stays empty
                // but non-null, so later reads do not retry.
                try
                {
                    // проверяем возможность загрузки плагинов
                    if (!_EmailEncryptionPluginsEnabled)
                        return;

                    // загрузка плагинов FPK
                    _LoadFPKPlugins();

                    // загрузка плагинов EML
                    _LoadEMLPlugins();
                }
                catch
                {
                    // On any failure the partly filled list is dropped and the exception rethrown,
                    // so the next read of CryptoProviders starts a full reload.
                    _CryptoProvidersList = null;
                    throw;
                }
            }
        }

        #endregion
    }
}
