/*
 * Records the result of sending an acknowledgement on a record, then copies the status text onto
 * the record's parent document. Both public methods read the receiver name from the record and
 * format it into a resource pattern. They write the category, error or send details, display name
 * and a true ObjectReaded flag to the record. Finally they write the same text as SubmissionStatus
 * on the parent object named by ParentObjectOID. The send path also passes the unique result file
 * name to side records and runs its writes inside a transaction block.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Ack
{
    /// <summary>
    ///  Класс для записи результатов отправки квитанций.
    /// </summary>
    class AckManager : IAckManager
    {
        private ITransactionManager _Trans;
        private IObjectDataManager _Obj;
        private Multiside.ISideRecordsPropertiesApplier _SideRecordsPropertiesApplier;

        public AckManager(
              IObjectDataManager obj
            , ITransactionManager trans
            , Multiside.ISideRecordsPropertiesApplier sideRecordsPropertiesApplier
            )
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _Trans = trans ?? throw new ArgumentNullException(nameof(trans));
            _SideRecordsPropertiesApplier = sideRecordsPropertiesApplier ?? throw new ArgumentNullException(nameof(sideRecordsPropertiesApplier));
        }

        /// <summary>
        /// Requests only RcvName. A null result means the record does not exist and raises
        /// ObjectNotExists. If the first returned property carries another tag, an empty name is
        /// returned and formatted into the display text.
        /// </summary>
        private string _GetOrgNameFromRecord(OID recordID)
        {
            var recordNameProps = _Obj.GetProperties(recordID, new[]
            {
                BaseRecord.Attributes.RcvName.Tag,
            });
            if (recordNameProps == null)
            {
                throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(recordID.ToStringRepresentation());
            }
            var orgName = string.Empty;
            if (recordNameProps[0].PropertyTag.IsEquals(BaseRecord.Attributes.RcvName.Tag))
            {
                orgName = recordNameProps[0].Value.GetstrVal();
            }
            return orgName;
        }

        /// <summary>
        /// Sets the record's category to SendRecordRejected and fills ErrorText, ErrorCode and an
        /// AckRejected display name. The record write and the parent status write are separate
        /// SetProperties calls.
        /// </summary>
        public void ApplyRecordErrorStatus(OID recordID, string errorMessage, int code)
        {
            var readProp = new DS.ObjectProperty() { PropertyTag = ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded };
            readProp.Value.SetbVal(true);
            var orgName = _GetOrgNameFromRecord(recordID);
            var displayName = string.Format(Resource.AckRejected, orgName);
            List<DS.ObjectProperty> propsToSet = new List<DS.ObjectProperty>() {
                ObjectPropertyBuilder.Create(SendRecordRejected.Category.ID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(errorMessage, BaseRecord.Attributes.ErrorText.Tag),
                ObjectPropertyBuilder.Create(code, BaseRecord.Attributes.ErrorCode.Tag),
                ObjectPropertyBuilder.Create(displayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                readProp,
            };
            //собираем свойства для записи статуса
            //ставим категорию
            _Obj.SetProperties(recordID, propsToSet.ToArray());
            // Runs after the record write, and reuses the same display text for the parent's
            // status.
            _SetSubmissionStatus(recordID, displayName);
        }

        /// <summary>
        /// Checks the record ID and the file key before any read. The receiver name is read before
        /// the transaction opens.
        /// </summary>
        public void ApplyRecordSendStatus(OID recordID, DateTime sentDate, string fileNameUniqueKey, long? docVer)
        {
            if (recordID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException(nameof(recordID), nameof(recordID));
            }
            if (string.IsNullOrEmpty(fileNameUniqueKey))
            {
                throw new ArgumentNullException(nameof(fileNameUniqueKey));
            }
            var orgName = _GetOrgNameFromRecord(recordID);
            var displayName = string.Format(Resource.AckSentTo, orgName);
            var readProp = new DS.ObjectProperty() { PropertyTag = ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded };
            readProp.Value.SetbVal(true);
            List<DS.ObjectProperty> propsToSet = new List<DS.ObjectProperty>() {
                ObjectPropertyBuilder.Create(SendRecordSent.Category.ID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(fileNameUniqueKey, BaseRecord.Attributes.ResultUniqueFileName.Tag),
                ObjectPropertyBuilder.Create(sentDate, BaseRecord.Attributes.SendDate.Tag),
                ObjectPropertyBuilder.Create(displayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                readProp
            };
            // DocVer is written only when a version is supplied; a null docVer leaves that
            // property untouched.
            if (docVer != null)
            {
                propsToSet.Add(ObjectPropertyBuilder.Create(docVer.Value, BaseRecord.Attributes.DocVer.Tag));
            }
            // The record, its side records and the parent status are all written within this
            // block, in that order. The using block disposes the transaction object on both
            // success and exception.
            using (var trans = _Trans.BeginTransactionIfNotExist())
            {
                _Obj.SetProperties(recordID, propsToSet.ToArray());
                _SideRecordsPropertiesApplier.ApplyUniqueFileNameToSideRecords(_Obj, recordID, fileNameUniqueKey);
                _SetSubmissionStatus(recordID, displayName);

                // Commit runs only when BeginTransactionIfNotExist returned an object. An
                // exception in any earlier step skips it.
                if (trans != null)
                {
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// The record must be non-empty and exist, or ObjectNotExists is thrown. Its first returned
        /// property must be ParentObjectOID, or an ApplicationException reports that it has no
        /// parent. That parent OID is the object whose SubmissionStatus is set.
        /// </summary>
        private void _SetSubmissionStatus(OID recordOID, string text)
        {
            if (recordOID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException(nameof(recordOID), nameof(recordOID));
            }
            ObjectProperty[] props = _Obj.GetProperties(recordOID, new[]
            {
                ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
            });
            if (props == null)
            {
                throw new ApplicationServer.ObjectDataManagment.ObjectNotExists("recordOID:" + recordOID.ToStringRepresentation() );
            }
            if (!props[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
            {
                throw new ApplicationException("recordOID:" + recordOID.ToStringRepresentation() + " has no parent");
            }
            var docOID = props[0].Value.GetoidVal();
            // Only the one write to the parent happens inside the BeginIgnoreObjectLocks scope,
            // which is disposed right after it.
            using (_Obj.BeginIgnoreObjectLocks())
            {
                _Obj.SetProperties(docOID, new[] { ObjectPropertyBuilder.Create(text, DocumentOutgoing.Attributes.SubmissionStatus.Tag), });
            }
        }
    }
}
