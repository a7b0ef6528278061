/*
 * Reads the signer's name from a signature file in one of two ways, chosen per call. One runs the
 * external signature processor on the file's bytes through StarterSignerExtr; the other uses the
 * AuthorNameExtractor component on the file path.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using System;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign
{
    internal class SignatureUserProperties : DisposableMarshalByRefObject, ISignatureUserProperties
    {
        #region data

        private ISession _Session;
        #endregion


        #region constructor

        public SignatureUserProperties(ISession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            _Session = session;

        }

        #endregion //constructor



        #region ISignatureUserProperties Members

        public string GetUserNameFromSignature(string signatureFileName, bool providerExtractionMode)
        {
            // In processor mode the whole file is read into memory and passed on as bytes. A
            // failed run surfaces as ApplicationException carrying the processor's joined error
            // text.
            if (providerExtractionMode)
            {
                //read all bytes
                byte[] signatureBody = File.ReadAllBytes(signatureFileName);

                //extract signer name through the signature processor
                StarterSignerExtr starter = new StarterSignerExtr();

                string errorDescr;
                string signAuthorName;

                bool bOk = starter.Perform(signatureBody, out errorDescr, out signAuthorName);

                if (!bOk)
                    throw new ApplicationException(errorDescr);

                // May be null when the processor succeeded but printed no output.
                return signAuthorName;
            }
            else
            {
                return GetUserNameFromSignature(signatureFileName);
            }


        }

        #endregion

        #region Compatibility with RemoteObject

        /// <summary>
        /// This single-argument overload is the path taken when providerExtractionMode is false,
        /// and it can also be called directly with just a file name.
        /// </summary>
        public string GetUserNameFromSignature(string signatureFileName)
        {
            return Components.AuthorNameExtractor.ExtractAuthorName(signatureFileName);
        }
            
        #endregion




        #region DisposableMarshalByRefObject Members

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }

}
