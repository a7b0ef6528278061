/*
 * Creates a digital-signature child object for an attached file, describing a detached signature
 * file, its signer and, optionally, the raw signature bytes. The constructor captures every value.
 * CreateSignatureRecordForUser assembles the property list and creates the object in a single call
 * on the session's object data manager. Each call creates a new record, so calling it twice yields
 * two signature objects.
 */
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    using DigitalSignature = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    /// <summary>
    /// Класс для создания цифровой подписи
    /// </summary>
    class DigitalSignatureCreator
    {
        private ISession _Session;

        /// <summary>
        /// The file's OID serves both as the signed object and as the parent under which the record
        /// is created.
        /// </summary>
        private DS.OID _AttachOID;
        private string _FileName;
        private string _P7sFileName;
        private string _SignUserName;
        /// <summary>
        /// Raw signature bytes; they are optional, and null or empty means the record is created
        /// without them.
        /// </summary>
        private byte[] _Signature;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="attachOID">OID файла</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="p7sFileName">Имя файла с подписью</param>
        /// <param name="signUserName">Имя подписанта</param>
        /// <param name="signature">Подпись</param>
        public DigitalSignatureCreator(ISession session, DS.OID attachOID, string fileName, string p7sFileName, string signUserName, byte[] signature)
        {
            _Session = session;

            _AttachOID = attachOID;
            _FileName = fileName;
            _P7sFileName = p7sFileName;
            _SignUserName = signUserName;
            _Signature = signature;
        }

        /// <summary>
        /// Создание записи
        /// </summary>
        public void CreateSignatureRecordForUser()
        {
            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
            properties.Add(ObjectPropertyBuilder.Create(DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID));
            // Example: "report.pdf" with signer "Signer A" gives "report.pdf - Signer A", while an
            // empty signer name gives just "report.pdf".
            string displayName = string.IsNullOrEmpty(_SignUserName) ? _FileName : _FileName + " - " + _SignUserName;
            properties.Add(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));
            properties.Add(ObjectPropertyBuilder.Create(_P7sFileName, DigitalSignature.Attributes.SeparateSignatureFile.Tag));
            properties.Add(ObjectPropertyBuilder.Create(_AttachOID, DigitalSignature.Attributes.SignedObject.Tag));

            // The Signature property is added only for non-empty bytes, and all other properties
            // are always set.
            if (_Signature != null && _Signature.Length != 0)
            {
                properties.Add(ObjectPropertyBuilder.Create(_Signature, DigitalSignature.Attributes.Signature.Tag));
            }

            // The same one-element array is used for the signed attributes and their display
            // names, naming "Body" as the only signed attribute.
            string[] bodyArr = new string[] { "Body" };
            properties.Add(ObjectPropertyBuilder.Create(bodyArr, DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            properties.Add(ObjectPropertyBuilder.Create(bodyArr, DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));

            DS.OID dsType = DSType.Objects.AttachedFileID;
            properties.Add(ObjectPropertyBuilder.Create(dsType, ObjectDigitalSignature.Attributes.DSType.Tag));

            // The signer name is stored as the third-party signer even when it is null or empty.
            properties.Add(ObjectPropertyBuilder.Create(_SignUserName, DigitalSignature.Attributes.ThirdPartySigner.Tag));

            // The record is created in the file's DigitalSignatures collection attribute with
            // every property collected above.
            _Session.ObjectDataManager.CreateObject(_AttachOID, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, properties.ToArray());
        }
    }
}
