/*
 * Creates a document in a destination folder for a file on disk, with the file's bytes stored in
 * an attachment under it, or rewrites the bytes of an existing attachment. CreateDocument gets the
 * category, the category name and the metadata flag from a DocumentCategoryDetector built on first
 * use. It then creates the document, and _CreateAttach creates the attachment and passes it to
 * UpdateFile to stream the file in. The document, the attachment and the data are written in one
 * transaction, which is committed only after the data write.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.FileImport.Plugin.Schema.FileDetails;
using OID = DS.OID;
using Attributes = Dravodor.JalmeZo.FileImport.Plugin.Schema.FileDetails.Attributes;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
	class Document
	{
		/// <summary>
		/// The display name is made of the category name, the user's display name in parentheses,
		/// the current local time and the file name. For example, category "Contract", user "clerk"
		/// and file "a.pdf" give "Contract (clerk) &lt;time&gt; - a.pdf".
		/// </summary>
		public const string DISPLAY_NAME_PATTERN = "{0} ({1}) {2} - {3}";

		private ISession _Session;
		/// <summary>
		/// Built on the first CreateDocument call from that call's folder, then reused for every
		/// later call, whatever folder those calls pass.
		/// </summary>
		private DocumentCategoryDetector _Detector;
	
		public Document(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Failures while creating the attachment, writing its data or committing are rethrown as a
		/// JalmeZoException with Resource.TimeOutError. Earlier failures, such as in category
		/// detection or in the document's CreateObject, propagate unchanged.
		/// </summary>
		public OID CreateDocument(OID parentFolder, FileInfo fileInfo)
		{
			if (_Detector == null)
				_Detector = new DocumentCategoryDetector(_Session, parentFolder);
			
			//properties for document
			List<ObjectProperty> propsForDocument = new List<ObjectProperty>();
			propsForDocument.Add(ObjectPropertyBuilder.Create(_Detector.DocumentCategory, PropertyTags.ObjectCategoryOID));
			string userName = _Session.ObjectDataManager.GetObjectDisplayName(_Session.AccessControlManager.CurrentUserOID);
			string fileName = Path.GetFileName(fileInfo.FullName);
			string displayName = string.Format(DISPLAY_NAME_PATTERN, _Detector.DocumentCategoryName, userName, DateTime.Now, fileName);
			propsForDocument.Add(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));
			
			// The commit below runs only when BeginTransactionIfNotExist returned an object; when
			// it returns null, nothing here commits.
			using (ITransaction transaction = _Session.TransactionManager.BeginTransactionIfNotExist())
			{
				if (_Detector.ImportExtendedProperties)
					_AddExtendedProperties(fileInfo.FullName, propsForDocument);
				
				OID document = _Session.ObjectDataManager.CreateObject(parentFolder, MessagesFolder.PR_CONTAINER_CONTENTS, propsForDocument.ToArray());
				try
				{
					_CreateAttach(document, fileInfo.FullName);
					if (transaction != null)
						transaction.Commit();
				}
				catch (Exception ex)
				{
					throw new JalmeZoException(Resource.TimeOutError, ex);						
				}
				return document;
			}
		}

		/// <summary>
		/// Adds a property only for shell metadata values that are not null, empty or whitespace,
		/// so no blank attribute is stored.
		/// </summary>
		private void _AddExtendedProperties(string fileName, List<ObjectProperty> propsForDocument)
		{
			ShellFileInfo shellInfo = new ShellFileInfo(fileName);
			//add only specified 
			if (!string.IsNullOrWhiteSpace(shellInfo.Authors))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Authors, Attributes.FileAuthor.Tag));

			if (!string.IsNullOrWhiteSpace(shellInfo.Categories))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Categories, Attributes.FileGroup.Tag));

			if (!string.IsNullOrWhiteSpace(shellInfo.Comments))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Comments, Attributes.FileNotes.Tag));

			if (!string.IsNullOrWhiteSpace(shellInfo.Company))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Company, Attributes.FileOrganization.Tag));

			if (!string.IsNullOrWhiteSpace(shellInfo.Subject))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Subject, Attributes.FileSubject.Tag));

			if (!string.IsNullOrWhiteSpace(shellInfo.Tags))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Tags, Attributes.FileTags.Tag));

			if (!string.IsNullOrWhiteSpace(shellInfo.Title))
				propsForDocument.Add(ObjectPropertyBuilder.Create(shellInfo.Title, Attributes.FileTitle.Tag));
		}

		private void _CreateAttach(OID parentDocument, string fileName)
		{
			string shortFileName = Path.GetFileName(fileName);
			
			//properies for attachment
			List<ObjectProperty> propsForAttach = new List<ObjectProperty>();
			propsForAttach.Add(ObjectPropertyBuilder.Create(Attachment.CategoryOID, PropertyTags.ObjectCategoryOID));
			propsForAttach.Add(ObjectPropertyBuilder.Create(shortFileName, Attachment.PR_ATTACH_FILENAME));
			propsForAttach.Add(ObjectPropertyBuilder.Create(shortFileName, Attachment.PR_ATTACH_LONG_FILENAME));
			propsForAttach.Add(ObjectPropertyBuilder.Create(1, Attachment.PR_ATTACH_METHOD));
			// Path.GetExtension keeps the dot and returns an empty string when there is no
			// extension, so "a.pdf" stores ".pdf" and "README" stores no extension property.
			string ext = Path.GetExtension(fileName);
			if (!string.IsNullOrWhiteSpace(ext))
				propsForAttach.Add(ObjectPropertyBuilder.Create(ext, Attachment.PR_ATTACH_EXTENSION));
			propsForAttach.Add(ObjectPropertyBuilder.Create(1, Attachment.PR_ATTACH_METHOD));
			OID attach = _Session.ObjectDataManager.CreateObject(parentDocument, Message.PR_MESSAGE_ATTACHMENTS, propsForAttach.ToArray());
			
			UpdateFile(attach, fileName);			
		}

		/// <summary>
		/// Also called directly for attachments that FileUpdater found stale. Errors from opening
		/// the file, such as UnauthorizedAccessException, reach the caller.
		/// </summary>
		public void UpdateFile(OID fileToUpdateID, string fullFileName)
		{
			//write BIN property
			// CreateAndReadWrite: the attachment _CreateAttach has just made has no data yet, which ReadAndWrite refuses (PropertyNotExist).
			using (StreamEx streamEx = _Session.ObjectDataManager.UpdateBinaryStream(fileToUpdateID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
			{
				using (FileStream fsStream = File.OpenRead(fullFileName))
				{
					// Copies the file in 262144-byte chunks, then sets the length to the end
					// position so that a shorter replacement leaves no old bytes past its end.
					StreamCopy.Perform(fsStream, streamEx, 262144);
					streamEx.SetLength(streamEx.Position);
				}
			}
		}
	}
}
