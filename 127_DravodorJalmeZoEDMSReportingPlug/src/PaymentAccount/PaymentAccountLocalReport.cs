/*
 * Loads the data for the payment-account print form. Setting SourceDataObject to a document holder
 * fetches the first attached file whose long name passes the ".jpg" restriction. The file's bytes
 * are stored in ImageData, which the form binds to its report. ImageData is replaced on every
 * non-null assignment, and a null assignment leaves the previous ImageData untouched.
 */
using System;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PaymentAccount
{
    /// <summary>
    /// Отчет печатной формы Счет на оплату
    /// </summary>
    internal class PaymentAccountLocalReport : LocalReportHelper
    {
        public PaymentAccountLocalReport(IReportingInplaceForm reportingInplaceForm)
            : base(reportingInplaceForm)
        {
        }

        /// <summary>
        /// Объект, для которого формируется отчет.
        /// </summary>
        public override IObjectHolder SourceDataObject
        {
            get
            {
                return base.SourceDataObject;
            }
            set
            {
                // The base value is stored first so that the SourceDataObject getter on the next
                // line returns the new holder.
                base.SourceDataObject = value;
                if (value != null)
                {
                    _LoadImage(SourceDataObject);
                }
            }
        }

        /// <summary>
        /// Загружает первое вложенное изображение .jpg документа.
        /// </summary>
        /// <param name="sourceDataObject"></param>
        private void _LoadImage(IObjectHolder sourceDataObject)
        {
            if (sourceDataObject == null)
            {
                return;
            }

            // A fresh object is built on each load. If no matching attachment exists, its Image
            // stays null, but the object is still stored in ImageData.
            PaymentAccount paymentAccount = new PaymentAccount();

            using (IObjectContainer attachments = sourceDataObject[Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer())
            {
                ((IFetchedAttributes)attachments).ReSetFetchedAttributes(new DS.TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
                // The filter applies to the long file name, which is the only attribute fetched
                // for the listed children.
                attachments.Restriction = new TableRestrictionHelper(3, new IRestrictionHelper[]
                {
                    new ContentRestrictionHelper(Attachment.PR_ATTACH_LONG_FILENAME, ".jpg", 65537)
                }).GetTableRestriction();

                if (attachments.Count > 0)
                {
                    IObjectHolder[] files = attachments.QueryObjects(1, false);
                    if (files != null && files.Length != 0)
                    {
                        using (Stream stream = files[0][Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, true))
                        {
                            // Convert.ToInt32 throws OverflowException for attachments longer than
                            // int.MaxValue bytes.
                            int length = Convert.ToInt32(stream.Length);
                            paymentAccount.Image = new byte[length];
                            // Read is repeated until the buffer is full or the stream ends.
                            int offset = 0;
                            int read;
                            // For a 5000-byte attachment, a first Read returning 4096 leaves
                            // offset at 4096, and a second Read fills the last 904 bytes. If the
                            // stream ends early, the rest of the buffer stays zero.
                            while (offset < length && (read = stream.Read(paymentAccount.Image, offset, length - offset)) > 0)
                            {
                                offset += read;
                            }
                        }
                    }
                }
            }

            ImageData = paymentAccount;
        }

        /// <summary>
        /// Данные изображения для отчета.
        /// </summary>
        public PaymentAccount ImageData { get; protected set; }
    }
}
