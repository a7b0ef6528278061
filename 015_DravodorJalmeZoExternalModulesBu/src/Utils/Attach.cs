/*
 * Creates message attachment objects from local files and moves file contents between disk and an
 * attachment's binary data property. The constructor fixes an instance's object ID and base
 * properties (category, display and file names, attach method and extension). GetPropsForCreation
 * adds the optional hidden flag and modification time, CreateAttach or CreateAttaches create the
 * object under a document's attachments, and _UploadBody then streams the file into that object,
 * which must exist first. DownloadAttach reads the stored name and data back and writes them to a
 * file that must resolve inside a given folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;
using OID = DS.OID;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils
{
    public class Attach
    {
        /// <summary>
        /// Base properties are built once in the constructor; GetPropsForCreation copies them, so
        /// the optional properties it adds never build up across calls.
        /// </summary>
        List<ObjectProperty> _Props = new List<ObjectProperty>();
        /// <summary>
        /// Set once here and reused both to create the object and to upload its body, so both steps
        /// target the same attachment.
        /// </summary>
        OID _ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(0);
        string _FileName;

        /// <summary>
        /// Default copy buffer of 0x40000 bytes (262144, i.e. 256 KiB), used wherever no other size
        /// is given.
        /// </summary>
        public const int BUFFER_SIZE = 0x40000;

        public Attach(string fileName)
        {
            BufferSize = BUFFER_SIZE;
            _FileName = fileName;
            // Only the file-name part goes into the name properties, while the full path is kept
            // for reading the file; e.g. "/in/report.pdf" is stored as "report.pdf".
            string fileNameShort = Path.GetFileName(_FileName);

            _Props.Add(ObjectPropertyBuilder.Create(ApplicationServer.Messaging.Schema.Attachment.CategoryOID, PropertyTags.ObjectCategoryOID));
            _Props.Add(ObjectPropertyBuilder.Create(fileNameShort, PropertyTags.DisplayName));
            _Props.Add(ObjectPropertyBuilder.Create(fileNameShort,ApplicationServer.Messaging.Schema. Attachment.PR_ATTACH_FILENAME));
            _Props.Add(ObjectPropertyBuilder.Create(fileNameShort, ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME));
            _Props.Add(ObjectPropertyBuilder.Create((int)1, ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD));

            // The extension property is added only when the extension is non-blank:
            // "/in/report.pdf" adds ".pdf", while "/in/README" adds none.
            string ext = Path.GetExtension(fileName);
            if (!String.IsNullOrWhiteSpace(ext))
            {
                _Props.Add(ObjectPropertyBuilder.Create(ext, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION));
            }
        }

        public Boolean Hidden { get; set; }

        public Boolean StoreModificationDate { get; set; }

        /// <summary>
        /// Copy buffer size used by _UploadBody; the constructor starts it at BUFFER_SIZE.
        /// </summary>
        public Int32 BufferSize { get; set; }

        public OID ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// Builds a new array on each call: the base properties, plus PR_ATTACH_HIDDEN when Hidden
        /// is true, plus the file's last write time, read from disk at call time, when
        /// StoreModificationDate is true.
        /// </summary>
        public ObjectProperty[] GetPropsForCreation()
        {
            List<ObjectProperty> list = new List<ObjectProperty>();
            list.AddRange(_Props);

            if (Hidden)
            {
                list.Add(ObjectPropertyBuilder.Create(true, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN));
            }

            if (StoreModificationDate)
            {
                DateTime modificationTime = File.GetLastWriteTime(_FileName);
                list.Add(ObjectPropertyBuilder.Create(modificationTime, PropertyTags.ObjectModificationTime));
            }

            return list.ToArray();
        }

        /// <summary>
        /// attaches[i] holds the files for parentDocuments[i], and a null or empty group is
        /// skipped. For each group, all objects are created in one CreateObjectsWithOID call, and
        /// the bodies are uploaded only after that.
        /// </summary>
        public static void CreateAttaches(ISession session, OID[] parentDocuments, Attach[][] attaches)
        {
            if (parentDocuments == null || parentDocuments.Length == 0)
            {
                throw new ArgumentException("parentDocuments");
            }

            if (attaches == null || attaches.Length == 0)
            {
                throw new ArgumentException("attaches");
            }

            for (var index = 0; index < parentDocuments.Length; index++)
            {
                var attachment = attaches[index];
                if (attachment == null || attachment.Length == 0)
                {
                    continue;
                }
                // The parent and tag arrays are built to the group's length, so index j of the
                // parent, tag, ID and property arrays all describe file j; three files give three
                // of each.
                var parent = OIDExtensions.CreateArray(parentDocuments[index], attachment.Length);

                List<ObjectProperty[]> allProps = new List<ObjectProperty[]>();
                List<OID> allIDs = new List<OID>();

	            TPropertyTag[] uptags = TPropertyTagExtensions.CreateArray(Message.PR_MESSAGE_ATTACHMENTS, attachment.Length);

                for (int j = 0; j < attachment.Length; j++)
                {
                    var file = attachment[j];
                    allIDs.Add(file.ID);
                    allProps.Add(file.GetPropsForCreation());
                }

                IObjectDataManager obj = session.ObjectDataManager;
                bool[] att = obj.CreateObjectsWithOID(parent, uptags, allIDs.ToArray(), allProps.ToArray());

                // A failure while copying one file stops the loop, leaving the later objects of
                // this group (and any later groups) created but without bodies.
                for (var jndex = 0; jndex < attachment.Length; jndex++)
                {
                    attachment[jndex]._UploadBody(obj);
                }
            }
        }

        /// <summary>
        /// Passes DateTime.MinValue when StoreModificationDate is off, which _UploadFileBody takes
        /// as "set no time"; otherwise the file's last write time is reapplied after the copy.
        /// </summary>
        protected void _UploadBody(IObjectDataManager obj)
        {
            DateTime lastWriteTime = DateTime.MinValue;
            if (StoreModificationDate)
            {
                FileInfo fi = new FileInfo(_FileName);
                lastWriteTime = fi.LastWriteTime;
            }
            _UploadFileBody(obj, ID, _FileName, lastWriteTime, BufferSize);
        }
        /// <summary>
        /// Copies the file into PR_ATTACH_DATA_BIN through StreamCopy.Perform with the given buffer
        /// size, and only after both streams are disposed writes the modification time, unless it
        /// is DateTime.MinValue.
        /// </summary>
        protected static void _UploadFileBody(IObjectDataManager obj, OID attachID, string sourceFileName, DateTime modificationTime, int bufferSize)
        {
            // CreateAndReadWrite replaces any existing body. The attachment object must already exist.
            using (StreamEx attStream = obj.UpdateBinaryStream(attachID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
            {
                using (FileStream sourceStream = File.OpenRead(sourceFileName))
                {
                    StreamCopy.Perform(sourceStream, attStream, bufferSize);
                }
            }

            if (modificationTime != DateTime.MinValue)
            {
                ObjectProperty prop = ObjectPropertyBuilder.Create(modificationTime, PropertyTags.ObjectModificationTime);
                obj.SetProperties(attachID, new ObjectProperty[] { prop });
            }
        }

        /// <summary>
        /// Resolves the session's object data manager and defers to the overload above.
        /// </summary>
        protected static void _UploadFileBody(ISession session, OID attachID, string sourceFileName, DateTime modificationTime, int bufferSize)
        {
            _UploadFileBody(session.ObjectDataManager, attachID, sourceFileName, modificationTime, bufferSize);
        }

        /// <summary>
        /// The public UploadFileBody overloads always stamp the file's last write time on the
        /// attachment, unlike _UploadBody, which does so only when StoreModificationDate is set.
        /// </summary>
        public static void UploadFileBody(ISession session, OID attachID, string sourceFileName, int bufferSize)
        {
            FileInfo fi = new FileInfo(sourceFileName);
            DateTime lastWriteTime = fi.LastWriteTime;
            _UploadFileBody(session, attachID, sourceFileName, lastWriteTime, bufferSize);
        }

        /// <summary>
        /// Uses the default BUFFER_SIZE.
        /// </summary>
        public static void UploadFileBody(ISession session, OID attachID, string sourceFileName)
        {
            UploadFileBody(session, attachID, sourceFileName, BUFFER_SIZE);
        }

        public static void UploadFileBody(IObjectDataManager obj, OID attachID, string sourceFileName, int bufferSize)
        {
            FileInfo fi = new FileInfo(sourceFileName);
            DateTime lastWriteTime = fi.LastWriteTime;
            _UploadFileBody(obj, attachID, sourceFileName, lastWriteTime, bufferSize);
        }
        public static void UploadFileBody(IObjectDataManager obj, OID attachID, string sourceFileName)
        {
            UploadFileBody(obj, attachID, sourceFileName, BUFFER_SIZE);
        }

        /// <summary>
        /// Creates this one object under the document's PR_MESSAGE_ATTACHMENTS using this
        /// instance's ID; when uploadAttachBody is false, the attachment has no data until a later
        /// UploadFileBody call is made for ID.
        /// </summary>
        public void CreateAttach(ISession session, OID documentWhereCreate, Boolean uploadAttachBody)
        {
            ObjectProperty[] props = GetPropsForCreation();
            session.ObjectDataManager.CreateObjectWithOID(documentWhereCreate, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, ID, props);

            if (uploadAttachBody)
            {
                _UploadBody(session.ObjectDataManager);
            }
        }

        /// <summary>
        /// Same steps as the session overload, but against an object data manager passed in
        /// directly.
        /// </summary>
        public void CreateAttach(IObjectDataManager obj, OID documentWhereCreate, Boolean uploadAttachBody)
        {
            ObjectProperty[] props = GetPropsForCreation();
            obj.CreateObjectWithOID(documentWhereCreate, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, ID, props);

            if (uploadAttachBody)
            {
                _UploadBody(obj);
            }
        }

        /// <summary>
        /// Always uploads the body after creating the object.
        /// </summary>
        public void CreateAttach(ISession session, OID documentWhereCreate)
        {
            CreateAttach(session, documentWhereCreate, true);
        }

        public static string DownloadAttach(ISession session, OID attachID, string destinationFolderPath, string downloadFileName, int blockSize)
        {
            return DownloadAttach(session.ObjectDataManager, attachID, destinationFolderPath, downloadFileName, blockSize);
        }

        /// <summary>
        /// Reads the long file name and the data in one GetProperties call, then reads props[0] as
        /// the name and props[1] as the data, relying on results coming back in the requested
        /// order.
        /// </summary>
        public static string DownloadAttach(IObjectDataManager obj, OID attachID, string destinationFolderPath, string downloadFileName, int blockSize)
        {
            const int ecNotFound = -2147220731;

            ObjectProperty[] props = obj.GetProperties(attachID, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN });

            // A missing result or an unnamed attachment throws before any file is touched.
            if (props == null || props.Length == 0 || !props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
            {
                throw new ApplicationException(String.Format("Attach {0} not exists or has no name",attachID.ToStringRepresentation()));
            }

            // A non-blank downloadFileName replaces the stored name: stored "a.txt" with override
            // "b.txt" writes "b.txt", while an empty or whitespace override keeps "a.txt".
            string orgFileName = props[0].Value.GetstrVal();
            if (!String.IsNullOrWhiteSpace(downloadFileName))
            {
                orgFileName = downloadFileName;
            }

            // Path.Combine returns the name alone when it is an absolute path, so the check that
            // follows is what rejects names leading into other folders.
            string destFilePath = Path.Combine(destinationFolderPath, orgFileName); 
            // Runs before any file is created, so a name such as "../x.txt" throws and nothing is
            // written.
            _EnsureInsideFolder(destinationFolderPath, destFilePath);

            Byte[] data = new Byte[0];
            // If props[1] doesn't hold the data inline, the value is inspected: an error value
            // with code ecNotFound leads to reading the data through a binary stream, and any
            // other result produces an empty file.
            if (!props[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN))
            {
                Boolean isEmpty = props[1].Value.Discriminator == DS.ptError.ConstVal && props[1].Value.GetlErr() == ecNotFound;
                if (isEmpty)
                {
                    // A blockSize of zero or less falls back to BUFFER_SIZE: 0 gives 262144, while
                    // 4096 stays 4096.
                    int bufSize = BUFFER_SIZE;
                    if (blockSize > 0)
                    {
                        bufSize = blockSize;
                    }

                    // The destination file is created before the stream is opened, so a
                    // PropertyNotExist, which is swallowed, leaves an empty file; any other
                    // exception propagates with the file already created.
                    using (FileStream fileStream = File.Create(destFilePath))
                    {
						try
						{
							using (var stream = obj.UpdateBinaryStream(attachID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read).WrapStream())
							{
								StreamCopy.Perform(stream, fileStream, bufSize);
							}
						}
						catch(PropertyNotExist)
						{
						}
                    }
                }
                else
                {
                    // Creating and disposing at once leaves a zero-length file at destFilePath.
                    using (File.Create(destFilePath))
                    {
                    }
                }
            }
            else
            {
                // Inline data is written in one call, which replaces any existing file at that
                // path.
                data = props[1].Value.GetbinVal();
                File.WriteAllBytes(destFilePath, data);
            }

            return destFilePath;
        }

        /// <summary>
        /// Compares fully resolved paths; a null or empty folder is taken as the current directory,
        /// and the prefix test ignores case.
        /// </summary>
        private static void _EnsureInsideFolder(string folderPath, string filePath)
        {
            string baseFull = Path.GetFullPath(String.IsNullOrEmpty(folderPath) ? "." : folderPath);
            // The trailing separator stops a folder that merely shares a prefix from matching:
            // base "/out/" doesn't match "/out2/a.txt".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }

            string fileFull = Path.GetFullPath(filePath);
            if (!fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApplicationException(String.Format("File name '{0}' points outside of folder '{1}'", filePath, folderPath));
            }
        }
    }
}
