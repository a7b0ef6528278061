/*
 * Brings the category schema in the database to the layout the server requires, adding what is
 * missing and correcting what is outdated. Validate drives everything in sequence. It first
 * ensures the categories storage object exists, then checks a fixed list of built-in categories,
 * then imports category and object definitions from XML resources embedded in the assembly. After
 * that, it has the injected validator create or check the profile dictionary, points three profile
 * attributes at that dictionary, and finally re-types three top-level objects. The storage check,
 * each category check and the final re-typing each open their own write TransactionLocker on the
 * shared connection and commit it.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    using System;
    using System.Collections.Generic;
    using IO = Dravodor.JalmeZo.ApplicationServer.IO;
    using OID = DS.OID;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
    using Dravodor.JalmeZo.ApplicationServer.Localization;
    using ProfileDictionary = Dravodor.JalmeZo.ApplicationServer.Profiles.Schema.ProfileDictionary;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

    internal class SchemaValidator : SchemaValidatorBase
    {
		/// <summary>
		/// Taken from the category manager in the constructor; it imports the category schema XML
		/// files in Validate.
		/// </summary>
		private IDeployer _DeployerCategories;
		/// <summary>
		/// Imports object definitions, not categories, through LocalizableImport.
		/// </summary>
		private IXmlObjectDeployer _DeployerObjects;
		/// <summary>
		/// Configured and run once in Validate, holding only the profile dictionary object.
		/// </summary>
		private IValidator _Validator;
		/// <summary>
		/// Used to read and change attribute descriptions in _SetDictionaryOIDToAttributes.
		/// </summary>
		private IManager _CategoryManager;

		/// <summary>
		/// The three dependencies added here are required, and each null throws
		/// ArgumentNullException. The base constructor has already run by the time these checks
		/// fail.
		/// </summary>
		public SchemaValidator(IUserConnection connection, IAccessControlManagerInternal manager, Dictionary<OID, object> objectOIDsToValidateProperties, ILocalizationController localizationController,
			IManager categoryManager, IXmlObjectDeployer deployerObjects, IValidator validator)
			: base(connection, manager, objectOIDsToValidateProperties, localizationController)
		{
			if (categoryManager == null)
				throw new ArgumentNullException("categoryManager");

			this._CategoryManager = categoryManager;
			// Read only after the null check, since it dereferences categoryManager.
			this._DeployerCategories = categoryManager.Deployer;

			if (deployerObjects == null)
				throw new ArgumentNullException("deployerObjects");

			this._DeployerObjects = deployerObjects;

			if (validator == null)
				throw new ArgumentNullException("validator");

			this._Validator = validator;
		}

        // Validate System Category
        private void _ValidateCategory(OID categoryOID)
        {
            // An exception from _ValidateObject skips CommitTransaction, and the locker is then
            // only disposed.
            using (TransactionLocker connection = new TransactionLocker(_Connection, LockType.Write))
            {
                // Validate the object

                _ValidateObject(Categories.Schema.Objects.CategoriesStorageOID, Categories.Schema.PropertyTags.CategoriesContainer, categoryOID, null);

                // Commit

                connection.CommitTransaction();
            }
        }

        /// <summary>
        /// Shared by the creation branch and the relocalization branch, so both write the same
        /// localized display name.
        /// </summary>
        private static void _AddLocalizableCategoriesStorageProperties(List<UserProperty> properties)
        {
            properties.Add(Converters.Properties.UserPropertyBuilder.Create(ObjectDataManagment.Resource.CategoriesDataStorage, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
        }

        private void _ValidateCategoriesStorage()
        {
            using (TransactionLocker connection = new TransactionLocker(_Connection, LockType.Write))
            {
                // Look up CategoriesStorage

                if (!connection.Connection.GetObjectsExistance(new OID[1] { Categories.Schema.Objects.CategoriesStorageOID })[0])
                {
                    List<UserProperty> properties = new List<UserProperty>();
                    _AddLocalizableCategoriesStorageProperties(properties);

                    properties.Add(Converters.Properties.UserPropertyBuilder.Create(CategoriesManager.Version, Categories.Schema.PropertyTags.CategoryStorageVersion));
                    // A newly created storage starts with its last reserved tag id equal to
                    // FirstReservedTagId.
                    properties.Add(Converters.Properties.UserPropertyBuilder.Create(CategoriesManager.FirstReservedTagId, Categories.Schema.PropertyTags.LastReservedTagId));
                    properties.Add(Converters.Properties.UserPropertyBuilder.Create(Schema.Categories.CategoryCategoriesStorageOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

                    // The storage is created under the root object through the ObjectHierarchy
                    // tag, with display name, version, tag counter and category in one call.
                    _AccessControlManager.CreateObject(ObjectDataManagment.Schema.Objects.RootObjectOID, ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy, Categories.Schema.Objects.CategoriesStorageOID,
                        properties);
                }
                else
                {
                    // An existing storage keeps its version and tag counter. Only the display name
                    // is rewritten, and only when the localization controller reports that
                    // revalidation is required.
                    if (_LocalizationController.LocalizablePropertiesRevalidationRequired)
                    {
                        List<UserProperty> properties = new List<UserProperty>();
                        _AddLocalizableCategoriesStorageProperties(properties);
                        _AccessControlManager.WriteObjectProperties(Schema.Objects.CategoriesStorageOID, properties);
                    }
                }

                // Commits on every path, including when nothing was written.
                connection.CommitTransaction();
            }
        }

        public void Validate()
        {
            System.Diagnostics.Trace.WriteLine(ObjectDataManagment.Resource.CategorySchemaValidatingStarted);

            // Must come before the category checks, because each one validates its category under
            // CategoriesStorageOID.
            _ValidateCategoriesStorage();

            // This categories should be always validated

            _ValidateCategory(Categories.Schema.Categories.CategoryObjectOID);
            _ValidateCategory(Categories.Schema.Categories.CategoryCategoriesStorageOID);
            _ValidateCategory(Categories.Schema.Categories.CategoryAttributeOID);
            _ValidateCategory(Categories.Schema.Categories.CategoryCategoryOID);
            _ValidateCategory(ObjectDataManagment.Schema.Categories.CategoryLockedObjectDictionaryOID);
            _ValidateCategory(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID);
            _ValidateCategory(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID);
            _ValidateCategory(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID);
            _ValidateCategory(VirtualContainers.Schema.Categories.CategoryVirtualContainerFilterOID);
            _ValidateCategory(ExternalModules.Schema.Categories.CategoryExternalModuleOID);
            _ValidateCategory(ExternalModules.Schema.Categories.CategoryExternalModulesDictionaryOID);
            _ValidateCategory(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.UserSessionOID);
            _ValidateCategory(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.UserSessionsDictionaryOID);
            _ValidateCategory(Managment.TaskManager.Schema.Categories.TaskCategoryOID);
            _ValidateCategory(Managment.TaskManager.Schema.Categories.TaskDictionaryCategoryOID);

            _ValidateCategory(SchemaManagement.Schema.Categories.SchemaDictionary);

            // Import categories

            using (var rm = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema", GetType().Assembly))
            {
                using (var s = new IO.StreamExWrapper(GetType().Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.xml")))
                {
                    // The base category schema is imported before the object-model categories
                    // below, and both before the validator runs.
                    _DeployerCategories.Import(s, rm, true, true);
                }
            }

            using (var rm = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectModel.Categories", GetType().Assembly))
            {
                using (var s = new IO.StreamExWrapper(GetType().Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectModel.Categories.xml")))
                {
                    _DeployerCategories.Import(s, rm, true, true);
                }
            }

            // Validate categories

            _Validator.CategoryValidationMode = CategoryValidationMode.EqualityOrInheritance;
            // Category and property checks are relaxed, so only the listed profile dictionary
            // object is created or checked here.
            _Validator.PropertiesValidationMode = PropertiesValidationMode.AtObjectCreation;

            // Read once, then reused for the validator entry and for all three attribute targets.
            OID profileDictionaryOID = ProfileDictionary.OID;
            OID profileDictionaryCategoryOID = ProfileDictionary.Category.OID;

            // One entry: the profile dictionary object under ServiceDictionariesOID via
            // ObjectHierarchy, with its category and a localized display name as its only
            // property.
            _Validator.AddValidatableObjects(new ObjectData[1] { 
                new ObjectData(ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                    ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
                    profileDictionaryOID, profileDictionaryCategoryOID,
                    new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(ObjectDataManagment.Resource.ProfileDictionaryName, ObjectDataManagment.Schema.PropertyTags.DisplayName) } ) });

            // Runs with the category and property modes set just above.
            _Validator.Validate();

            // Parallel to dictionaryOIDArray by index; every one of the three attributes is
            // pointed at the same profile dictionary.
            var attributeOIDArray = new OID[] {
                ProfileDictionary.Attributes.AvailableProfiles.OID,
                ProfileDictionary.Attributes.GlobalDefaultProfile.OID,
                Profiles.Schema.User.Attributes.DefaultProfile.OID
            };

            var dictionaryOIDArray = new OID[] {
                profileDictionaryOID,
                profileDictionaryOID,
                profileDictionaryOID
            };
			
	        // The profile dictionary object has already been handed to the validator, and only
	        // then are attributes pointed at it.
	        _SetDictionaryOIDToAttributes(_CategoryManager, attributeOIDArray, dictionaryOIDArray);

            // Import objects

            using (var rm = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectModel.Profiles.Schema.Objects.Profiles", GetType().Assembly))
            {
                // The profile objects go through the object deployer with their own resource set
                // for localized text.
                using (IO.StreamEx s = new IO.StreamExWrapper(GetType().Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectModel.Profiles.Schema.Objects.Profiles.xml")))
                {
                    _DeployerObjects.LocalizableImport(s, rm);
                }
            }

            using (var rm = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.LockUI.Schema", GetType().Assembly))
            {
                // One resource manager serves both LockUI files; the schema is imported before the
                // objects that use it.
                using (IO.StreamEx s = new IO.StreamExWrapper(GetType().Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.LockUI.Schema.xml")))
                {
                    _DeployerCategories.Import(s, rm, true, true);
                }

                using (IO.StreamEx s = new IO.StreamExWrapper(GetType().Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.LockUI.Objects.xml")))
                {
                    _DeployerObjects.LocalizableImport(s, rm);
                }
            }

            // Three index-aligned arrays: object, expected old category, new category. For
            // example, RootObjectOID moves from CategoryObjectOID to CategoryDataStorageOID. The
            // third object's expected old category is given as a literal OID string.
            _ValidateObjectCategories(
                new OID[] { ObjectDataManagment.Schema.Objects.RootObjectOID, ObjectDataManagment.Schema.Objects.SystemDictionariesOID, ObjectDataManagment.Schema.Objects.ServiceDictionariesOID },
                new OID[] { Categories.Schema.Categories.CategoryObjectOID, Categories.Schema.Categories.CategoryObjectOID, Converters.OID.FromString("000000040E25F10D0C5749569CAD47D25B4A80C6") },
                new OID[] { ObjectDataManagment.Schema.Categories.CategoryDataStorageOID, ObjectDataManagment.Schema.Categories.CategoryDictionaryOfSystemDictionariesOID, ObjectDataManagment.Schema.Categories.CategoryDictionaryOfServiceDictionariesOID });

            System.Diagnostics.Trace.WriteLine(ObjectDataManagment.Resource.CategorySchemaValidatingFinished);
        }

        /// <summary>
        /// Re-types each objectOIDs[i] to newCategoryOIDs[i] only if its current category is
        /// missing, has a value discriminator of 10, or equals oldCategoryOIDs[i]. Any other
        /// category is left alone. The three arrays must have equal length, and the read results
        /// are indexed as if aligned with objectOIDs.
        /// </summary>
        private void _ValidateObjectCategories(OID[] objectOIDs, OID[] oldCategoryOIDs, OID[] newCategoryOIDs)
        {
            using (TransactionLocker connection = new TransactionLocker(_Connection, LockType.Write))
            {
                var oldCategories = connection.Connection.GetObjectProperties(objectOIDs, new UserPropertyTag[] { new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID) });

                var newObjectOIDs = new List<OID>(objectOIDs.Length);
                var newProperties = new List<UserProperty[]>(objectOIDs.Length);

                for (int i = 0; i < oldCategories.Length; i++)
                {
                    // The null and length tests come first so [0] is read only when a value
                    // exists. Example: root still in CategoryObjectOID is rewritten; root already
                    // in CategoryDataStorageOID is skipped, so a second run writes nothing.
                    if (oldCategories[i] == null || oldCategories[i].Length == 0 ||
                        oldCategories[i][0].Value.Discriminator == 10 ||
                        Converters.OID.Equals(oldCategories[i][0].Value.GetoidVal(), oldCategoryOIDs[i]))
                    {
                        newObjectOIDs.Add(objectOIDs[i]);

                        newProperties.Add(new UserProperty[] {
                            Converters.Properties.UserPropertyBuilder.Create(newCategoryOIDs[i], ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID) });
                    }
                }

                // Matching objects are written in one batch, and the write is skipped when none
                // matched.
                if (newProperties.Count != 0)
                {
                    connection.Connection.WriteObjectProperties(newObjectOIDs.ToArray(), newProperties.ToArray(), false);
                }

                connection.CommitTransaction();
            }
        }

        /// <summary>
        /// Changes an attribute only when its current DictionaryOID differs from the target,
        /// passing just the DictionaryOID field. Once the attributes are set, later runs call
        /// ChangeAttribute zero times.
        /// </summary>
        private static void _SetDictionaryOIDToAttributes(IManager categoryManager, OID[] attributeOIDs, OID[] dictionaryOIDs)
        {
            AttributeDescription.Fields fields = AttributeDescription.Fields.DictionaryOID;

            // The descriptions are assumed to come back in the order of attributeOIDs. Their tags are read
            // too: ChangeAttribute accepts a dictionary only on a reference-typed attribute.
            AttributeDescription[] attributeDescriptions = categoryManager.GetAttributeDescriptions(attributeOIDs, fields | AttributeDescription.Fields.Tag);

            // Iterates over attributeOIDs, so dictionaryOIDs and the returned descriptions must
            // have at least that many elements.
            for (int i = 0; i < attributeOIDs.Length; i++)
            {
                if (!Converters.OID.Equals(attributeDescriptions[i].DictionaryOID, dictionaryOIDs[i]))
                {
                    attributeDescriptions[i].DictionaryOID = dictionaryOIDs[i];
                    categoryManager.ChangeAttribute(attributeDescriptions[i], fields);
                }
            }
        }


        /// <summary>
        /// Adds no cleanup of its own; the injected manager, deployers and validator are not
        /// disposed here.
        /// </summary>
        protected override void Dispose(bool disposed)
        {
            base.Dispose(disposed);
        }
    }
}
