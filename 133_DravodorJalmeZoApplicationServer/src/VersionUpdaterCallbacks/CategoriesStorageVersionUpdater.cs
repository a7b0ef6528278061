/*
 * Upgrades the categories storage toward final version 8, running one step per call, and provides
 * a converter that moves values of named properties onto static property tags. The context's
 * current version picks the step: version 2 runs _Step3 and so on up to 7, which runs _Step8. The
 * steps change the storage's inheritance and ACL entries, give categories whose unique name starts
 * with "MAPI." the MAPI category, limit which children MAPI categories accept, and convert
 * contacts' email named properties. The conversion resolves names to ids, rewrites objects in
 * transactions of at most 50, then points matching category attribute descriptions at the static
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks
{
	/// <summary>Обновляет хранилище категорий.</summary>
	class CategoriesStorageVersionUpdater : IVersionUpdaterCallback
	{
		/// <summary>
		/// Each call applies the single step that follows CurrentVersion, so a context at version 4
		/// runs _Step5. Versions outside 2 to 7, such as 0, 1 or 8, match no case and only write
		/// the two trace lines.
		/// </summary>
		public void Update(IVersionUpdaterContext versionUpdater)
		{
            System.Diagnostics.Trace.WriteLine(
                String.Format(
                    Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource.CategopryStorageUpdateStarted, versionUpdater.CurrentVersion));
			switch (versionUpdater.CurrentVersion)
			{
				case 2:
					this._Step3(versionUpdater.Session);
					break;
				case 3:
					this._Step4(versionUpdater.Session);
					break;
				case 4:
					this._Step5(versionUpdater.Session);
					break;
				case 5:
					this._Step6(versionUpdater.Session);
					break;
				case 6:
					this._Step7(versionUpdater.Session);
					break;
				case 7:
					this._Step8(versionUpdater.Session);
					break;
			}
            System.Diagnostics.Trace.WriteLine(
                String.Format(
                    Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource.CategopryStorageUpdateFinished, versionUpdater.CurrentVersion));
        }

		/// <summary>Конвертация именованных свойств почтовых адресов контактов в статические.</summary>
		/// <param name="iSession">Сессия.</param>
		private void _Step5(ISession iSession)
		{
			try
			{
				// The search set is the mail user category plus its child categories, with the
				// parent first.
				List<DS.OID> oids = new List<DS.OID> { MailUser.CategoryOID };
				var childs = iSession.ObjectDataManager.CategoriesManager.GetChildCategories(MailUser.CategoryOID, false);
				oids.AddRange(childs);
				// Builds a multi-valued property holding every OID in the set, so the restriction
				// below can compare an object's category against the whole list at once.
				var folderPcarOIDProperty = default(DS.ObjectProperty);
				folderPcarOIDProperty.PropertyTag = ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
				folderPcarOIDProperty.Value.SetMVoidVal(oids.ToArray());
				folderPcarOIDProperty.PropertyTag.Type = 7936;

				// Selects objects whose category is in the set and whose message class matches
				// "IPM.Contact". The two conditions are combined by the table restriction helper
				// with the codes exactly as given.
				var contactOIDs = iSession.ObjectDataManager.GetObjectsInContainers(
					null, new TableRestrictionHelper(
					1, new IRestrictionHelper[]
											{
												new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, folderPcarOIDProperty, 4),
												new ContentRestrictionHelper(Message.PR_MESSAGE_CLASS, "IPM.Contact", 65536)
											}).GetTableRestriction(),
					default(DS.SortOrderSet));
				// The converter keeps the contact OIDs found here and processes them in Convert.
				var converter = new NamedToStaticPropertiesConverter(iSession, contactOIDs);

				// The two arrays are paired by position: the named property at index i is moved to
				// the static tag at index i, so their order and length must stay matched.
				converter.Convert(
					new[]
					{
						MailUser.NamedProperties.EmailEmailAddress.MAPIName,
						MailUser.NamedProperties.EmailAddrType.MAPIName,
						MailUser.NamedProperties.Email1EmailAddressDisplayName.MAPIName,
						MailUser.NamedProperties.Email2EmailAddress.MAPIName,
						MailUser.NamedProperties.Email2AddrType.MAPIName,
						MailUser.NamedProperties.Email2EmailAddressDisplayName.MAPIName,
						MailUser.NamedProperties.Email3EmailAddress.MAPIName,
						MailUser.NamedProperties.Email3AddrType.MAPIName,
						MailUser.NamedProperties.Email3EmailAddressDisplayName.MAPIName
					},
					new[]
					{
						MailUser.Attributes.Email1EmailAddress.Tag,
						MailUser.Attributes.Email1EmailAddressType.Tag,
						MailUser.Attributes.Email1DisplayName.Tag,
						MailUser.Attributes.Email2EmailAddress.Tag,
						MailUser.Attributes.Email2EmailAddressType.Tag,
						MailUser.Attributes.Email2DisplayName.Tag,
						MailUser.Attributes.Email3EmailAddress.Tag,
						MailUser.Attributes.Email3EmailAddressType.Tag,
						MailUser.Attributes.Email3DisplayName.Tag
					});
			}
			catch(Exception ex)
			{
				// Any failure in the search or the conversion is traced, first as the resource
				// message and then as the full exception text.
				System.Diagnostics.Trace.WriteLine(Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource.DefferedConvertation);
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				// The failure is rethrown as DefferedExecutionExeception with the original
				// exception as its inner exception, so the caller sees it as a deferred conversion
				// error.
				throw new DefferedExecutionExeception(Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource.DefferedConvertation, ex);
			}
		}

		/// <summary>Назначает категорию MAPI всем категориям, уникальное имя которых начинается с "MAPI.".</summary>
		/// <param name="iSession">Сессия.</param>
		private void _Step4(ISession iSession)
		{
			// Searches only the categories-container children of the categories storage, and among
			// them only objects of the category type whose unique name satisfies the "MAPI."
			// content condition.
			var oids = iSession.ObjectDataManager
				.GetChildren(new [] { ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID }, new [] { ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer },
					new TableRestrictionHelper(0,
					new IRestrictionHelper[] {
						new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID, 4),
						new ContentRestrictionHelper(ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, "MAPI.", 65538)
					}).GetTableRestriction());
			// With no matches the method returns before SetObjectCategories is called, so an empty
			// array is never passed to it.
			if(oids == null || oids.Length == 0)
				return;

			// CreateArray repeats the MAPI category OID once per match. For example, three matched
			// categories give a three-element array, so each category gets the same new category.
			iSession.ObjectDataManager.CategoriesManager.SetObjectCategories(oids, 
				DS.OIDExtensions.CreateArray(Messaging.Schema.MAPINamedProperties.Category.OID, oids.Length));
		}

		/// <summary>Блокирует наследование прав хранилища категорий и запрещает его удаление и удаление дочерних объектов.</summary>
		/// <param name="iSession">Сессия.</param>
		private void _Step3(ISession iSession)
		{
			// Inheritance is changed with ResetAndCopy before the ACL is written, so the explicit
			// entry below is applied to the storage's own entries.
			iSession.ObjectDataManager.AccessControlManager.ChangeInheritance(ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, InheritanceModificationFlags.ResetAndCopy);
			ACL acl = new ACL();
			acl.Delete = PermissionState.Denied;
			acl.DeleteChildren = PermissionState.Denied;
			// The field mask limits the write to Delete and DeleteChildren, so the ACL's other,
			// unset fields are not applied for the actors dictionary.
			iSession.ObjectDataManager.AccessControlManager.SetACL(ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, AccessControl.Schema.Objects.ActorsDictionaryOID, acl,
				ACL.Fields.Delete | ACL.Fields.DeleteChildren);
		}

		/// <summary>Задаёт теги свойств, с которыми разрешено создавать дочерние объекты хранилища категорий.</summary>
		/// <param name="iSession">Сессия.</param>
        private void _Step6(ISession iSession)
        {
            ACL acl = new ACL();
            // Children of the storage may then be created only under the categories-container tag
            // or the user views attribute tag.
            acl.AllowedPropertyTagsForChildCreation = new[] { ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer, ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag };
            // Only the AllowedPropertyTagsForChildCreation field is written. The delete denials
            // from _Step3 are outside this mask.
            iSession.ObjectDataManager.AccessControlManager.SetACL(ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, AccessControl.Schema.Objects.ActorsDictionaryOID, acl,
                ACL.Fields.AllowedPropertyTagsForChildCreation);
        }

		/// <summary>Разрешает изменение хранилища категорий и запрещает изменение прав, смену владельца и создание дочерних объектов.</summary>
		/// <param name="iSession">Сессия.</param>
		private void _Step7(ISession iSession)
		{
			ACL acl = new ACL();
			acl.Modify = PermissionState.Allowed;
			acl.ModifyAccessRights = PermissionState.Denied;
			acl.ChangeOwner = PermissionState.Denied;
			acl.CreateChildren = PermissionState.Denied;
			// The mask names exactly the four fields set above, so Delete, DeleteChildren and the
			// allowed child tags set by earlier steps are left out of this write.
			ACL.Fields updateField = ACL.Fields.Modify | ACL.Fields.ModifyAccessRights | ACL.Fields.ChangeOwner | ACL.Fields.CreateChildren;

			iSession.ObjectDataManager.AccessControlManager.SetACL(ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, AccessControl.Schema.Objects.ActorsDictionaryOID, acl, updateField);
        }

		/// <summary>  
		/// Разрешает создавать в дочерних категориях MAPI только контейнеры атрибутов.  
		/// </summary>		
		private void _Step8(ISession session)
		{
			// Выбираем дочерние объекты категорий.
			DS.OID[] childCategories = session.ObjectDataManager
				.GetChildren(new[] { ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID }, new[] { ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer },
					new TableRestrictionHelper(4,
					new IRestrictionHelper[] {
                        new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MAPINamedProperties.Category.OID, 4)
					}).GetTableRestriction());

			// When no MAPI-category children are found there is nothing to update, and the method
			// returns.
			if (childCategories == null || childCategories.Length == 0)
				return;

			// Проставляем ACL.
			ACL tempACL = new ACL();
			// One ACL object and one mask are shared by every SetACL call in the loop. The ACL
			// allows only attributes containers to be created under each MAPI category.
			tempACL.AllowedPropertyTagsForChildCreation = new[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer };

			ACL.Fields updateField = ACL.Fields.AllowedPropertyTagsForChildCreation;

			// Проставляем права на дочерние категории MAPI.
			foreach (var childOID in childCategories)
				session.ObjectDataManager.AccessControlManager.SetACL(childOID, AccessControl.Schema.Objects.ActorsDictionaryOID, tempACL, updateField);
		}


		/// <summary>
		/// The version for this updater is stored on the categories storage object.
		/// </summary>
		public DS.OID ObjectOIDWithVersion
		{
			get { return ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID; }
		}

		/// <summary>
		/// Version 8 is the version _Step8 leaves the storage at, so Update has no case for 8.
		/// </summary>
		public int FinalVersion
		{
			get { return 8; }
		}

		public DS.TPropertyTag VersionTag
		{
			get { return Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version; }
		}

		/// <summary>
		/// The storage's previous version property tag, returned alongside the current version tag.
		/// </summary>
		public DS.TPropertyTag VersionOldTag
		{
			get { return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoryStorageVersion; }
		}

	}

    /// <summary>
    /// Конвертер именованных свойств в статические.
    /// </summary>
    public class NamedToStaticPropertiesConverter
    {
        /// <summary>
        /// The session is used for name-to-id lookup, transactions, property reads and category
        /// lookups, and is cloned for each write pass.
        /// </summary>
        private ISession _Session;
        private DS.OID[] _ObjectOIDs;
        protected NamedToStaticPropertiesConverter(ISession session)
        {
            _Session = session;
        }
        /// <summary>
        /// The given OIDs are processed in order by Convert, in batches of up to 50.
        /// </summary>
        public NamedToStaticPropertiesConverter(ISession session, DS.OID[] objectOIDs)
            :this(session)
        {
            _ObjectOIDs = objectOIDs;
        }
        /// <summary>
        /// Конвертирует свойства.
        /// </summary>
        /// <param name="sourcePropIDs">Исходные свойства (именованные).</param>
        /// <param name="destinationPropIDs">Конечные свойства (статические).</param>
        public void Convert(Messaging.MAPINameID[] sourcePropIDs, DS.TPropertyTag[] destinationPropIDs)
        {
            // MAPI_CREATE is passed so names are resolved to ids, and the result is read by
            // position, aligned with sourcePropIDs.
            var ids = _Session.MessagingManager.MAPIMessaging.GetIDsFromNames(Messaging.GetIDsFromNamesFlags.MAPI_CREATE, sourcePropIDs);

            // Maps each resolved named id to its static tag. An id of 0 is skipped, and a repeated
            // id keeps the tag from its last position.
            Dictionary<short, DS.TPropertyTag> namedToStaticTags = new Dictionary<short, DS.TPropertyTag>();
            for (int i = 0; i < ids.Length; i++)
                if (ids[i].Id != 0)
                {
                    ids[i].Type = destinationPropIDs[i].Type;
                    namedToStaticTags[ids[i].Id] = destinationPropIDs[i];
                }

            // If no name resolved to a nonzero id, nothing is converted and the category
            // descriptions are not touched.
            if (namedToStaticTags.Count == 0)
                return;

            // Objects are collected into batches that are flushed at 50 items or at the last OID.
            // For example, 120 OIDs give batches of 50, 50 and 20. An empty OID array skips this
            // stage but still continues to the category update.
            int iteratorIndex = 0;
            var objectsToProcessing = new List<DS.OID>(50);
            for (int i = 0; i < _ObjectOIDs.Length; i++)
            {
                objectsToProcessing.Add(_ObjectOIDs[i]);
                iteratorIndex++;
                if (iteratorIndex >= 50 || i == (_ObjectOIDs.Length - 1))
                {
                    // Each batch runs in its own transaction, opened only if none exists, and is
                    // committed once the batch converts.
                    using (var transaction = _Session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        _ConvertObjects(objectsToProcessing.ToArray(), namedToStaticTags);
                        transaction.Commit();
                    }
                    // The counter and the list are reset after each flush, so the next batch
                    // starts empty.
                    iteratorIndex = 0;
                    objectsToProcessing.Clear();
                }
            }

            // Categories are looked up by the property set of each source name, in the same order
            // as sourcePropIDs.
            string[] guids = new string[sourcePropIDs.Length];
            for (int i = 0; i < sourcePropIDs.Length; i++)
                guids[i] = sourcePropIDs[i].PropertySet;

            var categoriesOIDs = _Session.ObjectDataManager.CategoriesManager.FindCategories(guids);
            // Only category names and attribute tags are requested, which is all the matching loop
            // below needs.
            var categoryDescriptions = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(categoriesOIDs,
                CategoryDescription.Fields.Name,
                AttributeDescription.Fields.Tag,
                false);

            // The update uses a cloned session with object locks ignored, and the clone is
            // disposed when the update finishes.
            using (var iSession = _Session.Clone())
            {
                using (iSession.ObjectDataManager.BeginIgnoreObjectLocks())
                {
                    using (var holder = new ObjectPropertiesHolder(iSession))
                    {
                        for (int i = 0; i < categoryDescriptions.Length; i++)
                            if (categoryDescriptions[i].Attributes != null && categoryDescriptions[i].Attributes.Length != 0)
                                for (int a = 0; a < categoryDescriptions[i].Attributes.Length; a++)
                                {
                                    DS.TPropertyTag staticPropertyTag;
                                    // An attribute whose tag id is one of the converted named ids
                                    // gets its PropertyId set to the static id. Attributes with
                                    // other ids are left unchanged.
                                    if (namedToStaticTags.TryGetValue(categoryDescriptions[i].Attributes[a].Tag.Id, out staticPropertyTag))
                                        holder.AddProperties(categoryDescriptions[i].Attributes[a].AttributeOID, new DS.ObjectProperty[] {
                                        ObjectPropertyBuilder.Create(staticPropertyTag.Id, ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId)});
                                }
                        // All queued attribute changes are written in a single SetProperties call.
                        holder.SetProperties();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the named properties of one batch, copies each value under its static id, then
        /// deletes the named properties from every object in the batch.
        /// </summary>
        internal void _ConvertObjects(DS.OID[] objectOIDs, Dictionary<short, DS.TPropertyTag> namedToStaticTags)
        {

            // The key and value arrays are used as parallel arrays, so index i of each must
            // describe the same mapping.
            var namedIds = namedToStaticTags.GetKeyArray();
            var namedTags = new DS.TPropertyTag[namedIds.Length];

            var namedTagsType = namedToStaticTags.GetValueArray();

            // Each named tag combines the named id with the type of its static destination, so the
            // read requests values in that type.
            for (int i = 0; i < namedTags.Length; i++)
            {
                namedTags[i].Id = namedIds[i];
                namedTags[i].Type = namedTagsType[i].Type;
            }

            var properties = _Session.ObjectDataManager.GetProperties(objectOIDs, namedTags);

            // Перенос значений в статические свойства и удаление именованных.
            using (var iSession = _Session.Clone())
            {
                using (iSession.ObjectDataManager.BeginIgnoreObjectLocks())
                {
                    using (var holder = new ObjectPropertiesHolder(iSession))
                    {
                        for (int i = 0; i < properties.Length; i++)
                            if (properties[i] != null)
                                for (int a = 0; a < properties[i].Length; a++)
                                {
                                    // Only the tag id is replaced with the static id at position
                                    // a, and the returned type is kept. This expects the value at
                                    // position a to correspond to namedTags[a].
                                    var tempTag = properties[i][a].PropertyTag;
                                    tempTag.Id = namedTagsType[a].Id;
                                    properties[i][a].PropertyTag = tempTag;
                                    holder.AddProperties(objectOIDs[i], new[] { properties[i][a] });
                                }
                        // The static values are written before the named properties are deleted,
                        // so values are stored under the static tags before they are removed from
                        // the named ones.
                        holder.SetProperties();
                    }
                    // Every object in the batch gets the same array of named tags to delete,
                    // whether or not a value was read for it.
                    DS.TPropertyTag[][] tagsForDelete = new DS.TPropertyTag[objectOIDs.Length][];
                    for (int i = 0; i < objectOIDs.Length; i++)
                        tagsForDelete[i] = namedTags;

                    iSession.ObjectDataManager.DeleteProperties(objectOIDs, tagsForDelete);
                }
            }
        }
    }
}
