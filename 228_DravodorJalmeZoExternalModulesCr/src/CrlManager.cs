/*
 * Keeps the set of revocation-list files in one folder and answers whether any of them revokes a
 * certificate. The constructor scans the folder by file mask and loads the root certificate.
 * CheckNewSrls later brings the set back in line with the folder. IsRevoked asks each list in
 * turn, passing it the shared root certificate bytes. If the root certificate cannot be read,
 * validation is off for the life of the object and every certificate is reported as not revoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;



using Dravodor.JalmeZo.ApplicationServer;



namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    public class CrlManager
    {
        private List<CrlItem> _CrlItems = new List<CrlItem>();
        private byte[] _RootCertData;
        private string _CrlDir;
        private bool _SkipCrtValidation;

        private const string _CrlFileMask = "*.crl";

        public CrlManager(string crlDir, string rootCertPath)
        {
            _CrlDir = crlDir;
            // The folder must exist, because Directory.GetFiles throws otherwise; the caller
            // creates it beforehand. Creating an item only stores the path, so no file contents
            // are read here.
            string[] files = Directory.GetFiles(_CrlDir, _CrlFileMask);
            TraceSources.Main.Instance.TraceInformation("CrlManager ctor: loading certificates by mask ({0}) from folder: {1}", _CrlFileMask, _CrlDir);
            foreach (var file in files)
            {
                try
                {
                    CrlItem c = new CrlItem(file);

                    _CrlItems.Add(c);
                    TraceSources.Main.Instance.TraceInformation("Added crl " + c.FileName);
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("Error loading crl file " + file + "! " + ex.Message);
                }
            }
            if (_CrlItems.Count == 0)
            {
                TraceSources.Main.Instance.TraceInformation("NO suitable files found ({0}) in folder: {1}", _CrlFileMask, _CrlDir);
            }

            try
            {
                _RootCertData = File.ReadAllBytes(rootCertPath);
                TraceSources.Main.Instance.TraceInformation("Root certificate file " + rootCertPath + " loaded ");
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError("Root certificate file " + rootCertPath + " loading fault! Crt validation DISABLED. " + ex.Message);
                // Nothing clears this flag later. A root certificate added after startup takes
                // effect only when a new manager is built.
                _SkipCrtValidation = true;
            }


        }

        public void CheckNewSrls()
        {
            string[] files = Directory.GetFiles(_CrlDir, _CrlFileMask);

            List<CrlItem> removed = new List<CrlItem>();

            // First pass: each item whose path is no longer among the folder's files is collected,
            // then dropped. The removal runs in a separate loop because a List cannot be changed
            // while it is being enumerated.
            foreach (var crl in _CrlItems)
            {
                bool keep = true;
                foreach (var file in files)
                {
                    if (crl.FilePath == file)
                    {
                        keep = false;
                        break;
                    }

                }
                if (keep) removed.Add(crl);
            }

            foreach (var crl in removed)
            {
                _CrlItems.Remove(crl);
                TraceSources.Main.Instance.TraceInformation("Removed crl " + crl.FileName);
            }

            // Second pass: each folder file with no matching item is added. Existing items stay,
            // so their cached bytes are kept and are refreshed only by the timestamp check in
            // CrlItem.Data. Paths match by plain string equality, since every path comes from
            // Directory.GetFiles on the same folder.
            foreach (var file in files)
            {
                bool found = false;
                foreach (var crl in _CrlItems)
                {
                    if (crl.FilePath == file)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    CrlItem c = new CrlItem(file);

                    _CrlItems.Add(c);
                    TraceSources.Main.Instance.TraceInformation("Added crl " + c.FileName);
                }
            }
        }

        internal bool IsRevoked(Sertificate sert)
        {

            if (_SkipCrtValidation)
            {
                TraceSources.Main.Instance.TraceInformation("IsRevoked called but validation is DISABLED");
                return false;
            }

            TraceSources.Main.Instance.TraceInformation("IsRevoked called _CrlItems.Count={0}", _CrlItems.Count);

            // The first list that reports revocation ends the search, and an empty set gives
            // false. An exception from any item, such as a failed basic validation, goes on to the
            // caller.
            foreach (var crl in _CrlItems)
            {
                if (crl.IsRevoked(sert, _RootCertData))
                {
                    TraceSources.Main.Instance.TraceInformation("Certificate " + sert.Id + " is revoked by " + crl.FileName + "!");
                    return true;
                }
            }
            TraceSources.Main.Instance.TraceInformation("Certificate " + sert.Id + " is not revoked.");
            return false;
        }
    }
}
