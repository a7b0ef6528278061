/*
 * Turns an access-denied exception into a readable message. ErrorMessage tries each denial kind in
 * turn, and each property casts the stored exception and yields null when it is of another type.
 * For creation and sub-object deletion denials, the object is opened to get its display name,
 * category and the container attribute's display name. The supplier registered for that category,
 * or for a category it inherits from, then words the message, with a generic resource format as
 * fallback. Deletion and modification denials only look up the object's display name, and every
 * lookup ignores exceptions and keeps the OID or tag string instead.
 */
using System;
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.Data.AccessControl
{
	using T_OID  = DS.OID;
	using T_PROPERTY_TAG = DS.TPropertyTag;

	public class AccessDeniedMessageHelper
	{
		Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied _Exception;
		IJalmeZoSession _Session;

		/// <summary>
		/// Suppliers keyed by the category OID they handle, compared with the OID equality
		/// comparer.
		/// </summary>
		Dictionary<T_OID, IErrorMessageSupplier> _ErrorSuppliers = new Dictionary<T_OID, IErrorMessageSupplier>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		public AccessDeniedMessageHelper(IJalmeZoSession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ex)
		{
			_Session = session;
			_Exception = ex;
			_AddSupplier(new FolderMessages());
			_AddSupplier(new DictionaryMessages());
		}

		void _AddSupplier(IErrorMessageSupplier supplier)
		{
			// Assigns through the indexer, so a supplier with the same ObjectCategory as an
			// earlier one replaces it.
			_ErrorSuppliers[supplier.ObjectCategory] = supplier;
		}

		IErrorMessageSupplier _GetSupplier(ICategoryDescriptionHolder category)
		{
			// Returns the value of the first entry, in dictionary enumeration order, whose key the
			// category is or inherits from; null makes the caller use the generic message.
			foreach (var kvp in _ErrorSuppliers)
				if (category.IsOrInheritedFrom(kvp.Key))
					return kvp.Value;
			return null;
		}

		string _ObjectName(T_OID objectID)
		{
			// Starts from the OID's string form so a failed, null or empty name lookup still
			// yields text; exceptions from the lookup are ignored.
			string resultName = objectID.ToStringRepresentation();
			try
			{
				var names = _Session.GetObjectsDisplayNames(new T_OID[] { objectID });
				if (names != null && names.Length > 0)
					resultName = names[0];
			}
			catch (System.Exception)
			{
			}
			return resultName;
		}

		string _GetObjectNameAndContainerName(T_OID objectID, T_PROPERTY_TAG containerTag, out string containerName, out ICategoryDescriptionHolder category)
		{
			// Defaults are the OID string for the object, the tag string for the container and a
			// null category; each is replaced only when the object opens and the matching data
			// exists.
			string resultName = objectID.ToStringRepresentation();
			containerName = containerTag.ToStringRepresentation();
			category = null;
			try
			{
				using (IObjectHolder holder = _Session.OpenObject(objectID))
				{
					var displayNameProp = holder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
					if (displayNameProp != null && displayNameProp.Exists)
						resultName = displayNameProp.StringValue;
					var c = holder.Category;
					if (c != null)
					{
						category = c;
						// The container attribute is looked up on the object's own category to get
						// its display name.
						var attr = c[containerTag];
						if (attr != null)
							containerName = attr.DisplayName;
					}
				}
			}
			catch (System.Exception)
			{
			}
			return resultName;
		}

		string _DeniedCreationMessage
		{
			get
			{
				// Null here means the exception is another denial kind, and ErrorMessage moves on
				// to the next check.
				var ex = _Exception as Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDeniedCreation;
				if (ex == null)
					return null;
				T_PROPERTY_TAG containerTag = ex.ContainerTag;
				T_OID objectID = ex.ObjectID;
				string containerName;
				ICategoryDescriptionHolder containerCategory;
				string objectName = _GetObjectNameAndContainerName(objectID, containerTag, out containerName, out containerCategory);
				if (containerCategory != null)
				{
					var supplier = _GetSupplier(containerCategory);
					if (supplier != null)
					{
						string message;
						// A supplier that does not recognise the container tag returns false,
						// leaving the generic text with the object name and container display name
						// filled into NoRightsCreateInContainer.
						if (supplier.TryDetectMessageCreation(objectName, containerTag, out message))
							return message;
					}
				}

				return String.Format(Resource.NoRightsCreateInContainer, objectName, containerName);
			}
		}

		string _DeniedDeletionMessage
		{
			get
			{
				var ex = _Exception as Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDeniedDeletion;
				if (ex == null)
					return null;
				var objectID = ex.ObjectID;
				// Deletion needs no container, so only the display name is fetched, through the
				// batch display-name call with a one-element array.
				string objectName = _ObjectName(objectID);
				return String.Format(Resource.NoRightsToDeleteObject, objectName);
			}
		}

		private string _DeniedModifyMessage
		{
			get
			{
				var ex = _Exception as Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDeniedModification;
				if (ex == null)
					return null;
				var objectID = ex.ObjectID;
				string objectName = _ObjectName(objectID);
				return String.Format(Resource.NoRightsToModifyObject, objectName);
			}
		}

		private string _DeniedSubObjectDeletion
		{
			get
			{
				var ex = _Exception as Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDeniedSubObjectDeletion;
				if (ex == null)
					return null;
				T_PROPERTY_TAG containerTag = ex.ContainerTag;
				T_OID objectID = ex.ObjectID;
				string containerName;
				ICategoryDescriptionHolder containerCategory;
				string objectName = _GetObjectNameAndContainerName(objectID, containerTag, out containerName, out containerCategory);
				if (containerCategory != null)
				{
					var supplier = _GetSupplier(containerCategory);
					if (supplier != null)
					{
						string message;
						// Same supplier flow as creation, but asks for the deletion wording and
						// falls back to NoRightsDeleteInContainer.
						if (supplier.TryDetectMessageDeletion(objectName, containerTag, out message))
							return message;
					}
				}
				return String.Format(Resource.NoRightsDeleteInContainer, objectName, containerName);
			}
		}

		public string ErrorMessage
		{
			get
			{
				// Checks run in this fixed order and the first non-null message wins; if the
				// exception is none of the four types, its own Message is returned.
				string message = _DeniedCreationMessage;
				if (message != null)
					return message;
				message = _DeniedDeletionMessage;
				if (message != null)
					return message;
				message = _DeniedModifyMessage;
				if (message != null)
					return message;
				message = _DeniedSubObjectDeletion;
				if (message != null)
					return message;
				return _Exception.Message;
			}
		}
	}

	/// <summary>
	/// Supplier for containers whose category is or inherits from the Dictionary category; each
	/// method maps known container tags to a resource format and returns whether one matched.
	/// </summary>
	class DictionaryMessages : IErrorMessageSupplier
	{
		#region IErrorMessageSupplier Members

		public T_OID ObjectCategory
		{
			get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID; }
		}

		public bool TryDetectMessageDeletion(string objectName, T_PROPERTY_TAG containerTag, out string message)
		{
			message = null;
			// Deletion wording matches the Folder document, folder and filter tags and the two
			// view tags; any other tag leaves message null and returns false.
			if (containerTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
				message = String.Format(Resource  .NoRightDeleteDocumentInDictionary, objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag))
				message =  String.Format(Resource  .NoRightDeleteFolderInDictionary,objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag))
				message =  String.Format(Resource  .NoRightDeleteSearchFiltersInDictionary, objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag))
				message =  String.Format(Resource.NoRightDeleteUserViewsInDictionary, objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.Views.Tag))
				message =  String.Format(Resource  .NoRightDeleteAdminViewsInDictionary, objectName);
			return (message != null);
		}

		#endregion

		#region IErrorMessageSupplier Members


		public bool TryDetectMessageCreation(string objectName, T_PROPERTY_TAG containerTag, out string message)
		{
			message = null;
			// Creation wording matches the Dictionary document and sub-dictionary tags, plus the
			// Folder filter tag and the two view tags.
			if (containerTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag))
				message = String.Format(Resource  .NoRightCreateDictionaryRecordInDictionary, objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Dictionaries.Tag))
				message =  String.Format(Resource  .NoRightCreateDictionaryFolderInDictionary,objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag))
				message =  String.Format(Resource  .NoRightCreateSearchFiltersInDictionary, objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag))
				message =  String.Format(Resource.NoRightCreateUserViewsInDictionary, objectName);
			else if (containerTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.Views.Tag))
				message =  String.Format(Resource  .NoRightCreateAdminViewsInDictionary, objectName);
			return (message != null);
		}

		#endregion
	}
}
