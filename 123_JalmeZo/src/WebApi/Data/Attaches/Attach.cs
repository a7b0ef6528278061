/*
 * Creates and deletes attachment objects under a parent document through the session's object data
 * manager. CreateAttach builds the property list from the file name, creates the object in the
 * parent's attachment collection, then streams the body into the new object's binary data
 * property.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using JalmeZo.WebApi.Data.Mails;
using JalmeZo.WebApi.Data.Resourses;
using JalmeZo.WebApi.Interfaces.Attaches;
using System;
using System.Collections.Generic;
using System.IO;

using ObjectDataManagmentSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace JalmeZo.WebApi.Data.Attaches
{
    public class Attach
    {
        private ISession _Session;
        private IObjectDataManager _ObjectDataManager;

        public Attach (ISession session)
        {
            _Session = session ?? throw new ApplicationException (Resource.SessionIsNull);
            _ObjectDataManager = _Session.ObjectDataManager;
        }

        public void DeleteAttach (DS.OID oID)
        {
            // The manager takes an array of OIDs, so the single attachment is wrapped in a
            // one-element array.
            _ObjectDataManager.DeleteObjects (new DS.OID[] { oID });
        }

        public DS.OID CreateAttach (string fileName, DS.OID documentWhereCreate, Stream body, bool Hidden = false)
        {
            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty> ();

            properties.Add (ObjectPropertyBuilder.Create (Attachment.CategoryOID,
               ObjectDataManagmentSchema.PropertyTags.ObjectCategoryOID));

            // The same file name fills the short name, long name and display name properties.
            properties.Add (ObjectPropertyBuilder.Create (fileName, Attachment.PR_ATTACH_FILENAME));
            properties.Add (ObjectPropertyBuilder.Create (fileName, Attachment.PR_ATTACH_LONG_FILENAME));
            properties.Add (ObjectPropertyBuilder.Create (fileName, ObjectDataManagmentSchema.PropertyTags.DisplayName));

            properties.Add (ObjectPropertyBuilder.Create (1, Attachment.PR_ATTACH_METHOD));

            // For "report.pdf" this yields ".pdf"; for "README" it yields an empty string, and no
            // extension property is written.
            string fileExtension = Path.GetExtension (fileName);
            if (!string.IsNullOrWhiteSpace (fileExtension))
                properties.Add (ObjectPropertyBuilder.Create (fileExtension, Attachment.PR_ATTACH_EXTENSION));

            properties.Add (ObjectPropertyBuilder.Create (1, Attachment.PR_ATTACH_METHOD));

            if (Hidden)
                properties.Add (ObjectPropertyBuilder.Create (true, Attachment.PR_ATTACH_HIDDEN));

            properties.Add (ObjectPropertyBuilder.Create (DateTime.Now, ObjectDataManagmentSchema.PropertyTags.ObjectModificationTime));

            var oidAttachment = _ObjectDataManager.CreateObject (
              documentWhereCreate,
              Message.PR_MESSAGE_ATTACHMENTS,
              properties.ToArray ());

            // The body is copied only after CreateObject has returned the OID that the data stream
            // is opened on; the using block closes the target stream when the copy ends.
            using (var attachBodyStream = _ObjectDataManager.UpdateBinaryStream (oidAttachment, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                StreamCopy.Perform (
                  body,
                  attachBodyStream,
                  262144);

            // The method owns body: it is disposed here after the copy, so callers must not reuse
            // it.
            body.Dispose ();

            return oidAttachment;
        }
    }
}
