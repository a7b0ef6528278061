/*
 * Writes outcome statuses onto send-record objects through the object data manager: either a sent
 * status with the document ID and send date, or a rejected status with an error text. Each method
 * builds one batch of properties and writes it in a single SetProperties call. The batch holds the
 * category, the payload attribute, a localized display name and ObjectReaded set to true. Only the
 * sent path wraps its write in a transaction.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using AppServer = Dravodor.JalmeZo.ApplicationServer;
using OPB = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Ack
{
    internal class AckManager : IAckManager
    {
        /// <summary>
        /// Used only by ApplyRecordSendStatus; the error path writes without it.
        /// </summary>
        private AppServer.ITransactionManager _Trans = null;
        private JalmeZoDD.IObjectDataManager _Obj = null;

        public AckManager(JalmeZoDD.IObjectDataManager obj, AppServer.ITransactionManager trans)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _Trans = trans ?? throw new ArgumentNullException(nameof(trans));
        }

        /// <summary>
        /// Does no argument checks; recordID and errorMessage go straight into the write.
        /// </summary>
        public void ApplyRecordErrorStatus(DS.OID recordID, string errorMessage)
        {
            DS.ObjectProperty p_read = new DS.ObjectProperty { PropertyTag = JalmeZoDD.Schema.PropertyTags.ObjectReaded };
            p_read.Value.SetbVal(true);

            // Localized label from the generated Resource class; it becomes the record's
            // DisplayName.
            string name = Resource.AckRejected;

            // Setting ObjectCategoryOID to SendRecordRejected's category is what changes the
            // record's status; the error text goes to the ErrorText attribute.
            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>
            {
                OPB.Create(
                    Schema.SendRecordRejected.Category.ID,
                    JalmeZoDD.Schema.PropertyTags.ObjectCategoryOID),

                OPB.Create(
                    errorMessage,
                    Schema.BaseRecord.Attributes.ErrorText.Tag),

                OPB.Create(
                    name,
                    JalmeZoDD.Schema.PropertyTags.DisplayName),

                p_read
            };

            _Obj.SetProperties(recordID, props.ToArray());
        }

        public void ApplyRecordSendStatus(DS.OID recordID, DateTime sentDate, string documentID)
        {
            // Empty or unspecified record IDs and null or empty document IDs are rejected before
            // anything is written.
            if (recordID.IsEmptyOrUnspecified())
                throw new ArgumentException(nameof(recordID), nameof(recordID));

            if (string.IsNullOrEmpty(documentID))
                throw new ArgumentNullException(nameof(documentID));

            string name = Resource.AckSent;

            DS.ObjectProperty p_read = new DS.ObjectProperty { PropertyTag = JalmeZoDD.Schema.PropertyTags.ObjectReaded };
            p_read.Value.SetbVal(true);

            DS.ObjectProperty[] props = new DS.ObjectProperty[]
            {
                OPB.Create(
                    Schema.SendRecordSent.Category.ID,
                    JalmeZoDD.Schema.PropertyTags.ObjectCategoryOID),

                OPB.Create(
                    documentID,
                    Schema.BaseRecord.Attributes.IDDocument.Tag),

                OPB.Create(
                    sentDate,
                    Schema.BaseRecord.Attributes.SendDate.Tag),

                OPB.Create(
                    name,
                    JalmeZoDD.Schema.PropertyTags.DisplayName),

                p_read
            };

            // If SetProperties throws, Commit is skipped and the using block only disposes the
            // transaction.
            using (AppServer.ITransaction tran = _Trans.BeginTransactionIfNotExist())
            {
                _Obj.SetProperties(recordID, props.ToArray());

                // When BeginTransactionIfNotExist returned null, nothing is committed here.
                if (tran != null)
                    tran.Commit();
                
            }
        }
    }
}
