/*
 * Signs a stored object with the current user's digital signature. It checks the signature license
 * first, then lets a signature manager choose the signature type for the object and sign it,
 * optionally after showing a creation dialog.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data
{
    using System;
    using DS;
    using Dravodor.JalmeZo.DigitalSignature.Sign;
    using Dravodor.JalmeZo.ObjectModel.Data;

    internal class DigitalSignDocument
    {
        private IJalmeZoSession _Session;

        public DigitalSignDocument(IJalmeZoSession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        /// <summary>
        /// Proccess signing document
        /// </summary>
        /// <param name="document">Signing document</param>
        /// <param name="showUI">If true, signing dialog will show</param>
        /// <returns>false if signing was canceled</returns>
        public bool SignDocument(IObjectHolder document, bool showUI)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            new SignatureLicense(this._Session).ValidateLicensedEDSCurrentUser();
            Dravodor.JalmeZo.DigitalSignature.Sign.Manager manager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(this._Session);
            manager.Initialize(document);
            OID signatureType = manager.GetSignatureTypeForObject(document);
            // With showUI the dialog can cancel the whole call, which then returns false before
            // TestSign or Sign runs; without it the object is signed directly and true is
            // returned.
            if (showUI)
            {
                if (!manager.ShowDigitalSignatureCreationForm(document, signatureType))
                {
                    return false;
                }
                manager.TestSign();
            }
            manager.Sign(document, signatureType);
            return true;
        }
    }
}
