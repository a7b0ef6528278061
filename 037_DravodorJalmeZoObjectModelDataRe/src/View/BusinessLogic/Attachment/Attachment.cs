/*
 * Presents an attachment object to the desktop user by copying its binary data into a fresh
 * temporary folder, launching the program that handles the file, and writing edits back when the
 * file changes on disk. CreateFileInTempDirectory writes the copy and records its UTC last-write
 * time as a baseline. FileOnDiskModified and Dirty compare the file against that baseline.
 * SyncStreamToObjectHolder, called by Save, copies changed bytes back into the object and resets
 * the baseline. Open also handles the server-side object lock and can instead show a form for
 * embedded objects or non-attachment objects. Dispose deletes the temporary folder unless
 * DeleteFileOnDispose was turned off.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.FUIS.Shell;
using Attachment_Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// These attributes expose the class to COM clients through late-bound IDispatch calls.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class Attachment : Data.BusinessLogic.Attachment.BaseAttachment, IAttachment
    {
        /// <summary>
        /// An empty value means no temporary copy exists. CreateFileInTempDirectory sets it,
        /// SetFileName renames the file it points to, and _RemoveOpenedFile clears it.
        /// </summary>
        private string _OpenedFilePath = string.Empty;
        private Process _OpenedProcess = null;
        private Image _SmallImage = null;
        private Image _LargeImage = null;
        /// <summary>
        /// Holds the UTC last-write time of the temporary file, taken after it was written or last
        /// synced. Null means no baseline exists, which FileOnDiskModified treats as a change.
        /// </summary>
        private DateTime? _LastWriteTime = null;
        internal Attachment(IObjectHolder objectHolder, bool needToDisposeObjectHolder, 
            IFormManager formManager, IForm parentForm)
            : base(objectHolder, needToDisposeObjectHolder)
        {
            _FormManager = formManager;
            _ParentForm = parentForm;
        }

        /// <summary>
        /// The getter compares the file's current UTC write time with the recorded baseline. The
        /// setter ignores its value and stamps the file with the current time, so later reads
        /// report a change. The setter needs a non-empty OpenedFilePath.
        /// </summary>
        internal bool FileOnDiskModified
        {
            get
            {
                if (!string.IsNullOrEmpty(OpenedFilePath))
                {
                    DateTime lastWriteTime = File.GetLastWriteTimeUtc(OpenedFilePath);
                    if (_LastWriteTime == null) return true;
                    return (lastWriteTime != _LastWriteTime);
                }
                return false;
            }
            set
            {
                File.SetLastWriteTimeUtc(OpenedFilePath, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Falls back from the long file name to the holder's display name, then to the short file
        /// name. For example, an empty LongFileName with display name "Report.pdf" yields the
        /// normalized "Report.pdf".
        /// </summary>
        private string _GetCurrentFileName()
        {
            string fileName = LongFileName;
            if (string.IsNullOrEmpty(fileName))
                fileName = _ObjectHolder.DisplayName;
            if (string.IsNullOrEmpty(fileName))
                fileName = ShortFileName;
            fileName = Dravodor.FUIS.Util.FilePathNormalizer.NormalizePath(fileName);
            return fileName;
        }

        public override string ToString()
        {
            return _ObjectHolder.ToString();
        }

        /// <summary>
        /// When a temporary copy exists, it is renamed inside its own folder using only the
        /// file-name part of filePath. For example, "C:\T\x\a.doc" with filePath "D:\b.docx"
        /// becomes "C:\T\x\b.docx". The cached icons are cleared because they depend on the
        /// extension.
        /// </summary>
        public override void SetFileName(string filePath)
        {
            if (!string.IsNullOrEmpty(OpenedFilePath))
            {
                string directorytName = Path.GetDirectoryName(OpenedFilePath);
                string fileName = Path.GetFileName(filePath);
                string newPath = Path.Combine(directorytName, fileName);
                File.Move(OpenedFilePath, newPath);
                OpenedFilePath = newPath;
            }
            base.SetFileName(filePath);
            _ClearImages();
        }

        /// <summary>
        /// Going through the property setters leaves both caches null, so the next getter call
        /// rebuilds them.
        /// </summary>
        private void _ClearImages()
        {
            if (SmallImage != null) SmallImage.Dispose();
            SmallImage = null;
            if (LargeImage != null) LargeImage.Dispose();
            LargeImage = null;
        }

        public Process OpenedProcess
        {
            get 
            {
                return _OpenedProcess;
            }
        }

        public string OpenedFilePath
        {
            get { return _OpenedFilePath; }
            private set { _OpenedFilePath = value; }
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                // Skips the base setter when the value is unchanged.
                if (value == base.ReadOnly) return;
                base.ReadOnly = value;
            }
        }

        private bool _Locked = false;
        public bool Locked
        {
            get
            {
                return _Locked;
            }
            set
            {
                _Locked = value;
            }
        }

        /// <summary>
        /// Unlocks only when this instance took the lock, the file is not open in a program, there
        /// are no unsaved edits, and the server reports the lock as held by the current act-as
        /// user. A failed unlock is swallowed and leaves _Locked true.
        /// </summary>
        private void _ReleaseLock(bool attachDirty)
        {
            DS.OID lockingUserId;
            if (_Locked && !Opened && !attachDirty && _ObjectHolder.Session.ObjectDataManager.TryGetLockObjectInfo(_ObjectHolder.Id,
                out lockingUserId) && OID.Equals(lockingUserId, _ObjectHolder.Session.ActAsUserOID))
            {
                try
                {
                    _ObjectHolder.Session.ObjectDataManager.UnlockObject(_ObjectHolder.Id);
                    _Locked = false;
                }
                catch { 
                }
            }
        }

        public override bool Dirty
        {
            get
            {
                // Edits made on disk count as changes only while the attachment is writable.
                return ((!ReadOnly && FileOnDiskModified) ||
                    base.Dirty);
            }
        }

        /// <summary>
        /// Reports whether a program still uses the temporary file. A tracked process answers
        /// directly. Otherwise the file is opened for writing with no sharing allowed.
        /// </summary>
        public bool Opened
        {
            get
            {
                if (string.IsNullOrEmpty(OpenedFilePath)) return false;
                try
                {
                    if (OpenedProcess != null)
                    {
                        // An exited process returns false at once, without probing the file.
                        return !OpenedProcess.HasExited;
                    }
                }
                catch { }
                try
                {
                    // Success means no other program holds the file.
                    using (File.Open(OpenedFilePath, FileMode.Open, FileAccess.Write)){
                        return false;
                    }
                }
                catch (IOException)
                {
                    // A sharing violation surfaces as an IOException and is read as "still open".
                    return true;
                } catch (UnauthorizedAccessException)
                {
                    // A read-only attribute or an access denial gives this exception, and it is
                    // read as "not open".
                    return false;
                }
            }
        }

        /// <summary>
        /// Picks the icon lazily and caches it. Embedded-object attachments, whose attach method is
        /// neither ByValue nor ByReference, use the category icon of the attached object. Objects
        /// that are not attachments use their own category icon. Anything else, or a failed lookup,
        /// uses the shell icon for the file extension.
        /// </summary>
        public System.Drawing.Image SmallImage
        {
            get
            {
                if (_SmallImage == null)
                {
                    System.Drawing.Icon icon = null;
                    if (IsAttachmentCategory && (AttachMethod != AttachMethod.ByValue && AttachMethod != AttachMethod.ByReference))
                    {
                        IObjectPropertyHolder attachDataObjHolder = _ObjectHolder[Attachment_Schema.PR_ATTACH_DATA_OBJ];
                        if (attachDataObjHolder != null && attachDataObjHolder.Exists)
                        {
                            using (IObjectHolder attachedObjectHolder = attachDataObjHolder.OpenObject())
                            {
                                icon = IconManager.GetIcon(IconManager.GetIconIndex(_ObjectHolder.Session, attachedObjectHolder.Category,
                            IconManager.IconTypes.CategoryObject));
                            }
                        }
                    }
                    else if (!IsAttachmentCategory)
                    {
                        icon = IconManager.GetIcon(IconManager.GetIconIndex(_ObjectHolder.Session, _ObjectHolder.Category,
                            IconManager.IconTypes.CategoryObject));
                    }
                    if (icon == null)
                    {
                        icon = Dravodor.FUIS.Shell.IconExtractor.GetIcon(Path.GetExtension(_GetCurrentFileName()), true);
                    }
                    
                    using(Bitmap bitmap = icon.ToBitmap())
                    {
                        // The clone is cached, while the intermediate bitmap is disposed by the
                        // using block.
                        _SmallImage = (Image)IconManager.FixSize(bitmap, new System.Drawing.Size(16,16)).Clone();
                    }
                }
                return _SmallImage;
            }
            protected set
            {
                _SmallImage = value;
            }
        }

        public Image LargeImage
        {
            get
            {
                if (_LargeImage == null)
                {
                    string fileName = _GetCurrentFileName();
                    string extension = Path.GetExtension(fileName);
                    // Always comes from the extension icon, using the extractor with its flag
                    // false; the small image uses true.
                    _LargeImage = Dravodor.FUIS.Shell.IconExtractor.GetIcon(extension, false).ToBitmap();
                }
                return _LargeImage;
            }
            protected set
            {
                _LargeImage = value;
            }
        }

        /// <summary>
        /// For a saved attachment with a saved parent, the file is made read-only when another user
        /// holds the parent's lock.
        /// </summary>
        private void _CheckIsParentLockedAndSetReadonly(string fileName)
        {
            if (base.ObjectHolder != null && !base.ObjectHolder.IsNew)
            {
                IObjectHolder parentOH = base.ObjectHolder.Parent;                
                if (parentOH != null && !parentOH.IsNew)
                {
                    DS.OID lockedUserId;
                    if ( 
                        _ObjectHolder.Session.ObjectDataManager.TryGetLockObjectInfo(
                            parentOH.Id, out lockedUserId) && !OID.Equals( lockedUserId, _ObjectHolder.Session.ActAsUserOID))
                    {
                        _ApplyReadOnly(fileName);
                    }
                }
            }
        }

        private IForm _ParentForm;
        private IFormManager _FormManager;

        /// <summary>
        /// First checks modify rights and whether another user holds the lock. On a foreign lock
        /// the user may cancel, or continue with a read-only copy. Then it takes one of three
        /// paths: a form for an embedded object, a form for the object itself, or a launched
        /// temporary file.
        /// </summary>
        public void Open()
        {
            bool isLockedByAnotherUser = false;
            DS.OID lockedUserId;
            
            IJalmeZoSession session = _ObjectHolder.Session;
            // Only the first result is read, because exactly one OID is passed.
            bool modificationNecessary = session.ObjectDataManager.AccessControlManager.CanIModifyObjects(
                            new DS.OID[] { base.ObjectHolder.Id })[0];

            if (session.ObjectDataManager.TryGetLockObjectInfo(
                            base.ObjectHolder.Id, out lockedUserId)
                            && !OID.Equals(lockedUserId, base.ObjectHolder.Session.ActAsUserOID))
            {
                // The message names the user who holds the lock, resolved from that user's OID.
                if (MessageBox.Show(string.Format(Resources.OpenDocumentReadOnlyText,
                                base.ObjectHolder.Session.GetObjectsDisplayNames(new DS.OID[] { lockedUserId })[0]),
                                Resources.Open, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                {
                    return;
                }
                isLockedByAnotherUser = true;
            }

            DS.OID objectId = OID.Unspecified;

            AttachMethod attachMethod = AttachMethod;
            // An unset attach method is treated as ByValue, so the attachment falls into the file
            // branch.
            if (attachMethod == AttachMethod.None)
            {
                attachMethod = AttachMethod.ByValue;
            }
            if (IsAttachmentCategory && (attachMethod != AttachMethod.ByValue && attachMethod != AttachMethod.ByReference))
            {
                IObjectPropertyHolder attachDataObjHolder = base.ObjectHolder[Attachment_Schema.PR_ATTACH_DATA_OBJ];
                if (attachDataObjHolder != null && attachDataObjHolder.Exists)
                {
                    objectId = attachDataObjHolder.OID;
                }
            }
            else if (!IsAttachmentCategory)
            {
                objectId = base.ObjectHolder.Id;
            }
            else
            {
                // When the attachment is dirty, this returns the existing copy, so unsaved edits
                // on disk are reopened rather than overwritten.
                string filePath = CreateFileInTempDirectory();
                if (ReadOnly)
                {
                    _ApplyReadOnly(filePath);
                }
                // _OpenedFilePath equals filePath at this point, because CreateFileInTempDirectory
                // has just set it.
                _StartProcess(_OpenedFilePath);
                if (base.ObjectHolder != null && !base.ObjectHolder.IsNew) 
                {
                    if (isLockedByAnotherUser) {
                        // Under a foreign lock the object is not locked here; the temporary file
                        // is only made read-only.
                        _ApplyReadOnly(filePath);
                    }
                    else 
                    {
                        try
                        {
                            // A lock is taken only with modify rights. A failed lock is swallowed
                            // and leaves _Locked false, so _ReleaseLock will not try to unlock.
                            if (modificationNecessary) {
                                _ObjectHolder.Session.ObjectDataManager.LockObject(base.ObjectHolder.Id);
                                _Locked = true;
                            }
                        }
                        catch{
                        }
                    }
                }
                return;
            }
            // An embedded-object attachment with no data object, or a missing form manager, opens
            // nothing.
            if (OID.IsEmptyOrUnspecified(objectId))
            {
                return;
            }
            if (_FormManager == null)
            {
                return;
            }

            // The form opens under the attachment's parent holder and the parent form.
            _FormManager.OpenForm(
                base.ObjectHolder.Parent, null, objectId, _ParentForm);
        }

        /// <summary>
        /// Tries a shell launch first. When that throws a Win32Exception, for example because no
        /// association exists, the open command is read from HKEY_CLASSES_ROOT: the extension's
        /// default value gives a class key, and that key's shell\open\command default value gives
        /// the command line. If any step finds nothing, the Open With dialog is shown instead.
        /// </summary>
        private void _StartProcess(string filePath)
        {
            try
            {
                // Any previously tracked process is disposed before it is replaced.
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _OpenedProcess);
                _OpenedProcess = new Process();
                _OpenedProcess.StartInfo.UseShellExecute = true;
                _OpenedProcess.StartInfo.FileName = filePath;
                _OpenedProcess.Start();
            }
            catch(System.ComponentModel.Win32Exception)
            { 
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _OpenedProcess);
                string extension = Path.GetExtension(filePath);
                if(!string.IsNullOrEmpty(extension))
                {
                    using (Microsoft.Win32.RegistryKey extensionKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension))
                    {
                        if(extensionKey != null)
                        {
                            object innerKey = extensionKey.GetValue(null);
                            if(innerKey != null && innerKey is string)
                            {
                                string key = (string)innerKey;
                                if(!string.IsNullOrEmpty(key))
                                {
                                    string subKey = string.Format(@"{0}\shell\open\command", key);
                                    using (Microsoft.Win32.RegistryKey commandKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(subKey))
                                    {
                                        if(commandKey != null)
                                        {
                                            innerKey = commandKey.GetValue(null);
                                            if(innerKey != null && innerKey is string)
                                            {
                                                string innerCommand = (string)innerKey;
                                                if(!string.IsNullOrEmpty(innerCommand))
                                                {
                                                    // The pattern takes a leading double-quoted
                                                    // executable path, or otherwise the first run of
                                                    // non-space characters. For example,
                                                    // "\"C:\App\app.exe\" /n \"%1\"" gives the command
                                                    // "\"C:\App\app.exe\"" with the rest " /n \"%1\"".
                                                    var match = System.Text.RegularExpressions.Regex.Match(
                                                        innerCommand, "^\".*?\"|[^\\s]+");
                                                    if(match != null && !string.IsNullOrEmpty(match.Value))
                                                    {
                                                        string command = match.Value;
                                                        string commandEnd = string.Empty;
                                                        if(command.Length != innerCommand.Length)
                                                        {
                                                            commandEnd = innerCommand.Substring(command.Length, innerCommand.Length - command.Length);
                                                        }
                                                        // The %1 placeholder is replaced with the file path,
                                                        // so the example becomes " /n \"<path>\"". Without a
                                                        // placeholder, the quoted path is appended.
                                                        if(commandEnd.IndexOf("%1") != -1)
                                                        {
                                                            commandEnd = commandEnd.Replace("%1", filePath);
                                                        }
                                                        else
                                                        {
                                                            commandEnd = commandEnd + " \"" + filePath + "\"";
                                                        }
                                                        if(!string.IsNullOrEmpty(command))
                                                        {
                                                            _OpenedProcess = new Process();
                                                            _OpenedProcess.StartInfo = new ProcessStartInfo();
                                                            _OpenedProcess.StartInfo.UseShellExecute = false;
                                                            _OpenedProcess.StartInfo.FileName = command;
                                                            _OpenedProcess.StartInfo.Arguments = commandEnd;
                                                            _OpenedProcess.Start();
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                _StartProcessOpenWith(filePath);
            }
        }

        /// <summary>
        /// Runs the shell's Open With dialog through rundll32, with the path appended unquoted. The
        /// tracked process is rundll32 itself.
        /// </summary>
        private void _StartProcessOpenWith(string filePath)
        {
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _OpenedProcess);
            _OpenedProcess = new Process();
            _OpenedProcess.StartInfo.UseShellExecute = false;
            _OpenedProcess.StartInfo.FileName = "rundll32.exe";
            _OpenedProcess.StartInfo.Arguments = "shell32.dll,OpenAs_RunDLL " + filePath;
            _OpenedProcess.Start();            
        }

        /// <summary>
        /// Acts as a one-way latch: once it is false, the setter ignores any later value. Setting
        /// false and then true leaves it false.
        /// </summary>
        private volatile bool _DeleteFileOnDispose = true;

        internal bool DeleteFileOnDispose
        {
            get
            {
                return _DeleteFileOnDispose;
            }
            set
            {
                if (!_DeleteFileOnDispose) return;
                _DeleteFileOnDispose = value;
            }
        }

        /// <summary>
        /// Deletes the whole folder containing the copy, since each copy gets its own temporary
        /// folder. The read-only attribute is cleared first so the deletion can go ahead.
        /// </summary>
        private void _RemoveOpenedFile()
        {
            try
            {
                if (!string.IsNullOrEmpty(_OpenedFilePath))
                {
                    if (File.Exists(_OpenedFilePath)) _ClearReadOnly(_OpenedFilePath);
                    Directory.Delete(Path.GetDirectoryName(_OpenedFilePath), true);
                }
            }
            catch (Exception)
            {
                // Runs before finally, so _OpenedFilePath still names the folder where the marker
                // file is created.
                _CreateDeleteMarkerFile();
            }
            finally
            {
                // The path is cleared even on failure, so the next CreateFileInTempDirectory
                // builds a new folder.
                _OpenedFilePath = string.Empty;
            }
        }

        private void _CreateDeleteMarkerFile() {
            try
            {
                // An empty file named delete_this_directory.jalmezo is left in the folder that
                // could not be deleted. Any error while creating it is ignored.
                using (FileStream fileStream = File.Create(Path.Combine(Path.GetDirectoryName(_OpenedFilePath), "delete_this_directory.jalmezo")))
                {
                    fileStream.Flush();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When nothing is dirty, any old copy is discarded and a fresh one is written into a new
        /// temporary folder. When something is dirty, the existing path is returned unchanged.
        /// Returns the path and records it as OpenedFilePath.
        /// </summary>
        public string CreateFileInTempDirectory()
        {
            if (!Dirty)
            {
                _RemoveOpenedFile();
            }
            if (!string.IsNullOrEmpty(OpenedFilePath)) return OpenedFilePath;

            string tempDirPath = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "Attach");
            string fileName = _GetCurrentFileName();
            if (!string.IsNullOrEmpty(fileName))
            {
                // Only the file-name part is kept, so directory parts in the stored name cannot
                // lead outside the temporary folder. "." and ".." are rejected.
                fileName = Path.GetFileName(fileName);
                if (fileName == "." || fileName == "..")
                {
                    fileName = string.Empty;
                }
            }
            string newTempFilePath = string.Empty;
            if (!string.IsNullOrEmpty(fileName))
            {
                string extension = Path.GetExtension(fileName);
                newTempFilePath = Path.Combine(tempDirPath, fileName);
                // Paths longer than 260 characters are shortened to the name's first 20 characters
                // plus "..." and the extension. For example, a 40-character
                // "Quarterly_financial_report_draft_v2.docx" becomes
                // "Quarterly_financial_...docx".
                if (newTempFilePath.Length > 260)
                {
                    string shortenFileName = fileName.Substring(0, 20) + "..." + extension;
                    newTempFilePath = Path.Combine(tempDirPath, shortenFileName);
                }
            }
            else
            {
                // A generated .tmp name inside the attachment's own temp folder is used. File.Create
                // below creates and fills it.
                newTempFilePath = Path.Combine(tempDirPath,
                    Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".tmp");
            }


            // File.Create creates or truncates the file. A missing PR_ATTACH_DATA_BIN property
            // throws after the file exists. A property with no value leaves the file empty.
            using (FileStream fileStream = File.Create(newTempFilePath))
            {
                IObjectPropertyHolder attachmentDataHolder = _ObjectHolder[Attachment_Schema.PR_ATTACH_DATA_BIN];
                if (attachmentDataHolder == null)
                {
                    throw new InvalidDataException(string.Format(
                        Resources.AttributeNotFound,
                        "PR_ATTACH_DATA_BIN"));
                }
                if (attachmentDataHolder.Exists)
                {
                    using (Stream attachmentStream =
                        attachmentDataHolder.OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true))
                    {
                        // Copies the stored bytes into the file with a 128 KB buffer.
                        StreamCopy.Perform(attachmentStream, fileStream, 128 * 1024);
                    }
                }
            }
            // The file takes the attachment's modification time in local time, and
            // DateTime.MinValue means none is set. The baseline is then read back in UTC so later
            // comparisons use the same kind of time.
            if (LastModificationTime != System.DateTime.MinValue)
            {
                File.SetLastWriteTime(newTempFilePath, LastModificationTime);
            }
            _LastWriteTime = File.GetLastWriteTimeUtc(newTempFilePath);
            _OpenedFilePath = newTempFilePath;
            return newTempFilePath;
        }

        private void _ApplyReadOnly(string filePath)
        {
            FileAttributes attributes = File.GetAttributes(filePath);
            // Adds the read-only bit and keeps all other attribute bits.
            File.SetAttributes(filePath, attributes | FileAttributes.ReadOnly);
        }

        private void _ClearReadOnly(string filePath)
        {
            FileAttributes attributes = File.GetAttributes(filePath);
            // Removes only the read-only bit.
            File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);         
        }

        /// <summary>
        /// Copies the file into the object only when it has changed since the baseline. The file is
        /// opened read-only and allows other readers. Afterwards the baseline is reset, so the disk
        /// copy stops counting toward Dirty.
        /// </summary>
        public void SyncStreamToObjectHolder()
        {
            if (FileOnDiskModified)
            {
                using (FileStream fileStream = File.Open(OpenedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    base.WriteStreamToAttachment(fileStream);
                }
                _LastWriteTime = File.GetLastWriteTimeUtc(OpenedFilePath);
            }
        }

        public override void Save()
        {
            // Disk edits are pulled in first, so the base save persists them.
            SyncStreamToObjectHolder();
            base.Save();
        }

        /// <summary>
        /// The base class is disposed first. The process, the images and the temporary folder are
        /// released only when disposing, and the folder is kept when DeleteFileOnDispose is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _OpenedProcess);
                if (_SmallImage != null) _SmallImage.Dispose();
                _SmallImage = null;
                if (_LargeImage != null) _LargeImage.Dispose();
                _LargeImage = null;
                if (!DeleteFileOnDispose) return;
                _RemoveOpenedFile();
            }
        }

        ~Attachment()
        {
            // The finalizer goes through the parameterless Dispose, which this class inherits from
            // its base class.
            this.Dispose();
        }
    }
}
