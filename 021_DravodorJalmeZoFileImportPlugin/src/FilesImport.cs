/*
 * Copies a directory tree into a folder hierarchy in the object store. Perform walks the source
 * folder with _Import, and each visible, non-system file that FileUpdater flags either gets a new
 * document or has its attachment data rewritten. When subfolder search is on, each subdirectory is
 * matched to a child folder with the same display name, created if absent, and imported
 * recursively. Dispose sets a volatile stop flag that the walk checks before each folder, file and
 * subdirectory, so another thread can end it early.
 */
using System;
using System.IO;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.FUIS.ActionProgress;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
	public class FilesImport :IDisposable
	{
		private ISession _Session;
		private string _SourceFolder;
		private OID _DestFolder;
		private bool _SearchSubFolders;
		private volatile bool _Stop;
		private Document _Document;

		public FilesImport(ISession session, string sourceFolder, OID destinationFolder, bool searchSubFolders)
		{
			_Session = session;
			_SourceFolder = sourceFolder;
			_DestFolder = destinationFolder;
			_SearchSubFolders = searchSubFolders;
		}

		private void _ImportFile(FileInfo file, OID destinationFolder)
		{
			// One Document, and with it one category detector, is shared by every import and
			// update of this instance.
			if(_Document == null)
				_Document = new Document(_Session);
			
			// Only UnauthorizedAccessException is swallowed, which skips the file; any other
			// exception ends the whole Perform call.
			try
			{
				_Document.CreateDocument(destinationFolder, file);
			}
			catch (UnauthorizedAccessException)
			{
			}
		}
		private void _UpdateFile(OID fileToUpdateID, string fileName)
		{
			if (_Document == null)
				_Document = new Document(_Session);
			
			try
			{
				_Document.UpdateFile(fileToUpdateID, fileName);
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		private OID _CreateSubFolder(OID parentFolder, string folderName)
		{
			//properties for folder
			ObjectProperty folderNameFilter = ObjectPropertyBuilder.Create(folderName, PropertyTags.DisplayName);
			// The first existing child folder that matches the display-name restriction is reused.
			// Only when none matches is a new folder created, with the parent folder's category.
			ContentRestriction cr = new ContentRestriction(65536, PropertyTags.DisplayName, folderNameFilter);
			TableRestriction tr = new TableRestriction(3, new object[] { cr});
			OID[] resultFolders = _Session.ObjectDataManager.GetChildren(new [] { parentFolder }, new [] { Folder.Attributes.Folders.Tag }, tr, true, true);
			if (resultFolders != null && resultFolders.Length != 0)
				return resultFolders[0];
		
			OID parentFolderCategory = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentFolder);
			System.Collections.Generic.List<ObjectProperty> propsForFolder = new System.Collections.Generic.List<ObjectProperty>();
			propsForFolder.Add(ObjectPropertyBuilder.Create(parentFolderCategory, PropertyTags.ObjectCategoryOID));
			propsForFolder.Add(ObjectPropertyBuilder.Create(folderName, PropertyTags.DisplayName));
			return _Session.ObjectDataManager.CreateObject(parentFolder, Folder.Attributes.Folders.Tag, propsForFolder.ToArray());
		}

		private void _Import(string folder, OID destinationFolder, INotificatable actionProgressNotificatable)
		{
			// An UnauthorizedAccessException while listing this directory stops its remaining
			// files and subdirectories, and the parent's loop goes on with its next subdirectory.
			try
			{
				if (_Stop)
					return;
				// A new FileUpdater per directory means each cache holds only attachments from
				// that directory's own destination folder.
				FileUpdater fileUpdater = new FileUpdater(_Session, folder, destinationFolder);
				DirectoryInfo dir = new DirectoryInfo(folder);
				foreach (FileInfo fileInfo in dir.EnumerateFiles())
				{
					if (_Stop)
						return;
					string fullFileName = fileInfo.FullName;
					OID fileID;
					if ((fileInfo.Attributes & FileAttributes.Hidden) == 0 && (fileInfo.Attributes & FileAttributes.System) == 0 && fileUpdater.IsDocumentNeedUpdate(fullFileName, out fileID))
					{
						actionProgressNotificatable.Description = String.Format(Resource.ImportFile, Path.GetFileName(fileInfo.FullName));
						if (fileID.IsEmptyOrUnspecified())
							_ImportFile(fileInfo, destinationFolder);
						else
							_UpdateFile(fileID, fullFileName);
					}
				}

				//do recursive
				if (_SearchSubFolders)
				{
					foreach (DirectoryInfo directory in dir.EnumerateDirectories())
					{
						if (_Stop)
							return;
						OID newDestination = _CreateSubFolder(destinationFolder, directory.Name);
						_Import(directory.FullName, newDestination, actionProgressNotificatable);
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
				//skip directory
			}
		}

		public void Perform(INotificatable actionProgressNotificatable)
		{
			_Import(_SourceFolder, _DestFolder, actionProgressNotificatable);
		}

		public void Dispose()
		{
			_Stop = true;
		}
	}
}
