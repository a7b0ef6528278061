/*
 * Finds, once per instance, the category that new documents in a folder should get: the category
 * contained by the PR_CONTAINER_CONTENTS attribute of the folder's category. Each public property
 * runs _DetectProps first. The first successful run queries the server and caches the OID, the
 * display name and the extended-properties flag; later accesses return the cached values.
 */
using System;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using static Dravodor.JalmeZo.FileImport.Plugin.Schema.FileDetails;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
	public class DocumentCategoryDetector
	{
		private ISession _Session;
		private OID _DocumentCategory;
		private OID _Folder;
		private bool _ImportExtendedProperties;
		private string _DocumentCategoryName;

		public DocumentCategoryDetector(ISession session, OID folder)
		{
			_Session = session;
			_Folder = folder;
		}

		public bool ImportExtendedProperties
		{
			get
			{
				_DetectProps();
				return _ImportExtendedProperties;
			}
		}

		public string DocumentCategoryName
		{
			get
			{
				_DetectProps();
				return _DocumentCategoryName;
			}
		}

		public OID DocumentCategory
		{
			get
			{
				_DetectProps();
				return _DocumentCategory;
			}
		}

		private void _DetectProps()
		{
			// An empty OID marks "not yet detected". _DocumentCategory is set only after the
			// abstract check, so a failed detection is retried, and throws again, on the next
			// property access.
			if (_DocumentCategory.IsEmptyOrUnspecified())
			{
				OID parentFolderCategory = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(_Folder);
				//get "PR_CONTAINER_CONTENTS" and extention "Attributes"
				 AttributeDescription[][] descriptions = _Session.ObjectDataManager.CategoriesManager.GetAttributeDescriptionFromPropertyIds(new[] { parentFolderCategory },
					 new[] { new[] { MessagesFolder.PR_CONTAINER_CONTENTS.Id } }, AttributeDescription.Fields.Tag|AttributeDescription.Fields.ContainedCategoryOID);
				// If any level of the returned description array is missing, detection ends with
				// AttributeDocumentsNotFound.
				if (descriptions == null || descriptions.Length == 0 || descriptions[0] == null || descriptions[0].Length == 0 || descriptions[0][0] == null)
					throw new ApplicationException(Resource.AttributeDocumentsNotFound);
				//"PR_CONTAINER_CONTENTS" has child extension, that returns documents		
				OID documentOID = descriptions[0][0].ContainedCategoryOID;
				
				CategoryDescription[] categoryDescriptions = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new [] { documentOID }, 
					CategoryDescription.Fields.Abstract|CategoryDescription.Fields.DisplayName|CategoryDescription.Fields.CategoryOID, 
					AttributeDescription.Fields.Tag|AttributeDescription.Fields.ContainedCategoryOID, true);
				_DocumentCategoryName = categoryDescriptions[0].DisplayName;
				if (categoryDescriptions[0].Abstract)
					throw new ApplicationException(String.Format(Resource.CategoryIsAbstract, _DocumentCategoryName));

				_DocumentCategory = documentOID;
				// Shell metadata is copied only when the detected category is, or inherits from,
				// Category.ID.
				_ImportExtendedProperties = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(_DocumentCategory, Category.ID);
			}
		}
	}
}
