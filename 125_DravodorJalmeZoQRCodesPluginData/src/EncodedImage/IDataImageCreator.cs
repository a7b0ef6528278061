/*
 * Contract for building a code image from either document registration data or signer certificate
 * data. Each call returns a DataImage with its size and image bytes, and the page width and height
 * are passed along for implementations that use them.
 */
using System;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage
{
    public interface IDataImageCreator
    {
        DataImage CreateImageWithRegistrationInformation(
            DataImageSize imageSize, 
            double pageWidth, 
            double pageHeight, 
            OID documentID, 
            string regNumber, 
            DateTime regDate);

        DataImage CreateImageWithDigitalSignatureInformation(
            DataImageSize imageSize, 
            double pageWidth, 
            double pageHeight, 
            string signerDisplayName, 
            string signerCertificateSerialNumber, 
            DateTime signerCertificateValidFrom, 
            DateTime signerCertificateValidTo);
    }
}
