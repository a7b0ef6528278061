/*
 * Loads signature records by ID with a single batched property request and turns each one into a
 * DigitalSignInfo, in the same order as the input IDs. The author name is the display name of the
 * SignatureAuthor object, unless a ThirdPartySigner name is present. The separate signature file
 * name is required, and the binary signature is fetched and required only when the caller asks for
 * it. Property values are read by position, so the indexes used in Load must match the order of
 * the tag arrays.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using System;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SignsLoader {
    using DigitalSignature = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature;

    /// <summary>
    /// Класс загружает записи о подписях, с которыми связана указанная запись о файле
    /// </summary>
    internal class DigitalSignLoader : IDigitalSignLoader {

        private IObjectDataManager _Obj;

        /// <summary>
        /// The first three tags appear in the same order in both arrays, so indexes 0 to 2 mean the
        /// same thing whichever array is used.
        /// </summary>
        private static readonly DS.TPropertyTag[] _TagsNoSignBody = new[]{
            DigitalSignature.Attributes.SignatureAuthor.Tag,        // Подписант ИД
            DigitalSignature.Attributes.ThirdPartySigner.Tag,       // Имя внешнего пользователя
            DigitalSignature.Attributes.SeparateSignatureFile.Tag   // Файл подписи
        };
        /// <summary>
        /// Adds Signature as index 3; only this array makes curSignPack[3] valid.
        /// </summary>
        private static readonly DS.TPropertyTag[] _TagsWithBody = new[]{
            DigitalSignature.Attributes.SignatureAuthor.Tag,        // Подписант ИД
            DigitalSignature.Attributes.ThirdPartySigner.Tag,       // Имя внешнего пользователя
            DigitalSignature.Attributes.SeparateSignatureFile.Tag,  // Файл подписи
            DigitalSignature.Attributes.Signature.Tag,              // БЭП
        };


        public DigitalSignLoader(IObjectDataManager obj) {
            if (obj is null) throw new ArgumentNullException(nameof(obj));
            _Obj = obj;
        }

        public DigitalSignInfo[] Load(DS.OID[] signatureIDs, bool loadSignatureBody) {
            // An empty array is rejected the same way as null.
            if (signatureIDs == null || signatureIDs.Length == 0) throw new ArgumentNullException(nameof(signatureIDs));

            var result = new DigitalSignInfo[signatureIDs.Length];

            var tags = loadSignatureBody ? _TagsWithBody : _TagsNoSignBody;

            // The returned packs are read by the same index as signatureIDs, one pack per
            // requested record.
            var signProps = _Obj.GetProperties(signatureIDs, tags);
            for (int j = 0; j < signatureIDs.Length; j++) {
                var curSignRecID = signatureIDs[j];
                var curSignPack = signProps[j];

                // A null pack means the record could not be found; this aborts the whole load
                // rather than skipping the record.
                if (curSignPack == null) throw new ObjectNotExists(string.Format(Resource.SignatureNotExists, curSignRecID.ToStringRepresentation()));

                // These defaults remain when the record has neither an author nor a third-party
                // signer.
                var signAuthor = Converters.OID.Unspecified;
                var signAuthorDisplayName = string.Empty;

                // SignatureAuthor
                if (curSignPack[0].PropertyTag.IsEquals(DigitalSignature.Attributes.SignatureAuthor.Tag)) {
                    signAuthor = curSignPack[0].Value.GetoidVal();
                    // Each signature with an author costs a separate display-name lookup.
                    signAuthorDisplayName = _Obj.GetObjectDisplayName(signAuthor);
                }
                // ThirdPartySigner
                if (curSignPack[1].PropertyTag.IsEquals(DigitalSignature.Attributes.ThirdPartySigner.Tag)) {
                    // When both properties are present, the third-party name replaces the author's
                    // display name, while SignatureAuthorID keeps the author's ID.
                    signAuthorDisplayName = curSignPack[1].Value.GetstrVal();
                }


                // SeparateSignatureFile
                // Только при загрузке самого файла это заполняется
                if (!curSignPack[2].PropertyTag.IsEquals(DigitalSignature.Attributes.SeparateSignatureFile.Tag)) {
                    // A slot whose tag differs from the requested one is treated as absent; a
                    // record without a separate signature file name fails the whole call.
                    throw new System.ApplicationException(string.Format(Resource.SignRecordNoSeparateFileProp, curSignRecID.ToStringRepresentation()));
                }
                string ExternalSignFileName = curSignPack[2].Value.GetstrVal();

                // Signature
                byte[] SignatureBinaryValue = null;
                // Index 3 is read only here, because the no-body tag array has only three entries.
                if (loadSignatureBody) {                                        
                    if (!curSignPack[3].PropertyTag.IsEquals(DigitalSignature.Attributes.Signature.Tag)) {
                        throw new System.ApplicationException(string.Format(Resource.SignRecordNoSignatureProp, curSignRecID.ToStringRepresentation()));
                    }
                    SignatureBinaryValue = curSignPack[3].Value.GetbinVal();
                }

                var ithInfo = new DigitalSignInfo() {
                    ID = curSignRecID,
                    SignatureAuthor = signAuthorDisplayName,
                    SignatureAuthorID = signAuthor,
                    SeparateSignatureFileName = ExternalSignFileName,
                    Signature = SignatureBinaryValue
                };

                // The result keeps the input order, so result[j] describes signatureIDs[j].
                result[j] = ithInfo;
            }

            return result;
        }
    }
}
