/*
 * Loads a picture for a payment account report. Assigning a non-null SourceDataObject runs
 * _LoadImage, which searches the object's attached files for one whose long file name matches
 * ".jpg", ignoring case. It reads that attachment's binary data into a new PaymentAccount and
 * publishes it as ImageData. The search fetches only the file name attribute and asks for a single
 * object, and the first result is used. When no attachment matches, ImageData still receives a
 * PaymentAccount whose Image was never set.
 */
using System;
using Microsoft.Reporting.WinForms;
using DS;
using Dravodor.JalmeZo.EDMS.Reporting.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.PaymentAccount
{
    internal class PaymentAccountLocalReport : LocalReportHelper
    {
        public PaymentAccountLocalReport(IReportingInplaceForm reportingInplaceForm)
            : base(reportingInplaceForm)
        {
        }

        public override Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder SourceDataObject
        {
            get
            {
                return base.SourceDataObject;
            }
            set
            {
                base.SourceDataObject = value;
                if (value != null)
                {
                    _LoadImage(SourceDataObject);
                }

            }   
        }

        private void _LoadImage(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder SourceDataObject)
        {
            // Returns without touching ImageData when given null.
            if (SourceDataObject == null)
            {
                return;
            }
            PaymentAccount paymentAccount = new PaymentAccount();
            Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer container = SourceDataObject[Document.Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer();
                        // Limits the fetched attributes of the listed attachments to the long file
                        // name; the binary data is opened later only for the chosen one.
                        container.ReSetFetchedAttributes(new TPropertyTag[1] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME});
                        Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] restrictionHelpers = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[1];
                        restrictionHelpers[0] = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME,
                        ".jpg",
                        Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentFlags.StringCStrIgnoreCase);
                        // The And restriction wraps the single content condition, so the container
                        // lists only attachments whose name matches.
                        container.Restriction = (new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.RestrictionType.And, restrictionHelpers)).GetTableRestriction();
                        if (container.Count > 0)
                        {
                            // QueryObjects is asked for one object, and only index 0 is read.
                            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder[] childrenDataObjects = container.QueryObjects(1, false);
                               if (childrenDataObjects != null
                                    && childrenDataObjects.Length > 0)
                                {
                                    System.IO.Stream st = childrenDataObjects[0][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN].OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true);
                                    try
                                    {
                                        // Convert.ToInt32 throws OverflowException for a stream
                                        // longer than Int32.MaxValue bytes, so such an attachment
                                        // makes the load fail.
                                        int readCount = Convert.ToInt32(st.Length);
                                        paymentAccount.Image = new byte[readCount];
                                        // Read is repeated until the buffer is full or the stream ends.
                                        int offset = 0;
                                        int read;
                                        // A single Read may return fewer bytes than requested,
                                        // hence the loop; if the stream ends early, the rest of
                                        // the buffer stays zero.
                                        while (offset < readCount && (read = st.Read(paymentAccount.Image, offset, readCount - offset)) > 0)
                                            offset += read;
                                    }
                                    finally 
                                    {
                                        if (st != null)
                                        {
                                            st.Dispose(); 
                                        }
                                    }
                                }
                        }
            
            // Assigned on every non-null load, replacing the previous ImageData even when no image
            // was found.
            ImageData = paymentAccount;


        }

        /// <summary>
        /// Null until a non-null SourceDataObject has been assigned.
        /// </summary>
        public PaymentAccount ImageData { get; protected set; }
    }


}
