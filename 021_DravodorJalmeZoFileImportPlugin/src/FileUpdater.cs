/*
 * Decides for each file in one source folder whether it needs a new document, a data update or
 * nothing. On first use it loads every document in the destination folder in portions of 50,
 * fetches the long file names and modification times of their attachments, and keys them by file
 * name. IsDocumentNeedUpdate then compares the file's last write time with the cached time.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
	public class FileUpdater
	{
		private ISession _Session;
		private string _SourceFolder;
		private OID _DestinationFolder;
		private const int PORTION_LENGTH = 50;
		//key is file name, if there's several identical filenames only the last one is kept
		private Dictionary<string, FileData> _FileNameToInfo;

		public FileUpdater(ISession session, string sourceFolder, OID destinationFolder)
		{
			_Session = session;
			_SourceFolder = sourceFolder;
			_DestinationFolder = destinationFolder;
		}

		/// <summary>
		/// properties[i] belongs to docAttachments[i]. Tags are checked by position before their
		/// values are read, and an attachment that lacks a non-blank name or a modification time is
		/// left out of the cache.
		/// </summary>
		private void _ProcessCache(OID[] documents)
		{
			OID[] docAttachments = _Session.ObjectDataManager.GetChildren(documents, new [] { ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag }, default(TableRestriction), true, true);
			if (docAttachments == null || docAttachments.Length == 0)
				return;
			ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(docAttachments, new [] { Attachment.PR_ATTACH_LONG_FILENAME, PropertyTags.ObjectModificationTime});
			for (int i = 0; i < properties.Length; i++)
			{
				ObjectProperty[] attachmentProps = properties[i];
				if (attachmentProps != null)
				{
					string fileName = null;
					DateTime modifyTime = DateTime.MinValue;
					if (attachmentProps[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
						fileName = attachmentProps[0].Value.GetstrVal();
					if (attachmentProps[1].PropertyTag.IsEquals(PropertyTags.ObjectModificationTime))
						modifyTime = DateTime.FromFileTime(attachmentProps[1].Value.GettVal()).ToLocalTime();
					if (!string.IsNullOrWhiteSpace(fileName) && modifyTime != DateTime.MinValue)
					{
						FileData fileData = new FileData(fileName, docAttachments[i], modifyTime);
						_FileNameToInfo[fileName] = fileData;
					}
				}
			}
		}
 
		private void _LoadFilesCache()
		{
			if (_FileNameToInfo != null)
				return;
						
			// Names are compared case-insensitively under the current culture, so "A.PDF" and
			// "a.pdf" share one entry.
			_FileNameToInfo = new Dictionary<string, FileData>(StringComparer.CurrentCultureIgnoreCase);
			OID[] docs = _Session.ObjectDataManager.GetChildren(_DestinationFolder, Folder.Attributes.Documents.Tag);
			if (docs == null || docs.Length == 0)
				return;
			List<OID> portion = new List<OID>();
			foreach (OID doc in docs)
			{
				portion.Add(doc);
				if (portion.Count >= PORTION_LENGTH)
				{
					_ProcessCache(portion.ToArray());
					portion.Clear();
				}
			}
			if (portion.Count > 0)
				_ProcessCache(portion.ToArray());
		}

		/// <summary>
		/// Returns true with an unspecified fileID when no cached attachment has this short name,
		/// meaning a document must be created. Returns true with the attachment OID when the file
		/// was written later than the stored time, meaning an update; for example, stored 10:00 and
		/// on disk 10:05. Otherwise returns false.
		/// </summary>
		public bool IsDocumentNeedUpdate(string fileName, out OID fileID)
		{
			fileID = ApplicationServer.Converters.OID.Unspecified;
			_LoadFilesCache();
			string fileNameShort = Path.GetFileName(fileName);
			FileData fileData;
			if (!_FileNameToInfo.TryGetValue(fileNameShort, out fileData))
				return true;
			//in db stored only local time
			FileInfo fileInfo = new FileInfo(fileName);
			if (fileInfo.LastWriteTime > fileData.ModificationTime)
			{
				fileID = fileData.FileID;
				return true;
			}
			return false;
		}
	}
}
