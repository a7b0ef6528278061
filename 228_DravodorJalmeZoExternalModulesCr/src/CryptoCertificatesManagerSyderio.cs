/*
 * Holds the module's certificate store: an in-memory cache of parsed certificates grouped by
 * address, backed by a certificates folder, plus a revocation-list manager over a sibling folder.
 * The constructor creates both folders under the server instance folder. FindCertificates fills
 * the cache lazily from disk and leaves out revoked entries. RegisterCertificate adds to the cache
 * and writes the file. Each certificate's FilePath links the cache to the files, and the rescan
 * uses it to skip files already loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    class CryptoCertificatesManagerSyderio : Dravodor.TemplateLibrary.Disposable
    {
        ISession _Session;

        public string CertificatesDirectory { get; private set; }
        public string CertificatesRevokedDirectory { get; private set; }
        Object _LockRoot = new Object();
        /// <summary>
        /// Maps an address to the certificates that carry it. Lists are created on first use and
        /// only grow, except when an overwrite replaces an entry that has the same Id.
        /// </summary>
        Dictionary<string, List<Sertificate>> _Sertificates = new Dictionary<string, List<Sertificate>>();
        CrlManager _CrlManager;

        public CryptoCertificatesManagerSyderio(ISession adminSession)
        {
            _Session = adminSession;

            string moduleFolder = Path.Combine(_Session.ServerSettings.InstanceFolderPath, "CryptoCertificatesCenter");
            if (!Directory.Exists(moduleFolder)) Directory.CreateDirectory(moduleFolder);

            CertificatesDirectory = Path.Combine(moduleFolder, "Crypto.Certificates");
            if (!Directory.Exists(CertificatesDirectory)) Directory.CreateDirectory(CertificatesDirectory);

            CertificatesRevokedDirectory = Path.Combine(moduleFolder, "Crypto.Certificates.Revoked");
            if (!Directory.Exists(CertificatesRevokedDirectory)) Directory.CreateDirectory(CertificatesRevokedDirectory);

            string rootCertFullPath = Path.Combine(moduleFolder, "root.cer");

            _CrlManager = new CrlManager(CertificatesRevokedDirectory, rootCertFullPath);
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void FindCertificates(string[] addresses, out byte[][][] sertificates)
        {
            bool firstAddrSearch = true;
            // The result has one slot per requested address, in request order. An address with no
            // matches, or whose matches are all revoked, gets an empty array rather than null.
            sertificates = new byte[addresses.Length][][];
            int addrIndex = 0;
            foreach (string addr in addresses)
            {
                TraceSources.Main.Instance.TraceInformation("FindCertificates for address:{0}", addr);

                List<Sertificate> matchedSertificates;
                List<byte[]> resultForCurrentAddress = new List<byte[]>();

                bool loaded = false;
                bool res = _Sertificates.TryGetValue(addr, out matchedSertificates);

                // The folder is rescanned at most once per call, at the first address missing from
                // the cache. For addresses A, B and C where only A is cached, B triggers the
                // rescan and C is looked up without another one.
                if (!res && firstAddrSearch)
                {
                    //РУЧНАЯ ПРОВЕРКА ДОБАВЛЕНИЯ НОВЫХ СЕРТИФИКАТОВ 
                    _LoadNewSertificates();
                    loaded = true;
                    firstAddrSearch = false;
                }

                if (loaded) res = _Sertificates.TryGetValue(addr, out matchedSertificates);

                if (res)
                {
                    TraceSources.Main.Instance.TraceInformation("FindCertificates for address:{0} - found, check for revoked...", addr);
                    //checking for revoked crl
                    _CrlManager.CheckNewSrls();

                    foreach (Sertificate sert in matchedSertificates)
                    {
                        if (_IsRevoked(sert))
                        {
                            TraceSources.Main.Instance.TraceInformation("Certificate:{0} revoked", sert.Id);
                            continue;
                        }
                        else TraceSources.Main.Instance.TraceInformation("Certificate:{0} operational (normal)", sert.Id);

                        resultForCurrentAddress.Add(sert.SertificateBody);

                    }
                }
                sertificates[addrIndex++] = resultForCurrentAddress.ToArray();
            }
        }
        bool _IsRevoked(Sertificate sert)
        {
            return _CrlManager.IsRevoked(sert);
        }

        public bool RegisterCertificate(byte[] sertificate, bool overwriteExisting)
        {
            //сразу проверяем сертификат на валидность
            Sertificate newSert = new Sertificate(sertificate);

            if (string.IsNullOrEmpty(newSert.Address)) return false;

            List<Sertificate> matchedSertificates;
            if (!_Sertificates.TryGetValue(newSert.Address, out matchedSertificates))
            {
                matchedSertificates = new List<Sertificate>();
                _Sertificates.Add(newSert.Address, matchedSertificates);
            }

            // When the Id already exists and overwrite is off, the method returns true and changes
            // nothing. With overwrite on, the old entry is removed and the loop is left at once,
            // because enumerating a changed List would throw. The new file then reuses the same
            // name.
            foreach (var cert in matchedSertificates)
            {
                //если у нас такой же серийник, то сохранять не стоит
                if (string.Compare(cert.Id, newSert.Id) == 0)
                {
                    if (overwriteExisting)
                    {
                        matchedSertificates.Remove(cert);
                        break;
                    }
                    else return true;
                }
            }

            matchedSertificates.Add(newSert);

            string filePath = Path.Combine(CertificatesDirectory, "cert_" + newSert.Id + ".crt");

            File.WriteAllBytes(filePath, sertificate);
            // Recording the path makes a later folder rescan treat this file as already loaded, so
            // it is not parsed a second time.
            newSert.FilePath = filePath;

            return true;
        }

        void _LoadSertificate(string cF)
        {
            Sertificate newSert = new Sertificate(cF);

            if (string.IsNullOrEmpty(newSert.Address))
            {
                // Unlike registration, a file loaded from disk with an empty address is kept under
                // this placeholder key instead of being skipped.
                newSert.Address = "PN:EMPTY";
            }

            List<Sertificate> matchingSertificates;
            if (!_Sertificates.TryGetValue(newSert.Address, out matchingSertificates))
            {
                matchingSertificates = new List<Sertificate>();
                _Sertificates.Add(newSert.Address, matchingSertificates);
            }

            matchingSertificates.Add(newSert);
        }

        void _LoadNewSertificates()
        {
            // Every file in the folder is considered, with no extension filter. A file that fails
            // to parse throws and stops the rescan.
            foreach (string f in Directory.GetFiles(CertificatesDirectory))
            {
                bool alreadyLoaded = false;
                foreach (var j in _Sertificates)
                    foreach (var v in j.Value)
                    {
                        if (v.FilePath == f)
                        {
                            alreadyLoaded = true;
                            break;
                        }
                    }

                if (!alreadyLoaded) _LoadSertificate(f);
            }
        }
    }
}
