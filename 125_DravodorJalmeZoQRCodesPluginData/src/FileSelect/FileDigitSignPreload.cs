/*
 * Loads the digital signatures of a file. It reads the file's signature children sorted by
 * creation time, fetches their signature bytes and author, and reads the signer certificate
 * details from each signature through the cryptography provider. With IncludeTimeStamp set it also
 * verifies each signature to get its time stamp. The result is an array of DigitSigner in the sort
 * order: either every signature oldest first, or just the newest one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.Cryptography;
using OID = DS.OID;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
    public class FileDigitSignPreload:IFileDigitSignPreload
    {
        /// <summary>
        /// Index 0 is the signature value and index 1 its author; the loop reads them by these
        /// positions.
        /// </summary>
        private static readonly TPropertyTag[] _DIGIT_SIGN_TAGS = 
            new TPropertyTag[]{
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag, 
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag};
        private ISession _Session;

        public FileDigitSignPreload(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");
        }

        /// <summary>
        /// Устанавливает признак необходимости получать штамп времени из ЭЦП.
        /// При этом в случае неуспешного получения методом VerifySignature отдается исключение.
        /// В таком случае оно перехватывается с молчаливым начением штампа времени равным DateTime.MinValue
        /// </summary>
		public bool IncludeTimeStamp { get; set; }

		public DigitSigner[] LoadDigitalSignForFile(OID fileID, bool loadOnlyLastSignature)
        {
            List<DigitSigner> result = new List<DigitSigner>();

            IObjectDataManager d = _Session.ObjectDataManager;
            TPropertyTag signatureTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag;

            DS.SortOrderSet sortOrder = new DS.SortOrderSet();
            sortOrder.SortOrders = new SortOrder[1];
            sortOrder.SortOrders[0].Order = loadOnlyLastSignature ? (short)DS.TABLE_SORT_DESCEND.ConstVal : (short)DS.TABLE_SORT_ASCEND.ConstVal; // последняя подпись, если такое событие. Впрочем, если откуда-то взялись именно две (или больше) подписи от одного и того же пользователя, здесь будет неопределенность
            sortOrder.SortOrders[0].SortProperty.SetPropertyTag(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime); //как бы загрузка последней подписи по дате их добавления


            OID[] digitalSiturareOIDs = d.GetChildren(
						new OID[] { fileID }, //iterate ALL records because of SortOrder
                        new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
                        default(TableRestriction),
                        sortOrder);

			// An empty array is returned, never null, when the file has no signatures.
			if (digitalSiturareOIDs == null || digitalSiturareOIDs.Length == 0)
				return result.ToArray();

            //Выбор последней подписи, если есть такое указание
            if (loadOnlyLastSignature)
                digitalSiturareOIDs = new OID[] { digitalSiturareOIDs[0] };

            // One property array per OID in the same order, so loadedProps[i] belongs to
            // digitalSiturareOIDs[i].
            ObjectProperty[][] loadedProps = d.GetProperties(digitalSiturareOIDs, _DIGIT_SIGN_TAGS);


            // Created once and reused for every signature, both to create verifiers and to verify
            // time stamps.
            DigitalSignatureContext dsfContext = new DigitalSignatureContext(_Session);
            IProviderContext providerContext = dsfContext.Provider.CreateProviderContext();


            for (int i = 0; i < digitalSiturareOIDs.Length; i++)
            {
                ObjectProperty[] propsBundle = loadedProps[i];
                // An entry whose first property is not the signature value yields no signer at
                // all.
                if (propsBundle == null || !propsBundle[0].PropertyTag.IsEquals(signatureTag))
                    continue; //Если это не подпись

                //ID пользователя, подписавшего документ
                OID userID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                // A missing author leaves userID as Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified while the signer is still
                // added.
                if (propsBundle[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag))
                    userID = propsBundle[1].Value.GetoidVal();


                byte[] signature = propsBundle[0].Value.GetbinVal();
                // The verifier is made for this signature's bytes and disposed after the
                // certificate data is read.
                using (IDigitalSignatureVerifierContext dsv = providerContext.CreateDigitalSignatureVerifierContext(signature))
                {
                    ISignerCertificateInfo certInfoSigner = dsv as ISignerCertificateInfo;
                    // If the verifier does not expose certificate info, the signature is left out
                    // of the result.
                    if (certInfoSigner != null)
                    {
                        string signerDisplayName;
                        string signerCertSN;
                        DateTime certValidFrom;
                        DateTime certValidTo;

                        certInfoSigner.GetSignerCertificateInfoFromSignature(
                                        signature,
                                        out signerDisplayName,
                                        out signerCertSN,
                                        out certValidFrom,
																				out certValidTo);

                        DigitSigner digitSigner = new DigitSigner();
                        digitSigner.SignerDisplayName = signerDisplayName;
                        digitSigner.SignerCertificateSerialNumber = signerCertSN;
                        digitSigner.CertificateValidFrom = certValidFrom;
                        digitSigner.CertificateValidTo = certValidTo;
                        digitSigner.UserID = userID;

                        if (IncludeTimeStamp)
                        {
                            try
                            {
                                // Verification is by signature OID, one server call per signature,
                                // made only when time stamps are requested.
                                VerificationInfo verInfo = dsfContext.VerifySignature(digitalSiturareOIDs[i]);
                                if (verInfo != null)
                                    digitSigner.TimeStamp = verInfo.TimeStamp;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        result.Add(digitSigner);
                    }
                }
            }

            // The order follows the sort: oldest first, or the single newest.
            return result.ToArray();
        }
    }
}
