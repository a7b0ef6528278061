using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace BrimeTro.Express.Plugin
{
	/// <summary>
	/// Encapsulates the special cache folder for the documents of the Inbox mailbox.
	/// </summary>
	internal class DocumentCacheFolderIncoming : DocumentCacheFolder
	{
		public const string INBOX_FOLDER = "Inbox";

		private IXMLLoader _XMLLoader;

		public DocumentCacheFolderIncoming(IXMLLoader xmlLoader) : base(INBOX_FOLDER)
		{
			_XMLLoader = xmlLoader ?? throw new ArgumentNullException("xmlLoader");
		}

		/// <summary>
		/// Finds or creates the attachment's cache folder and its files subfolder. It loads the
		/// cached XML document only when the file is already there.
		/// </summary>
		public CachedDocumentInfo GetCachedDocumentInfo(IAttach attach)
		{
			string obtelixFolderPath = _GetOBTELIXFolder();

			OID attachID = attach.ID;

			CachedDocumentInfo info = new CachedDocumentInfo();

			string documentCacheDir;
			// The folder is keyed by attachment ID under the OBTELIX folder. The creation time is
			// needed only when the folder is first made.
			if (!_DocumentCacheFolderExists(obtelixFolderPath, attachID, out documentCacheDir))
			{
				documentCacheDir = _CreateDocumentCacheFolder(obtelixFolderPath, attachID, attach.CreationTime);
			}

			// Save the cache folder
			info.Folder = documentCacheDir;

			// Check if files folder exists and create it
			info.FolderForFiles = Path.Combine(documentCacheDir, FILES_DIR_NAME);
			// Ensures the files subfolder exists even for a folder reused from an earlier run.
			if (!Directory.Exists(info.FolderForFiles))
			{
				Directory.CreateDirectory(info.FolderForFiles);
			}

			// The XML name is derived from the attachment ID, so each attachment has exactly one
			// cached package.
			string xmlFileName = string.Format("{0}.xml", attachID.ToStringRepresentation());
			string xmlFileNameFull = Path.Combine(documentCacheDir, xmlFileName);

			info.FileName = xmlFileName;
			info.FileNameFull = xmlFileNameFull;

			// Check whether the message in the message cache exists in the cache
			if (File.Exists(xmlFileNameFull))
			{
				info.XMLFileFound = true;

				// Load the JalmeZo package
				ProgressCallback2Stub progressStub = new ProgressCallback2Stub();
				// When the file is missing, Document stays unset and XMLFileFound stays false.
				// Callers must check the flag before using Document.
				IDocument doc = this._XMLLoader.LoadFromFile(xmlFileNameFull, false, progressStub);

				// The XML file object is in the folder cache
				info.Document = doc;
			}

			return info;
		}


		/// <summary>
		/// The function removes the cache for the specified message regardless of whether
		/// the message is already in the cache or not.
		/// </summary>
		/// <param name="attach">The document which should be removed from the cache.</param>
		public void ClearCachedDocument(IAttach attach)
		{
			string obtelixFolderPath = _GetOBTELIXFolder();

			OID attachID = attach.ID;

			string documentCacheDir;
			if (_DocumentCacheFolderExists(obtelixFolderPath, attachID, out documentCacheDir))
			{
				// Deletes recursively, taking the cached XML and the files subfolder with it.
				Directory.Delete(documentCacheDir, true);
			}
		}
	}
}
