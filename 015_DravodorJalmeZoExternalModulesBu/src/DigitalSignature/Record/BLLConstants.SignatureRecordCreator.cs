/*
 * Creates a digital-signature record under an attached file. CreateSignatureRecordForUser gathers
 * the record's properties: category, display name, a separate signature file name ending in .p7s,
 * the signed object, optional signature bytes, a signed-attribute set fixed to Body, the
 * attached-file signature type and optional author fields. It then hands them to
 * IObjectDataManager.CreateObject, which creates the record in the attachment's DigitalSignatures
 * property and returns its OID. The constructor only stores the data manager and rejects null.
 */
using System;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using DigitalSignatureSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Record
{
    public class SignatureRecordCreator
    {
        #region Constants and Fields

        /// <summary>
        /// Appended to the signed file's name to form the separate signature file name.
        /// </summary>
        public const string P7S_EXT = ".p7s";

        /// <summary>
        /// The only category name written into the signed-attribute properties.
        /// </summary>
        public const string BODY_UNIQ_NAME = "Body";

        /// <summary>
        /// Used for the single CreateObject call and never null once construction succeeds.
        /// </summary>
        private readonly IObjectDataManager _Obj;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SignatureRecordCreator(IObjectDataManager obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            _Obj = obj;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Создание записи ЭП.
        /// </summary>
        /// <param name="attachID">Идентификатор подписываемого материала.</param>
        /// <param name="fileName">Имя подписываемого материала.</param>
        /// <param name="userID">Идентификатор пользователя.</param>
        /// <param name="thirdPartyAuthor">Сторка, содержащая сведения о подписавшем в стороннем стандарте.</param>
        /// <param name="signature">Электронная подпись; null, если подпись создана стороной приложения.</param>
        /// <returns>Идентификатор созданной записи ЭП.</returns>
        public DS.OID CreateSignatureRecordForUser(DS.OID attachID, string fileName, DS.OID userID, string thirdPartyAuthor,
          byte[] signature)
        {

            // A list is used because several properties are added only under conditions.
            var properties = new System.Collections.Generic.List<ObjectProperty>();
            properties.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID));
            properties.Add(ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName));
            // For a fileName of "report.pdf" this gives "report.pdf.p7s". A null fileName gives
            // just ".p7s" under C# string concatenation.
            string signatureFileName = fileName + P7S_EXT;
            properties.Add(ObjectPropertyBuilder.Create(signatureFileName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.
              SeparateSignatureFile.Tag));
            properties.Add(ObjectPropertyBuilder.Create(attachID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObject
              .Tag));

            // A null or empty array adds no Signature property, so the record is created without
            // signature bytes rather than with an empty value.
            if (signature != null && signature.Length != 0)
            {
                properties.Add(ObjectPropertyBuilder.Create(signature, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature
                  .Tag));
            }
            //Тут всегда подписывают только тело, потому берем в тэг подписываемой категории название категории,
            //которое собираемся подписать - Body
            string[] signedCategoriesName = new string[] { BODY_UNIQ_NAME };
            // The same one-element array serves as both the signed attribute names and their
            // display names.
            properties.Add(ObjectPropertyBuilder.Create(signedCategoriesName,
              Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            properties.Add(ObjectPropertyBuilder.Create(signedCategoriesName,
              Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));

            // The signature type is always the attached-file type, whatever the caller passes.
            DS.OID objectDSType = DigitalSignatureSchema.DSType.Objects.AttachedFileID;
            properties.Add(ObjectPropertyBuilder.Create(objectDSType, DigitalSignatureSchema.ObjectDigitalSignature.Attributes.DSType.Tag));

            // An empty or unspecified user leaves SignatureAuthor out. thirdPartyAuthor is tested
            // separately, so a record may carry both author fields, one or neither.
            if (!userID.IsEmptyOrUnspecified())
            {
                properties.Add(ObjectPropertyBuilder.Create(userID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.
                  Tag));
            }
            if (!String.IsNullOrEmpty(thirdPartyAuthor))
            {
                properties.Add(ObjectPropertyBuilder.Create(thirdPartyAuthor, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.
                  Tag));
            }

            // The record is created under attachID in its DigitalSignatures property, and the new
            // record's OID is returned.
            return _Obj.CreateObject(attachID, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, properties.ToArray());
        }
        #endregion
    }
}
