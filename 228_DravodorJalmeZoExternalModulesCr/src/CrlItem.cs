/*
 * Wraps one revocation-list file and checks a certificate against it through the native validation
 * library. The path is fixed at construction, and Data reads the bytes lazily, keeping them until
 * the file's last write time changes. IsRevoked first runs basic validation of the certificate
 * against the supplied root certificate. Only when that passes does it check the list, turning the
 * list result into a yes or no answer.
 */
using System;
using System.IO;



using Dravodor.JalmeZo.ApplicationServer;


namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    /// <summary>
    /// Certificate revocation list Item
    /// </summary>
    public class CrlItem
    {
        private string _FilePath;
        /// <summary>
        /// Last write time of the cached bytes. It starts at DateTime's default value, so the first
        /// Data read never matches the file's real time and always loads the file.
        /// </summary>
        private DateTime _FileDateTime;
        private byte[] _Data = null;

        internal string FilePath { get { return _FilePath; } }
        internal string FileName { get { return Path.GetFileName(_FilePath); } }

        public CrlItem(string filePath)
        {
            _FilePath = filePath;
        }

        public byte[] Data
        {
            get
            {
                // Comparing timestamps lets a list that was replaced on disk be read again without
                // rebuilding this item. The download task, for example, copies new lists over
                // files of the same name.
                DateTime dt = File.GetLastWriteTime(_FilePath);
                if (_FileDateTime == dt)
                {
                    return _Data;
                }
                _Data = File.ReadAllBytes(_FilePath);
                _FileDateTime = dt;
                return _Data;
            }
        }

        internal bool IsRevoked(Sertificate sert, byte[] rootCertData)
        {
            int ocspResponceCode = 0;
            int verifystatuscrlResult = -100;
            string verifystatuscrlResultDescription = string.Empty;
            try
            {
                // The list is read before validation starts. A missing or unreadable list file
                // therefore fails this item with an exception, which is logged and rethrown below.
                // A failed basic validation takes the same path.
                byte[] crlData = this.Data;

                //Validate certificate
                int basicCertverifyResult = SyderioCrtValidationLib.basiccrtverify(sert.SertificateBody, sert.SertificateBody.Length, rootCertData, rootCertData.Length);
                string basicCertverifyResultResult = SyderioErrorMessage.GetMessage(basicCertverifyResult, SyderioFunction.basiccrtverify, sert);
                TraceSources.Main.Instance.TraceInformation("SyderioCrtValidationLib.basiccrtverify cert={0}, return: {1}", sert.Id, basicCertverifyResultResult);
                if (basicCertverifyResult == 0)
                {
                    //Validate certificate revocation list
                    verifystatuscrlResult = SyderioCrtValidationLib.verifystatuscrl(
                        sert.SertificateBody, sert.SertificateBody.Length,
                        crlData, crlData.Length,
                        rootCertData, rootCertData.Length,
                        ref ocspResponceCode);

                    verifystatuscrlResultDescription = SyderioErrorMessage.GetMessage(verifystatuscrlResult, SyderioFunction.verifystatuscrl, sert);
                    TraceSources.Main.Instance.TraceInformation("SyderioCrtValidationLib.verifystatuscrl cert={0}, return: {1}", sert.Id, verifystatuscrlResultDescription);

                    if (verifystatuscrlResult != 0)
                    {
                        TraceSources.Main.Instance.TraceInformation("verifystatuscrl return " + verifystatuscrlResult.ToString() + ". Responce code " + ocspResponceCode.ToString() + ". CrlItem File:" + FileName);
                    }

                }
                else
                    throw new JalmeZoException(basicCertverifyResultResult);
            }
            catch (Exception e)
            {
                TraceSources.Main.Instance.TraceError("Exception while validate " + sert.Id + "! " + e.Message);
                throw;
            }

            // Codes 1 and 2 count as revoked. Zero, the negative list errors and the -100 start
            // value all return false, so an outdated or invalid list does not block a certificate.
            switch (verifystatuscrlResult)
            {
                case 1: return true;
                case 2: return true;
            }

            return false;
        }
    }
}
