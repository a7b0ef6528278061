/*
 * Creates outgoing-send records as child objects under a document's Records attribute. Both public
 * overloads start from one helper that checks the inputs and builds the shared properties:
 * category, display name, receiver name and code, sender user and the multi-side settings. The
 * unsigned overload can add a stored PDF body file reference and then creates the record in one
 * call. The signed overload reads the signed XML package into a property and creates the record.
 * It then streams the signed PDF into a binary property of the new record. Last, it adds each
 * extra signed file as a hidden attachment, so the record must exist before any stream or
 * attachment is written.
 */
using System;
using System.Collections.Generic;

using DS;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OPBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Record
{
    using FD = Dravodor.JalmeZo.ExternalModules.EDI.Schema;

    // Формирование записей для документов
    class RecordCreator : IRecordCreator
    {
        public RecordCreator()
        {
        }

        #region private helpers

        // Атрибуты для записи "На отправку"
        private List<DS.ObjectProperty> _GetRecordProps(
            ODM.IObjectDataManager obj, 
            DS.OID documentID, 
            DS.OID userID,
            string orgName,
            string orgCode,
            bool multiSideMode,
            int multiSideOrder,
            DS.OID multiSideMainQueueRecord)
        {
            // All checks run before any property is built, so invalid input throws without
            // touching the object store; empty or unspecified IDs and null or empty strings are
            // all rejected.
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            if (documentID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("documentID IsEmptyOrUnspecified", nameof(documentID));
            }

            if (userID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("userID IsEmptyOrUnspecified", nameof(userID));
            }

            if (string.IsNullOrEmpty(orgName))
            {
                throw new ArgumentException(nameof(orgName));
            }

            if (string.IsNullOrEmpty(orgCode))
            {
                throw new ArgumentException(nameof(orgCode));
            }

            // By default the record is named from the queue-record template and placed in the
            // send-queue category; a non-empty main record ID switches it to a side record with
            // the sent-to name and the sent category.
            string name = string.Format(Resource.QueueRecordName, orgName);
            DS.OID category = FD.SendRecordQueue.Category.ID;
            if (!multiSideMainQueueRecord.IsEmptyOrUnspecified())
            {
                // для боковой записи под мулт сайд - формируем имя по-другому, категория - отправлено
                name = string.Format(Ack.Resource.AckSentTo, orgName);
                category = FD.SendRecordSent.Category.ID;
            }

            var props = new List<DS.ObjectProperty>()
            {
                OPBuilder.Create(category, ODM.Schema.PropertyTags.ObjectCategoryOID),
                OPBuilder.Create(name, ODM.Schema.PropertyTags.DisplayName),

                OPBuilder.Create(orgName, FD.BaseRecord.Attributes.RcvName.Tag),
                OPBuilder.Create(orgCode, FD.BaseRecord.Attributes.RcvEdrpou.Tag),
                OPBuilder.Create(userID, FD.BaseRecord.Attributes.SenderUser.Tag),
            };

            // A side record stores its main record's ID as a string representation, not as an OID
            // value.
            if (!multiSideMainQueueRecord.IsEmptyOrUnspecified())
            {
                // это не основная запись, "Отправлено", для нее нужно проставить ID основной записи
                props.Add(OPBuilder.Create(multiSideMainQueueRecord.ToStringRepresentation(), FD.BaseRecord.Attributes.MultisideMainRecordID.Tag));
            }

            // The order is checked only in multi-side mode, so a negative order is ignored
            // otherwise; zero is accepted, and for example order 2 adds MultisideMode true and
            // MultisideModeOrder 2.
            if (multiSideMode)
            {
                if(multiSideOrder < 0)
                {
                    throw new ArgumentException(string.Format("multiSideOrder invalid: {0}", multiSideOrder), nameof(multiSideOrder));
                }

                props.Add(OPBuilder.Create(true, FD.BaseRecord.Attributes.MultisideMode.Tag));
                props.Add(OPBuilder.Create(multiSideOrder, FD.BaseRecord.Attributes.MultisideModeOrder.Tag));
            }

            return props;
        }

        #endregion

        #region IRecordCreator

        // Создать запись для неподписанного документа
        public DS.OID CreateSentRecord(
            ODM.IObjectDataManager obj, 
            DS.OID documentID, 
            DS.OID userID,
            string orgName,
            string orgCode,
            DS.OID fileIDForPDFBody,
            // инфо о боковой подписи под мультисайд
            bool multiSideMode, 
            int multiSideOrder, 
            DS.OID multiSideMainQueueRecord)
        {
            // Unsigned variant: after the shared properties, the only extra is the PDF body file
            // reference.
            var props = _GetRecordProps(obj, documentID, userID, orgName, orgCode, multiSideMode, multiSideOrder, multiSideMainQueueRecord);

            // An empty or unspecified file ID simply leaves the PDF body attribute off the record
            // rather than failing.
            if (!fileIDForPDFBody.IsEmptyOrUnspecified())
            {
                props.Add(OPBuilder.Create(fileIDForPDFBody, FD.BaseRecord.Attributes.PDFBodyFile.Tag));
            }

            // Returns the OID of the record created under the document's Records attribute.
            return obj.CreateObject(documentID, FD.DocumentOutgoing.Attributes.Records.Tag, props.ToArray());
        }

        // Создать запись для подписанного документа
        public DS.OID CreateSentRecord(
            ODM.IObjectDataManager obj,
            DS.OID documentID,
            DS.OID userID,
            string orgName,
            string orgCode,

            bool multiSideMode,
            int multiSideOrder,
            DS.OID multiSideMainQueueRecord,

            string pdfP7SFile,
            string xmlP7SFile,
            string pdfFileName,
            DigitalSignatures.FileSinglePackSign[] additionalFiles)
        {
            // The three file paths are required, while additionalFiles may be null; these checks
            // run before the shared validation in the helper.
            if (string.IsNullOrEmpty(pdfP7SFile))
            {
                throw new ArgumentException(nameof(pdfP7SFile));
            }
            if (string.IsNullOrEmpty(xmlP7SFile))
            {
                throw new ArgumentException(nameof(xmlP7SFile));
            }
            if (string.IsNullOrEmpty(pdfFileName))
            {
                throw new ArgumentException(nameof(pdfFileName));
            }

            var props = _GetRecordProps(obj, documentID, userID, orgName, orgCode, multiSideMode, multiSideOrder, multiSideMainQueueRecord);

            // The whole signed XML package is read into memory and stored as an ordinary property,
            // whereas the signed PDF is streamed later into a binary property.
            var xmlp7s = System.IO.File.ReadAllBytes(xmlP7SFile);

            // записываем SignedPackage
            props.Add(OPBuilder.Create(xmlp7s, FD.BaseRecord.Attributes.XMLSignedPackage.Tag));
            props.Add(OPBuilder.Create(pdfFileName, FD.BaseRecord.Attributes.PDFBodyFileName.Tag));

            // The record is created first because the binary stream and the attachments below all
            // need its ID; an exception after this point propagates and leaves the created record
            // in place.
            DS.OID record = obj.CreateObject(documentID, FD.DocumentOutgoing.Attributes.Records.Tag, props.ToArray());

            // записываем PDF в SignedPackage
            using (var sreader = System.IO.File.Open(pdfP7SFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                // The source file is opened read-only with read/write sharing, and the target
                // property is opened in create-and-read-write mode before the copy.
                using (var swriter = obj.UpdateBinaryStream(record, FD.BaseRecord.Attributes.PDFSignedPackage.Tag, ODM.BinaryStreamAccessMode.CreateAndReadWrite))
                {
                    Dravodor.TemplateLibrary.StreamCopy.Copy(sreader, swriter);
                }
            }

            // For each extra signed file, an attachment is created on the record under the
            // original .p7s name and filled from the temporary .p7s file. It is then marked
            // hidden.
            if (additionalFiles != null)
            {
                foreach (var signedFile in additionalFiles)
                {
                    var attach = new JalmeZo.ExternalModules.BusinessLogic.Utils.Attach(signedFile.OriginalFileNameP7s);
                    attach.CreateAttach(obj, record, false);
                    using (var sreader = System.IO.File.Open(signedFile.FullP7sTempFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        using (var swriter = obj.UpdateBinaryStream(attach.ID, ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, ODM.BinaryStreamAccessMode.CreateAndReadWrite))
                        {
                            Dravodor.TemplateLibrary.StreamCopy.Copy(sreader, swriter);
                        }
                    }

                    // The hidden flag is set only after the attachment data has been copied, in a
                    // separate property update.
                    var props2 = OPBuilder.Create(true, ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN);
                    obj.SetProperties(attach.ID, new DS.ObjectProperty[] { props2 });
                }
            }
            return record;
        }
        #endregion
    }
}
