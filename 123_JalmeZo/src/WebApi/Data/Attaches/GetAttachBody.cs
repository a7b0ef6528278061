/*
 * Returns an attachment's body as a readable stream together with its long file name, reading both
 * with one property request.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using JalmeZo.WebApi.Data.Resourses;
using System;
using System.IO;
using DS;

namespace JalmeZo.WebApi.Data.Attaches
{
    public class GetAttachBody
    {
        public Stream GetStreamAttach(ISession session, DS.OID attachID, out string fileName)
        {
            if (session == null) {
                throw new ApplicationException (Resource.SessionIsNull);
            }

            // The file name stays empty when the long file name property does not come back.
            fileName = string.Empty;

            var manager = session.ObjectDataManager;

            // Results are read by position, in the order the two tags were requested, and each
            // position is checked by tag before use.
            var props = manager.GetProperties (attachID, new DS.TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME, Attachment.PR_ATTACH_DATA_BIN });

            if (props != null && props[0].PropertyTag.IsEquals (Attachment.PR_ATTACH_LONG_FILENAME)) {
                fileName = props[0].Value.GetstrVal ();
            }

            if (props[1].PropertyTag.IsEquals (Attachment.PR_ATTACH_DATA_BIN)) {
                // When the data comes back inline, it is wrapped in a memory stream.
                return new MemoryStream (props[1].Value.GetbinVal ());
            } else if (props[1].Value.Discriminator == DS.ptError.ConstVal) {
                // For this one error code the data is opened as a read-only binary stream instead;
                // any other error falls through to the not-found exception.
                if (props[1].Value.GetlErr () == -2147220731) {
                    try {
                        return StreamAccessOptimizer.WrapStream (manager.UpdateBinaryStream (attachID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read));
                    }
                    catch (DS.PropertyNotExist) {
                        throw new ApplicationException (Resource.FileNotFound);
                    }
                }
            }

            throw new ApplicationException (Resource.FileNotFound);
        }
    }
}
