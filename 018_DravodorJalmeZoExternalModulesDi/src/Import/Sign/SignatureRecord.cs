/*
 * Creates, updates and looks up digital signature records stored under a file attachment.
 * CreateSignatureRecordForUser builds the property list for a new record, optionally with its body
 * and an internal or third-party author. SetSignature later writes the body alone. The two
 * FindSignatureRecordForUser overloads search the attachment's signature children, by internal
 * author ID or by third-party name, and return at most one match.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using BusinessLogicSignatureSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign
{
    /// <summary>Запись в ObjectDigintalSignature согласно схемы документооборота DigitalSignature </summary>
    internal class SignatureRecord : ISignatureRecord
    {
        /// <summary>
        /// Расширение p7s
        /// </summary>
        private const string _P7S_EXT = ".p7s";

        /// <summary>Уникальное имя для свойств подписи</summary>
        private const string _BODY_UNIQ_NAME = "Body";

        /// <summary>Доступ к объектной базе данных</summary>
        private IObjectDataManager _Obj;

        /// <summary>Конструктор</summary>
        /// <param name="obj">Доступ к объектной базе данных</param>
        public SignatureRecord(IObjectDataManager obj)
        {
            // The object data manager is required; every method here reads or writes through it.
            if (obj == null)
                throw new ArgumentNullException("obj");

            this._Obj = obj;
        }

        /// <summary>
        /// Подписать сигнатурную запись ObjectDigintalSignature объектом подписи
        /// </summary>
        /// <param name="signatureRecordID">ID записи в схеме DigitalSignature like ObjectDigintalSignature</param>
        /// <param name="signature">payload подписи</param>
        public void SetSignature(OID signatureRecordID, byte[] signature)
        {
            // An empty or unspecified record ID and a null or empty body are rejected before
            // anything is written.
            if (signatureRecordID.IsEmptyOrUnspecified())
                throw new ArgumentException("signatureRecordID", "signatureRecordID");

            if (signature == null || signature.Length == 0)
                throw new ArgumentException("signature", "signature");

            // Only the Signature property is written, so the record's other properties stay as
            // they were.
            DS.ObjectProperty[] propList = new DS.ObjectProperty[] 
                { 
                    ObjectPropertyBuilder.Create( 
                            signature,  
                            SignatureSchema.DigitalSignature.Attributes.Signature.Tag)
                };

            _Obj.SetProperties(signatureRecordID, propList);
        }

        /// <summary>
        /// Регистрация подписи от имени пользователя
        /// </summary>
        /// <param name="attachID">ID файла</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="userID">ID пользователя</param>
        /// <param name="thirdPartyAuthor">Имя третьей стороны</param>
        /// <param name="signature">Тело подписи или null, для будущих расширений</param>
        /// <returns>ID созданной записи подписи</returns>
        public OID CreateSignatureRecordForUser(OID attachID, string fileName, OID userID, string thirdPartyAuthor, byte[] signature)
        {
            // The properties added before the author block are set on every new record; the body
            // and the two author properties are added only when supplied.
            List<DS.ObjectProperty> propList = new List<DS.ObjectProperty>();

            //insert properties common to all ObjectDigintalSignature records
            propList.Add(ObjectPropertyBuilder.Create(SignatureSchema.DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID));
            // The display name is the plain file name, taken before the extension is appended
            // below.
            propList.Add(ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName));

            // Add name of detached file
            fileName += _P7S_EXT;
            // Example: fileName "contract.docx" gives display name "contract.docx" and separate
            // signature file name "contract.docx.p7s", the form that SignFileNameComposer and the
            // single-record exporter later read back.
            propList.Add(ObjectPropertyBuilder.Create(fileName, SignatureSchema.DigitalSignature.Attributes.SeparateSignatureFile.Tag));


            //create properties that describes signed object
            propList.Add(ObjectPropertyBuilder.Create(attachID, SignatureSchema.DigitalSignature.Attributes.SignedObject.Tag));

            //body may be not passed from code
            if (signature != null && signature.Length > 0)
                propList.Add(ObjectPropertyBuilder.Create(signature, SignatureSchema.DigitalSignature.Attributes.Signature.Tag));

            // The same one-element array, holding the Body name, fills both the signed-attributes
            // list and its display-names list.
            string[] downloadableSignatureAttributes = new string[] { _BODY_UNIQ_NAME };
            propList.Add(ObjectPropertyBuilder.Create(downloadableSignatureAttributes, SignatureSchema.DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            propList.Add(ObjectPropertyBuilder.Create(downloadableSignatureAttributes, SignatureSchema.DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));

            // Every record created here is typed as an attached-file signature.
            DS.OID dsType = BusinessLogicSignatureSchema.DSType.Objects.AttachedFileID;
            propList.Add(ObjectPropertyBuilder.Create(dsType, BusinessLogicSignatureSchema.ObjectDigitalSignature.Attributes.DSType.Tag));

            //insert properties that depend on kind of signature - internal or external
            if (!userID.IsEmptyOrUnspecified())
                propList.Add(ObjectPropertyBuilder.Create(userID, SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag));

            // The author ID and the third-party name are independent: both, one or neither may be
            // stored, and the Find overloads look them up through separate properties.
            if (!String.IsNullOrEmpty(thirdPartyAuthor))
                propList.Add(ObjectPropertyBuilder.Create(thirdPartyAuthor, SignatureSchema.DigitalSignature.Attributes.ThirdPartySigner.Tag));

            // The record is created as a child of the attachment under its DigitalSignatures
            // property, which is where both Find overloads search.
            return _Obj.CreateObject(attachID, SignatureSchema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, propList.ToArray());
        }

        /// <summary>
        /// Искать подпись заданного автора
        /// </summary>
        /// <param name="attachID">ID проверяемого вложения</param>
        /// <param name="userID">ID автора подписи</param>
        public OID FindSignatureRecordForUser(OID attachID, OID userID)
        {
            // Matches children of the attachment's DigitalSignatures property whose
            // SignatureAuthor equals userID.
            PropertyRestrictionHelper nameRestrictionH = new PropertyRestrictionHelper(SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag, userID, DS.relopEQ.ConstVal);
            TableRestrictionHelper tblRestrictionH = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { nameRestrictionH });

            OID[] foundOIDs = _Obj.GetChildren(new OID[] { attachID }, new TPropertyTag[] { SignatureSchema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, tblRestrictionH, true, true);

            // No match returns Unspecified and exactly one returns its ID. Two or more throw, with
            // the message built from the user's and the attachment's display names.
            OID resOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (foundOIDs != null && foundOIDs.Length > 0)
            {
                if (foundOIDs.Length > 1)
                    throw new ApplicationException(String.Format(Resource.FoundMoreThanOneSignRecordForUser, _Obj.GetObjectDisplayName(userID), _Obj.GetObjectDisplayName(attachID)));

                resOID = foundOIDs[0];
            }

            return resOID;
        }

        /// <summary>
        /// Искать подпись заданного автора
        /// </summary>
        /// <param name="attachID">ID проверяемого вложения</param>
        /// <param name="thirdPartyAuthor">Имя третьей стороны, автора подписи</param>
        public OID FindSignatureRecordForUser(OID attachID, string thirdPartyAuthor)
        {
            // A null or empty name is rejected, so this overload cannot find records that have no
            // third-party signer.
            if (String.IsNullOrEmpty(thirdPartyAuthor))
                throw new ArgumentNullException("thirdPartyAuthor");

            // Same search as the ID overload, but the match is on ThirdPartySigner text equal to
            // the given name.
            PropertyRestrictionHelper nameRestrictionH = new PropertyRestrictionHelper(SignatureSchema.DigitalSignature.Attributes.ThirdPartySigner.Tag, thirdPartyAuthor, DS.relopEQ.ConstVal);
            TableRestrictionHelper tblRestrictionH = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { nameRestrictionH });

            OID[] foundOIDs = _Obj.GetChildren(new OID[] { attachID }, new TPropertyTag[] { SignatureSchema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, tblRestrictionH, true, true);

            OID resOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (foundOIDs != null && foundOIDs.Length > 0)
            {
                // The duplicate message uses the name as given rather than a looked-up display
                // name.
                if (foundOIDs.Length > 1)
                    throw new ApplicationException(String.Format(Resource.FoundMoreThanOneSignRecordForUser, thirdPartyAuthor, _Obj.GetObjectDisplayName(attachID)));

                resOID = foundOIDs[0];
            }

            return resOID;
        }

    }
}
