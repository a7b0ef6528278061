using System;
using System.Linq;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Хранит информацию о динамических расширениях в формате переданному с ПТК "СЭВ"
    /// </summary>
    [Serializable]
    public class SignInfoForFile
    {
        /// <summary>
        /// Аттрибут для связи подписи и DocTransfer
        /// </summary>
        [XmlAttribute("docTransfer_idnumber")]
        public string DocTransfer_idnumber { get; set; }

        /// <summary>
        /// Время создания подписи
        /// </summary>
        public DateTime SigningTime { get; set; }

        /// <summary>
        /// Бинарный образ сертификата подписавшего
        /// </summary>
        public byte[] CertificateData { get; set; }

        /// <summary>
        /// Данные подписи
        /// </summary>
        public byte[] SignData { get; set; }

        /// <summary>
        /// Создание объекта "информация о подписи" для файла, прикрепленного к объекту в системе
        /// </summary>
        /// <param name="obj">Интерфейс работы с объектной БД</param>
        /// <param name="fileID">Файл, к которому нужно добавить подпись</param>
        /// <param name="fileName">Имя подписываемого файла</param>
        /// <returns>Идентификатор созданной подписи</returns>
        internal DS.OID CreateDigitalSignatureRecordForFile(IObjectDataManager obj, DS.OID fileID, string fileName)
        {
            // Without signature bytes no record is created and Unspecified is returned, so callers
            // must check the result before linking it.
            if (SignData == null || SignData.Length == 0)
                return ApplicationServer.Converters.OID.Unspecified;

            //создать объект "сигнатура", прикрепить его к файлу, к исходному объекту
            var props = new System.Collections.Generic.List<DS.ObjectProperty>();

            props.Add(ObjectPropertyBuilder.Create(DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID));
            props.Add(ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName));
            // The detached signature file name appends .p7s to the signed file name, e.g.
            // report.pdf gives report.pdf.p7s.
            string signFileName = fileName + ".p7s";
            props.Add(ObjectPropertyBuilder.Create(signFileName, DigitalSignature.Attributes.SeparateSignatureFile.Tag));
            props.Add(ObjectPropertyBuilder.Create(fileID, DigitalSignature.Attributes.SignedObject.Tag));
            props.Add(ObjectPropertyBuilder.Create(SignData, DigitalSignature.Attributes.Signature.Tag));
            // The same single-item array serves as both the attribute list and its display names.
            string[] unsignedAttributes = new[] { "Body" };
            props.Add(ObjectPropertyBuilder.Create(unsignedAttributes, DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            props.Add(ObjectPropertyBuilder.Create(unsignedAttributes, DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));

            // The type reference is added only when that object exists in the store, so a store
            // without it still gets the signature.
            var dsTypeObj = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Objects.AttachedFileID;
            //возможно, этим объектам ненужен DSType, поэтому сделана такая проверка
            if (obj.GetExistance(dsTypeObj))
                props.Add(ObjectPropertyBuilder.Create(dsTypeObj, ObjectDigitalSignature.Attributes.DSType.Tag));

            // The file itself is recorded as both the signed object and the signature author.
            props.Add(ObjectPropertyBuilder.Create(fileID, DigitalSignature.Attributes.SignatureAuthor.Tag));
            // The signature is created as a child of the file under its digital signatures
            // property.
            var oid = obj.CreateObject(fileID, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, props.ToArray());

            //выдать его идентификатор для формирования sign_info
            return oid;
        }
    }

    /// <summary>
    /// Статическое расширение - описание ЭЦП документа
    /// </summary>
    [Serializable]
    public class StaticExpansionSign
    {
        /// <summary>
        /// Описание - ЭЦП связанная с объектом документа
        /// </summary>
        [XmlElement("SignInfo")]
        public SignInfoForFile[] DigitalSignatures { get; set; }
    }
}
