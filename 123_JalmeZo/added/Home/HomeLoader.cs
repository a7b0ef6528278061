using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.WebApi.Data.Folders;
using JalmeZo.WebApi.Interfaces.Home;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using ObjectAccessPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using BusinessLogicFolder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using MessagesFolder = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder;
using OID = DS.OID;
using SortOrderSet = DS.SortOrderSet;
using SortOrder = DS.SortOrder;

namespace JalmeZo.WebApi.Data.Home
{
	/// <summary>
	/// Written for this build from its caller (078's HomeController.Roots, no part held it): the user's two root entry
	/// points as the Web API's home screen shows them, read as the user the session acts as. The documents root is the
	/// user's entry point, the mail root the user's private folders (the same two FolderLoader.LoadRoot reads), each with
	/// its subfolders one level deep; a root the user has not got stays null.
	/// </summary>
	public class HomeLoader
	{
		private readonly ISession _Session;
		private readonly DisplayCountersLoader _DisplayCountersLoader;

		public HomeLoader(ISession session)
		{
			_Session = session ?? throw new ArgumentNullException("session");
			_DisplayCountersLoader = new DisplayCountersLoader(_Session);
		}

		public HomeRoots GetRoots()
		{
			OID currentOID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
			ObjectProperty[] objectProperties = _Session.ObjectDataManager.GetProperties(currentOID,
				AccessControlPropertyTags.UserEntryPoint,
				AccessControlPropertyTags.UserPrivateEntryPoint);
			if (objectProperties == null)
				throw new ObjectNotExists(string.Format("UserID={0}", currentOID.ToStringRepresentation()));

			HomeRoots roots = new HomeRoots();
			if (objectProperties[0].PropertyTag.IsEquals(AccessControlPropertyTags.UserEntryPoint))
				roots.DocumentsRoot = _LoadFolder(objectProperties[0].Value.GetoidVal(), true);
			if (objectProperties[1].PropertyTag.IsEquals(AccessControlPropertyTags.UserPrivateEntryPoint))
				roots.MailRoot = _LoadFolder(objectProperties[1].Value.GetoidVal(), true);
			return roots;
		}

		private Folder _LoadFolder(OID folderOID, bool withSubfolders)
		{
			Folder folder = new Folder();
			folder.Name = _Session.ObjectDataManager.GetObjectDisplayName(folderOID);

			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(folderOID,
				PropertyTags.ObjectCategoryOID,
				ObjectAccessPropertyTags.ParentObjectOID,
				PropertyTags.ObjectCreationTime,
				PropertyTags.ObjectModificationTime,
				PropertyTags.Description,
				BusinessLogicFolder.Attributes.UniqueFolderNameForSharing.Tag,
				BusinessLogicFolder.Attributes.DocumentTypesAvailableToCreate.Tag);
			// A property the folder has not got comes back under another tag, so each slot is checked by its tag.
			if (properties[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
			{
				OID categoryOID = properties[0].Value.GetoidVal();
				folder.CategoryID = categoryOID.ToStringRepresentation();
				folder.CategoryName = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescription(categoryOID,
					CategoryDescription.Fields.DisplayName, AttributeDescription.Fields.None, false).DisplayName;
			}
			if (properties[1].PropertyTag.IsEquals(ObjectAccessPropertyTags.ParentObjectOID))
				folder.ParentID = properties[1].Value.GetoidVal().ToStringRepresentation();
			if (properties[2].PropertyTag.IsEquals(PropertyTags.ObjectCreationTime))
				folder.CreationTime = DateTime.FromFileTime(properties[2].Value.GettVal()).ToLocalTime();
			if (properties[3].PropertyTag.IsEquals(PropertyTags.ObjectModificationTime))
				folder.ModificationTime = DateTime.FromFileTime(properties[3].Value.GettVal()).ToLocalTime();
			if (properties[4].PropertyTag.IsEquals(PropertyTags.Description))
				folder.Description = properties[4].Value.GetstrVal();
			if (properties[5].PropertyTag.IsEquals(BusinessLogicFolder.Attributes.UniqueFolderNameForSharing.Tag))
				folder.UniqueName = properties[5].Value.GetstrVal();
			if (properties[6].PropertyTag.IsEquals(BusinessLogicFolder.Attributes.DocumentTypesAvailableToCreate.Tag))
				folder.DocumentCategories = Array.ConvertAll(properties[6].Value.GetMVoidVal(), oid => oid.ToStringRepresentation());

			// FolderCounter matches TypesCounter one for one.
			folder.DisplayCounters = (FolderCounter)_DisplayCountersLoader.GetTypeCounter(folderOID);

			SortOrderSet sortOrderSet = new SortOrderSet();
			sortOrderSet.SortOrders = new SortOrder[1];
			sortOrderSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
			sortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.DisplayName);
			OID[] subfolderOIDs = _Session.ObjectDataManager.GetChildren(new[] { folderOID },
				new[] { MessagesFolder.PR_FOLDER_CONTENTS }, default(TableRestriction), sortOrderSet, true);
			folder.HasSubfolders = subfolderOIDs.Length != 0;
			if (withSubfolders)
			{
				List<Folder> subfolders = new List<Folder>();
				foreach (OID subfolderOID in subfolderOIDs)
					subfolders.Add(_LoadFolder(subfolderOID, false));
				folder.Folders = subfolders.ToArray();
			}
			return folder;
		}
	}
}
