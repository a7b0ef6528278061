/*
 * Prepares the signing library for a session. It initializes the library when needed, applies the
 * signature format stored on the provider object, fills in library settings that are still unset
 * with defaults, and loads a private key from key media or from a file. SetIITParametersIfNeed
 * reads provider properties through the session and turns UI mode off while it works, restoring it
 * in a finally block. When the file store is unset, it also downloads CA files into a local
 * folder, replacing a stored copy only when its MD5 differs. _SignatureFormatApplied is static, so
 * the format is applied once for all instances in the process rather than once per object.
 */
namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
    using System;
    using System.IO;
    using System.Net;
    using System.Diagnostics;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using String = System.String;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Providers.IIT;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.TemplateLibrary.IO;
    using Dravodor.JalmeZo.ApplicationServer;
    using System.Security.Cryptography;
    using EUSignCP;
    using Dravodor.JalmeZo.Cryptography.Inter;

    public class InitializeEUSignCP
    {
        /// <summary>
        /// OID of the provider object whose properties hold the signature format and the CA
        /// download URLs; parsed once when the type is initialized.
        /// </summary>
        public static readonly DS.OID IIT_PROVIDER_ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DCFE4F97AAC743929A5C2CF9AB11CADD");
        //Формат подписи/данных, в которым будет осуществляться подписание файлов в процессе сеанса работы с IIT
        private static Boolean _SignatureFormatApplied = false;

        /// <summary>
        /// Does nothing once the library reports it is initialized; otherwise UI mode is enabled
        /// both before and after Initialize.
        /// </summary>
        protected void InitializeLibrary()
        {
            if (!IEUSignCP.IsInitialized())
            {
                IEUSignCP.SetUIMode(true);
                IEUSignCP.Initialize();
                IEUSignCP.SetUIMode(true);
            }
        }

        /// <summary>
        /// Exceptions from any step propagate to the caller; only the UI mode restore in finally
        /// always runs.
        /// </summary>
        protected void SetIITParametersIfNeed(ISession session)
        {
            //На любом из этапов подписания, могут накрутиться ошибки. Для исключения необоснованных "багрепортов"
            //будем трактовать все ошибки не зависимо на какой стадии они произошли - как ошибку подписания файла
            try
            {
                // The flag is set only after the format step completes, so if that step throws,
                // the next call retries it.
                if (!_SignatureFormatApplied)
                {
                    const Int32 EU_SIGN_BINARY = 0;
                    const Int32 EU_SIGN_CADES_BES = 16;
                    const Int32 EU_SIGN_CADES_T = 128;

                    //Устанавливаем желаемый формат подписи
                    ObjectProperty[] propertys = session.ObjectDataManager.GetProperties(IIT_PROVIDER_ID, Attributes.DigitalSignaturePackageFormat.Tag);
                    if (propertys == null)
                    {
                        //Наличие провайдера проверяется при входе, иначе бы не смогли получить шаблон атрибута
                        //выше. Поэтому - баг.
                        throw new ObjectNotExists("IIT_PROVIDER_ID: " + IIT_PROVIDER_ID.ToStringRepresentation());
                    }
                    if (propertys[0].PropertyTag.IsEquals(Attributes.DigitalSignaturePackageFormat.Tag))
                    {
                        // Формат личной подписи
                        Int32 format = propertys[0].Value.GetlVal();
                        // BINARY leaves SignType at the library's current value, CADES_BES and
                        // CADES_T are passed through unchanged, and any unlisted stored value such
                        // as 1 falls back to CADES_BES (16).
                        switch (format)
                        {
                            case EU_SIGN_BINARY:
                                break;
                            case EU_SIGN_CADES_BES:
                            case EU_SIGN_CADES_T:
                                IEUSignCP.SetRuntimeParameter("SignType", format);
                                break;
                            default:
                                IEUSignCP.SetRuntimeParameter("SignType", EU_SIGN_CADES_BES);
                                break;
                        }
                    }
                    else
                    {
                        // A property returned under another tag is treated as no stored format and
                        // also falls back to CADES_BES.
                        IEUSignCP.SetRuntimeParameter("SignType", EU_SIGN_CADES_BES);
                    }
                    _SignatureFormatApplied = true;
                }

                //очередной глупый прикол - запрет на работу с UI во всех функциях библиотеки , кроме функций 
                //которые так и называются "ShowXXX"
                IEUSignCP.SetUIMode(false);

                //Считываем текущие настройки, что бы не забить их предопределенными значениями
                const Int32 EU_NOT_SET = 4;

                String path;
                Boolean onlyLocal = false;
                Boolean useFileCache = false;
                Boolean checkCRLs = false;
                Boolean autoRefresh = false;
                Boolean ownCRLsOnly = false;
                Boolean fullAndDeltaCRLSelect = true;
                Int32 crlExpirationTimeOut = 3600;

                // Defaults are written only when the library returns EU_NOT_SET; otherwise the
                // existing store settings are kept and the out values are not used.
                if (IEUSignCP.GetFileStoreSettings(out path, out onlyLocal, out useFileCache, out checkCRLs, out autoRefresh, out ownCRLsOnly, out fullAndDeltaCRLSelect, out crlExpirationTimeOut) == EU_NOT_SET)
                {
                    // The folder sits at the root of the system drive, e.g. "C:\My Certificates
                    // and CRLs 13" when the system folder is C:\Windows\System32.
                    String filestoreFolder = Path.Combine(Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)), "My Certificates and CRLs 13");
                    // The store path is registered before the folder is created, so the setting
                    // stays even if creation or the downloads below fail.
                    IEUSignCP.SetFileStoreSettings(filestoreFolder, false, true, false, false, false, true, 3600);
                    // Every exception in this block is swallowed, so a failed folder creation or
                    // property read leaves the store configured but possibly empty, and the method
                    // continues with the CMP and later settings.
                    try
                    {
                        if (!Directory.Exists(filestoreFolder))
                        {
                            Directory.CreateDirectory(filestoreFolder);
                        }
                        // Both URL tags are requested together; the code expects them back at
                        // indexes 0 and 1 in request order and reads each only when its tag
                        // matches.
                        ObjectProperty[] propertys = session.ObjectDataManager.GetProperties(IIT_PROVIDER_ID, Attributes.URLCACertificates_p7b.Tag, Attributes.URLCAs_json.Tag);
                        if (propertys != null && propertys.Length > 0)
                        {
                            String CACertificatesUrl = String.Empty;
                            String CAUrl = String.Empty;
                            if (propertys[0].PropertyTag.IsEquals(Attributes.URLCACertificates_p7b.Tag))
                            {
                                CACertificatesUrl = propertys[0].Value.GetstrVal();
                            }
                            if (propertys[1].PropertyTag.IsEquals(Attributes.URLCAs_json.Tag))
                            {
                                CAUrl = propertys[1].Value.GetstrVal();
                            }
                            // Downloads are staged in this temporary folder first, and the folder
                            // is removed recursively after both downloads. Because
                            // _DownLoadIITFiles swallows its own errors, the delete is still
                            // reached when a download fails.
                            String filestorePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "IIT_Files");
                            //ДФС - перечень акредитованых(на время) центров сертификации для ЮЛ
                            if (!String.IsNullOrWhiteSpace(CACertificatesUrl))
                            {
                                _DownLoadIITFiles(filestoreFolder, CACertificatesUrl, "CACertificates.p7b", filestorePath);
                            }

                            //ДФС - перечень акредитованых(на время) центров сертификации для ФЛП
                            if (!String.IsNullOrWhiteSpace(CAUrl))
                            {
                                _DownLoadIITFiles(filestoreFolder, CAUrl, "CAs.json", filestorePath);
                            }
                            Directory.Delete(filestorePath, true);
                        }
                    }
                    catch { }
                }

                Boolean useCMP;
                String cmpServer;
                String cmpAddress;
                String cmpPort;

                // CMP, TSP, OCSP, LDAP and proxy settings each follow the same rule: they are
                // written, disabled and with empty strings, only when the library reports them as
                // EU_NOT_SET, so values configured elsewhere are never overwritten.
                if (IEUSignCP.GetCMPSettings(out useCMP, out cmpServer, out cmpAddress, out cmpPort) == EU_NOT_SET)
                {
                    IEUSignCP.SetCMPSettings(false, "", "", "");
                }

                Boolean useTSP;
                String tspAddress;
                String tspPort;

                if (IEUSignCP.GetTSPSettings(out useTSP, out tspAddress, out tspPort) == EU_NOT_SET)
                {
                    IEUSignCP.SetTSPSettings(false, "", "");
                }

                Boolean useOCSP;
                Boolean beforeStore;
                String ocspServer;
                String ocspPort;

                if (IEUSignCP.GetOCSPSettings(out useOCSP, out beforeStore, out ocspServer, out ocspPort) == EU_NOT_SET)
                {
                    IEUSignCP.SetOCSPSettings(false, false, "", "");
                }

                Boolean useLDAP;
                String ldapServer;
                String ldapPort;
                Boolean useAuth;
                String ldapUser;
                String ldapPassword;

                if (IEUSignCP.GetLDAPSettings(out useLDAP, out ldapServer, out ldapPort, out useAuth, out ldapUser, out ldapPassword) == EU_NOT_SET)
                {
                    IEUSignCP.SetLDAPSettings(false, "", "", false, "", "");
                }

                Boolean useProxy;
                Boolean anonymous;
                String proxyAddress = null;
                String proxyPort = null;
                String proxyUser = null;
                String proxyPassword = null;
                Boolean savePassword = false;

                if (IEUSignCP.GetProxySettings(out useProxy, out anonymous, out proxyAddress, out proxyPort, out proxyUser, out proxyPassword, out savePassword) == EU_NOT_SET)
                {
                    IEUSignCP.SetProxySettings(false, false, "", "", "", "", false);
                }
            }
            finally
            {
                // UI mode is turned back on even when an earlier step threw, so later library
                // calls such as ShowSignInfo run with UI allowed.
                IEUSignCP.SetUIMode(true);
            }
        }

        /// <summary>
        /// Skipped entirely when a key is already loaded. Otherwise the key media is queried first,
        /// because ReadPrivateKey needs it; each failing step is traced and thrown with the
        /// PrivateKeyNotFound status.
        /// </summary>
        protected void ReadIndividualKey()
        {
            if (!IEUSignCP.IsPrivateKeyReaded())
            {
                const Int32 EU_ERROR_NONE = 0;
                Int32 err = EU_ERROR_NONE;
                //Читаем носитель в котором установлен частный ключ
                IEUSignCP.EU_KEY_MEDIA keyMedia;
                err = IEUSignCP.GetPrivatekeyMedia(out keyMedia);
                if (err != EU_ERROR_NONE)
                {
                    String errorMessage = String.Format("IEUSignCP.GetPrivatekeyMedia return code {0}", err);
                    Trace.TraceError(errorMessage);
                    throw new CryptographyException(errorMessage) { Status = ExceptionStatus.PrivateKeyNotFound };
                }

                IEUSignCP.EU_CERT_OWNER_INFO privateOwnerInfo;
                //Загружаем в библиотеку частный ключ, который будет использоватся для подписания
                err = IEUSignCP.ReadPrivateKey(keyMedia, out privateOwnerInfo);
                if (err != EU_ERROR_NONE)
                {
                    String errorMessage = String.Format("IEUSignCP.ReadPrivateKey return code {0}", err);
                    Trace.TraceError(errorMessage);
                    throw new CryptographyException(errorMessage) { Status = ExceptionStatus.PrivateKeyNotFound };
                }
            }
        }

        /// <summary>
        /// Unlike ReadIndividualKey, this method does not check for an already loaded key, so it
        /// reads the key on every call. A failure throws with the PrivateKeyNotFound status without
        /// tracing, and the returned owner info is discarded.
        /// </summary>
        protected void ReadPrivateKeyFile(String filePath, String password)
        {
            const Int32 EU_ERROR_NONE = 0;
            Int32 err = EU_ERROR_NONE;
            //Загружаем в библиотеку частный ключ, который будет использоватся для подписания
            IEUSignCP.EU_CERT_OWNER_INFO privateOwnerInfo;
            err = IEUSignCP.ReadPrivateKeyFile(filePath, password, out privateOwnerInfo);
            if(err != EU_ERROR_NONE)
            {
                throw new CryptographyException(String.Format("IEUSignCP.ReadPrivateKeyFile return code {0}", err)) { Status = ExceptionStatus.PrivateKeyNotFound };
            }
        }

        /// <summary>
        /// Downloads into tempPathFiles first, so the stored copy in certPath is written only after
        /// a complete download. Any failure, from the network or the file system, is swallowed and
        /// leaves the stored copy as it was.
        /// </summary>
        private void _DownLoadIITFiles(String certPath, String urlFile, String fileName, String tempPathFiles)
        {
            String fileNameFull = Path.Combine(certPath, fileName);
            try
            {
                //На этом етапе ошибки мы можем унаследовать от других библиотек, что угодно, поэтому и отлавливаем все exception'ы
                //просто продолжаем работу, ибо все работает.
                String filePathToSave = Path.Combine(tempPathFiles, fileName);
                // The WebClient is disposed right after the download.
                Byte[] data;
                using (WebClient client = new WebClient())
                {
                    data = client.DownloadData(urlFile);
                }
                File.WriteAllBytes(filePathToSave, data);
                // A missing stored file is simply copied in; an existing one is overwritten only
                // when the MD5 hashes differ, so an unchanged download leaves it untouched.
                if (!File.Exists(fileNameFull))
                {
                    File.Copy(filePathToSave, fileNameFull);
                }
                else
                {
                    String md5First = _CalculateMD5(fileNameFull);
                    String md5Second = _CalculateMD5(filePathToSave);
                    if (md5First != md5Second)
                    {
                        File.Copy(filePathToSave, fileNameFull, true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Produces the hash as 32 lowercase hex characters without dashes, e.g. "A1-B2-..."
        /// becomes "a1b2..."; the result is only compared for equality.
        /// </summary>
        private String _CalculateMD5(String filename)
        {
            using (MD5 md5Provider = MD5.Create())
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    return BitConverter.ToString(md5Provider.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
                }
            }
        }

        /// <summary>
        /// Passes the signature details straight to the library's own display call, which is meant
        /// to run while UI mode is on.
        /// </summary>
        protected void ShowSignInfo(IEUSignCP.EU_SIGN_INFO signInfo)
        {
            IEUSignCP.ShowSignInfo(signInfo);
        }
    }
}
