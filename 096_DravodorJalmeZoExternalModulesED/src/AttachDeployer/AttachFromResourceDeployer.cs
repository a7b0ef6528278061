/*
 * Copies a file embedded as a manifest resource of the calling assembly into an attachment object
 * in the session's object store, unless the attachment already holds the requested version.
 * DeployAttach reads the stored Version first. It then opens the resource and has
 * _CreateOrModifyAttachment create or update the attachment metadata. Next it streams the bytes
 * into the attachment data property, and last it writes the new version. Every store call goes
 * through the ObjectDataManager of the session given to the constructor.
 */
using System;
using System.Reflection;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.AttachDeployer
{
    /// <summary>
    /// Класс для развертывания файла во JalmeZo из любого манифеста вызывающей сборки.
    /// </summary>
    public class AttachFromResourceDeployer
    {
        private ISession _Session;
        /// <summary>
        /// Prefix joined as is to every resourceName, so it must end with its own separator:
        /// "App.Files." plus "form.docx" looks up "App.Files.form.docx".
        /// </summary>
        private String _BaseResourceName;

        public AttachFromResourceDeployer(ISession session, String baseResourceName)
        {
            _Session = session;
            _BaseResourceName = baseResourceName;
        }

        /// <summary>
        /// Version is written only after the data stream is closed, so if the copy throws, the old
        /// version stays and the next call with the same version deploys again.
        /// </summary>
        public void DeployAttach(DS.OID parentObjectForFile, String resourceName, DS.OID fileAttachedOID, Int32 version)
        {
            // Stays -1 when the attachment is missing or when the first returned property isn't
            // tagged Version; any other requested version then goes on to a full deploy.
            Int32 attachVersion = -1;
            IObjectDataManager objectDataManager = _Session.ObjectDataManager;

            if (objectDataManager.GetExistance(fileAttachedOID))
            {
                DS.ObjectProperty[] props = objectDataManager.GetProperties(fileAttachedOID, new DS.TPropertyTag[] { ApplicationServer.VersionControl.Schema.PropertyTags.Version });
                if (DS.TPropertyTagExtensions.IsEquals(props[0].PropertyTag, ApplicationServer.VersionControl.Schema.PropertyTags.Version))
                    attachVersion = props[0].Value.GetlVal();
            }

            if (attachVersion == version)
                return;

            /// соединение с потоком ресурса и получение его длины. 
            using (StreamEx resourceStream = new StreamExWrapper(Assembly.GetCallingAssembly().GetManifestResourceStream(_BaseResourceName + resourceName)))
            {
                // The metadata is created or updated after this point and before the binary stream
                // is opened, so an object with fileAttachedOID exists when its data property is
                // written.
                Int64 resourceLength = resourceStream.Length;

                /// создание или модификация присоединенного файла метаданных. 
                _CreateOrModifyAttachment(parentObjectForFile, resourceName, fileAttachedOID);

                /// запись в поток. 
                using (Stream attachStream = StreamAccessOptimizer.WrapStream(objectDataManager.UpdateBinaryStream(fileAttachedOID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite)))
                {
                    StreamCopy.Perform(resourceStream, attachStream, 131072);
                    // Fixes the stored length at the resource length: if the stored data was 10
                    // 000 bytes and the resource is 6 000, the data now ends at byte 6 000.
                    attachStream.SetLength(resourceLength);
                }
            }

            /// записывает новою версию ресурса.
            objectDataManager.SetProperties(fileAttachedOID, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(version, ApplicationServer.VersionControl.Schema.PropertyTags.Version) });
        }

        private void _CreateOrModifyAttachment(DS.OID parentObjectForFile, String resourceName, DS.OID fileAttachedOID)
        {
            // Path.GetExtension keeps the leading dot, so "form.docx" stores ".docx", and a name
            // without a dot stores an empty extension.
            DS.ObjectProperty[] properties = new DS.ObjectProperty[]{ 
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID), 
				ObjectPropertyBuilder.Create(resourceName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName), 
				ObjectPropertyBuilder.Create(1, Attachment.PR_ATTACH_METHOD), 
				ObjectPropertyBuilder.Create(resourceName, Attachment.PR_ATTACH_LONG_FILENAME), 
				ObjectPropertyBuilder.Create(resourceName, Attachment.PR_ATTACH_FILENAME), 
				ObjectPropertyBuilder.Create(Path.GetExtension(resourceName), Attachment.PR_ATTACH_EXTENSION) 
			};

            // An existing attachment only gets its metadata overwritten; otherwise it is created
            // as a child of parentObjectForFile under PR_MESSAGE_ATTACHMENTS with exactly the
            // given OID.
            if (_Session.ObjectDataManager.GetExistance(fileAttachedOID))
                _Session.ObjectDataManager.SetProperties(fileAttachedOID, properties);
            else
                _Session.ObjectDataManager.CreateObjectWithOID(parentObjectForFile, Message.PR_MESSAGE_ATTACHMENTS, fileAttachedOID, properties);
        }
    }
}
