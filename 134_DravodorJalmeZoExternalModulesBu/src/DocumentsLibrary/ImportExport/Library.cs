/*
 * Describes a library object as an export feed: its children, its dependencies and how it is
 * exported. _GetChildObjects reads the library's dictionaries, document types and top-level
 * folders and registers them in ChildObjects. It walks every folder recursively to add its views,
 * filters and nested folders. _GetDependsOn registers the library's own category and its two base
 * categories as Category feeds. The remaining overrides return two category-and-attribute name
 * entries, ExportMethod.Object and a flag set without parent objects.
 */
using System;
using System.Collections.Generic;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using BS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Export library.
	/// </summary>
	internal class Library : BaseDependenceFeed
	{
		/// <summary>
		/// Create new instance of library.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="host">Export host.</param>
		/// <param name="libraryOID">Library object ID.</param>
		public Library(DS.OID libraryOID, ApplicationServer.ISession session, IExportHost host)
			: base(libraryOID,session,host)
		{}

		/// <summary>
		/// <see cref="BaseDependenceFeed._GetChildObjects"/>
		/// </summary>
		protected override void _GetChildObjects()
		{
			DS.ObjectProperty[] libraryProperties = _Session.ObjectDataManager.GetProperties(ID,
						new DS.TPropertyTag[]
					{
						BS.Attributes.Dictionaries.Tag,
						BS.Attributes.DocumentTypes.Tag,
						BS.Attributes.Folders.Tag
					});

			// Each slot is used only when the returned tag matches the one requested at that
			// index; indexes 0, 1 and 2 follow the order of the tags above.
			if (Converters.PropertyTag.Equals(libraryProperties[0].PropertyTag, BS.Attributes.Dictionaries.Tag))
			{
				// Dictionaries become Dictionary feeds and document types become Category feeds,
				// each keyed by its OID, so repeated OIDs collapse into one entry.
				foreach (DS.OID dictOID in libraryProperties[0].Value.GetMVoidVal())
				{
					Dictionary dict = new Dictionary(dictOID, _Session, _Host);
					ChildObjects[dictOID] = dict;
				}
			}
			if (Converters.PropertyTag.Equals(libraryProperties[1].PropertyTag, BS.Attributes.DocumentTypes.Tag))	
			{
				foreach (DS.OID catOID in libraryProperties[1].Value.GetMVoidVal())
				{
					Category cat = new Category(catOID, _Session, _Host);
					ChildObjects[catOID] = cat;
				}
			}
			if (Converters.PropertyTag.Equals(libraryProperties[2].PropertyTag, BS.Attributes.Folders.Tag))
			{
				DS.OID[] parentFolders = libraryProperties[2].Value.GetMVoidVal();

				for (int i = 0; i < parentFolders.Length; ++i)
				{
					// Only the library's top-level folders are listed here; everything below them
					// is found through the recursion.
					_GetFoldersInParentFolder(parentFolders[i]);
				}
			}
		}
		/// <summary>
		/// Get all folders withing parent folder.
		/// </summary>
		private void _GetFoldersInParentFolder(DS.OID folderOID)
		{
			// The folder is registered before its contents, and a folder reached more than once is
			// stored under the same OID key.
			Folder folder = new Folder(folderOID, _Session, _Host);
			ChildObjects[folderOID] = folder;

			DS.ObjectProperty[] folderProperties = _Session.ObjectDataManager.GetProperties
				(folderOID,
				 new DS.TPropertyTag[]
					{
						OM.Views.Schema.ObjectWithAttributiveViews.Attributes.Views.Tag,
						OM.VirtualContainers.Schema.PropertyTags.FilterContainer
					});

			// A null result skips views and filters, but the nested-folder lookup below still
			// runs.
			if (folderProperties != null && 
				Converters.PropertyTag.Equals(folderProperties[0].PropertyTag, OM.Views.Schema.ObjectWithAttributiveViews.Attributes.Views.Tag))
			{
				DS.OID[] arrView = folderProperties[0].Value.GetMVoidVal();
				for (int i = 0; i < arrView.Length; ++i)
				{
					View view = new View(arrView[i], _Session, _Host);
					ChildObjects[arrView[i]] = view;
				}
			}
		
			if (folderProperties != null && 
				Converters.PropertyTag.Equals(folderProperties[1].PropertyTag, OM.VirtualContainers.Schema.PropertyTags.FilterContainer))
			{
				DS.OID[] arrFilter = folderProperties[1].Value.GetMVoidVal();
				for (int i = 0; i < arrFilter.Length; ++i)
				{
					// Filters found here get their own dependencies from Filter._GetDependsOn.
					Filter filter = new Filter(arrFilter[i], _Session, _Host);
					ChildObjects[arrFilter[i]] = filter;
				}
			}

			// Recursive call for nested folders
			DS.OID[] childFolders = 
				_Session.ObjectDataManager.GetChildren(folderOID, 
					BS.Attributes.Folders.Tag);
				
			// A null or empty child list ends this branch of the recursion. For example, a folder
			// F with subfolders G and H adds F, then G and its subtree, then H and its subtree.
			if (childFolders != null && childFolders.Length > 0)
			{
			 	for (int i = 0; i < childFolders.Length; ++i)
			 	{
					_GetFoldersInParentFolder(childFolders[i]);
				}
			}
		}

		/// <summary>
		/// <see cref="BaseDependenceFeed._GetDependsOn"/>
		/// </summary>
		protected override void _GetDependsOn()
		{
			DS.ObjectProperty[] libraryCategoryProperties = _Session.ObjectDataManager.GetProperties
				(ID,
				 new DS.TPropertyTag[]
					{
						BS.Attributes.BaseCategoryForDictionaryType.Tag,
						BS.Attributes.BaseCategoryForFolderType.Tag
					});
			
			// The library's own category is added unconditionally, before the optional base
			// categories.
			Category cat = new Category(CategoryID, _Session, _Host);
			DependsOn[CategoryID] = cat;

			if(Converters.PropertyTag.Equals(libraryCategoryProperties[0].PropertyTag, BS.Attributes.BaseCategoryForDictionaryType.Tag))
			{
				DS.OID d = libraryCategoryProperties[0].Value.GetoidVal();
				Category c = new Category(d, _Session, _Host);
				// If both base categories are the same OID, one entry remains.
				DependsOn[d] = c;
			}

			if(Converters.PropertyTag.Equals(libraryCategoryProperties[1].PropertyTag, BS.Attributes.BaseCategoryForFolderType.Tag))
			{
				DS.OID d = libraryCategoryProperties[1].Value.GetoidVal();
				Category c = new Category(d, _Session, _Host);
				DependsOn[d] = c;
			}
		}
		public override OM.Categories.CategoryNameAndAttributeNames[] CategoryAndAttributeName
		{
			get
			{
				// The first entry pairs the library's category name with four attribute names; the
				// second names the document-type category with a single Library attribute.
				OM.Categories.CategoryNameAndAttributeNames nameLibrary = new OM.Categories.CategoryNameAndAttributeNames();
				nameLibrary.CategoryName = CategoryName;
				nameLibrary.AttributeNames = new string[] { "Folders",
															"Dictionaries",
															"Document types",
															"Access"};

				OM.Categories.CategoryNameAndAttributeNames nameDocumentCategory = new OM.Categories.CategoryNameAndAttributeNames();
				nameDocumentCategory.CategoryName = "JalmeZo.Business logic.Document type";
				nameDocumentCategory.AttributeNames = new string[]{ "Library"};

				return new OM.Categories.CategoryNameAndAttributeNames[] { nameLibrary, nameDocumentCategory };
			}
		}

		/// <summary>
		/// Enum defines export method - is it filter, folder, library or universal object.
		/// </summary>
		public override ExportMethod ExportMethod
		{
			get
			{
				return ExportMethod.Object;
			}
		}
		/// <summary>
		/// Flags which defines that will be export or import. 
		/// See <see cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags"/> for more information.
		/// </summary>
		public override JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags Flags
		{
			get
			{
				// ParentObjects is left out here, while Filter, Folder and View include it.
				return JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ImplicitChildObjects |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsData |
						JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags.ObjectsBinaryData;
			}
		}
	}
}
