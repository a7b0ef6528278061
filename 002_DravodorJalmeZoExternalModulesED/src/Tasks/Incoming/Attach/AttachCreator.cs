/*
 * Creates attachment objects under a parent record. The shorter overloads forward to the
 * six-argument CreateAttach, which decodes the base64 body and builds the attachment's property
 * set with _CreateFileObjectProps. It then creates the object in the parent's AttachedFiles
 * collection. The work runs in a cloned session that is disposed afterwards, and object locks are
 * ignored only around the CreateObject call. The returned OID is the new attachment's.
 */
using System;
using System.Collections.Generic;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Attach
{
    internal class AttachCreator : IAttachCreator
    {
        /// <summary>
        /// Session that each call clones; the class uses it only through Clone.
        /// </summary>
        private ApplicationServer.ISession _Session;

        public AttachCreator(ApplicationServer.ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Same as the full overload, with no combined body-and-signature bytes.
        /// </summary>
        public DS.OID CreateAttach(DS.OID parentRecordID, string fileWithNewExtension, string extension, string bodyBase64, bool hidden)
        {
            return CreateAttach(parentRecordID, fileWithNewExtension, extension, bodyBase64, null, hidden);
        }

        /// <summary>
        /// Visible attachment without signature bytes: passes null and hidden = false.
        /// </summary>
        public DS.OID CreateAttach(DS.OID parentRecordID, string fileWithNewExtension, string extension, string bodyBase64)
        {
            return CreateAttach(parentRecordID, fileWithNewExtension, extension, bodyBase64, null, false);
        }

        public DS.OID CreateAttach(DS.OID parentRecordID, string fileWithNewExtension, string extension, string bodyBase64, byte[] bodyAndSignature, bool hidden)
        {
            using(var session = _Session.Clone())
            {
                var obj = session.ObjectDataManager;

                // Convert.FromBase64String throws FormatException on malformed input, and because
                // it runs before CreateObject, no object is created in that case.
                var props = _CreateFileObjectProps(
                    fileWithNewExtension,
                    extension,
                    Convert.FromBase64String(bodyBase64),
                    bodyAndSignature,
                    hidden);

                // The using scope ends lock ignoring as soon as CreateObject returns or throws.
                using (obj.BeginIgnoreObjectLocks())
                {
                    return obj.CreateObject(
                        parentRecordID,
                        ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
                        props);
                }
                
            }
        }

        /// <summary>
        /// Builds the property list in a fixed order: category, the five name properties, attach
        /// method and binary body, then the optional hidden flag and combined body-and-signature.
        /// </summary>
        private ObjectProperty[] _CreateFileObjectProps(
            string fileName,
            string extension,
            byte[] body,
            byte[] fileAndSign,
            bool hidden)
        {
            var props = new List<ObjectProperty>();

            // свойства категории
            props.Add(
                ObjectPropertyBuilder.Create(
                    Attachment.CategoryOID,
                    PropertyTags.ObjectCategoryOID));
            
            // свойства наименования
            props.AddRange(
                _CreateAttachmentNameProps(fileName, extension));

            // свойства, способ вложения - нативный
            props.Add(
                ObjectPropertyBuilder.Create(
                    1,
                    Attachment.PR_ATTACH_METHOD));

            // свойства, тело собственно документа
            props.Add(
                ObjectPropertyBuilder.Create(
                    body,
                    Attachment.PR_ATTACH_DATA_BIN));

            // The hidden flag is written only when true, so a visible attachment carries no
            // PR_ATTACH_HIDDEN property at all.
            if (hidden)
            {
                props.Add(
                    ObjectPropertyBuilder.Create(
                        true,
                        Attachment.PR_ATTACH_HIDDEN));
            }

            // Null and zero-length signature buffers are treated alike and add no property.
            if (fileAndSign != null && fileAndSign.Length != 0)
            {
                props.Add(
                   ObjectPropertyBuilder.Create(
                       fileAndSign,
                       AttachedFileExtender.Attributes.BodyWithSignature.Tag));
            }

            return props.ToArray();
        }

        /// <summary>
        /// The same file name goes into the display name and all three file-name and path
        /// properties; only the extension is stored separately.
        /// </summary>
        private ObjectProperty[] _CreateAttachmentNameProps(string fileName, string extension)
        {
            return new ObjectProperty[] 
            {
                ObjectPropertyBuilder.Create(
                    fileName,
                    PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(
                    fileName,
                    Attachment.PR_ATTACH_LONG_FILENAME),
                ObjectPropertyBuilder.Create(
                    fileName,
                    Attachment.PR_ATTACH_FILENAME),
                ObjectPropertyBuilder.Create(
                    fileName,
                    Attachment.PR_ATTACH_LONG_PATHNAME),
                ObjectPropertyBuilder.Create(
                    extension,
                    Attachment.PR_ATTACH_EXTENSION),
            };
        }
    }
}
