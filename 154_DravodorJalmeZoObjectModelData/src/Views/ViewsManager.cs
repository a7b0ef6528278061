/*
 * Loads, saves and creates views, which hold per-container display settings: columns, mobile
 * columns, expression, column sizing and quick-search field, stored as binary bodies on view
 * objects. LoadView finds the view descriptor for a data object and container attribute through
 * the session's views manager, then opens the view object and parses its Body and optional
 * MobileBody streams with FieldSettingsManager. SaveOrCreateView first gives the user a personal
 * view when the current one is missing or shared, then saves into it. The administrative
 * CreateDefaultView builds a column list from a document type and stores it in the shared default
 * view of the folder type's Documents container, creating that view if none exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
    public class ViewsManager : MarshalByRefObject, IViewManager
    {
        /// <summary>
        /// Used to open view objects and to reach the server-side views and categories managers;
        /// some methods use the session of the passed object instead.
        /// </summary>
        IJalmeZoSession _Session;

        public ViewsManager(IJalmeZoSession session)
        {
            _Session = session;
        }



        #region IViewManager Members
        public ViewInformation LoadView(IObjectHolder dataObject, IAttributeDescriptionHolder containerAttribute)
        {
            ViewInformation viewInformation = new ViewInformation();

            // A new object is looked up through its category id instead of its own id.
            if (dataObject.IsNew)
            {
                viewInformation.ViewDescriptor = this._Session.ViewsManager.GetViewFromCategory(dataObject.Category.Id, containerAttribute.Tag);
            }
            else
            {
                viewInformation.ViewDescriptor = this._Session.ViewsManager.GetView(dataObject.Id, containerAttribute.Tag);
            }

            // When no descriptor is found, null is returned, not an empty ViewInformation.
            if (viewInformation == null || viewInformation.ViewDescriptor == null)
            {
                return null;
            }

            // The descriptor from the lookup is kept; only the parsed settings are copied from the
            // view object's own load, whose descriptor would hold just the id.
            using (IObjectHolder viewObject = this._Session.OpenObject(viewInformation.ViewDescriptor.ID))
            {
                ViewInformation temporaryViewInformation = this.LoadView(viewObject);
                viewInformation.Columns = temporaryViewInformation.Columns;
                viewInformation.MobileColumns = temporaryViewInformation.MobileColumns;
                viewInformation.Expression = temporaryViewInformation.Expression;
                viewInformation.ColumnSizeMode = temporaryViewInformation.ColumnSizeMode;
                viewInformation.QuickSearchSelectedFieldName = temporaryViewInformation.QuickSearchSelectedFieldName;
            }

            return viewInformation;
        }

        public ViewInformation LoadView(IObjectHolder viewObject)
        {
            ViewInformation viewInformation = new ViewInformation();
            // Set before parsing so that a view without a body still comes back carrying its id.
            viewInformation.ViewDescriptor = new ViewDescriptor() { ID = viewObject.Id };

            // The view object's fetched-attribute list is saved here and restored in the finally
            // block, so narrowing it to Body for this read does not change what the caller's
            // object fetches afterwards.
            DS.TPropertyTag[] fetchedAttributes
                = ((IFetchedAttributes)viewObject).FetchedAttributes.ToArray();

            try
            {
                ((IFetchedAttributes)viewObject).ReSetFetchedAttributes(new DS.TPropertyTag[] { View.Attributes.Body.Tag });

                // Kept in a local variable because the stream paths return a new result from
                // FieldSettingsManager, and the field name has to be copied into it.
                string selectedField = null;

                IObjectPropertyHolder quickSearchSelectedFieldProperty = viewObject[View.Attributes.QuickSearchSelectedField.Tag];

                if (quickSearchSelectedFieldProperty != null && quickSearchSelectedFieldProperty.Exists)
                {
                    selectedField = viewInformation.QuickSearchSelectedFieldName = quickSearchSelectedFieldProperty.StringValue;
                }

                IObjectPropertyHolder bodyProperty = viewObject[View.Attributes.Body.Tag];

                // Without a body there are no columns, so the result carries only the id and the
                // quick-search field.
                if (!bodyProperty.Exists)
                {
                    return viewInformation;
                }

                using (System.IO.Stream stream = bodyProperty.OpenStream(BinaryStreamAccessMode.Read, true))
                {
                    IObjectPropertyHolder mobileBodyProperty = viewObject[View.Attributes.MobileBody.Tag];

                    // When a mobile body exists, it is parsed together with the main body;
                    // otherwise only the main body is parsed.
                    if (mobileBodyProperty.Exists)
                    {
                        using (System.IO.Stream mobileStream = mobileBodyProperty.OpenStream(BinaryStreamAccessMode.Read, true))
                        {
                            ViewInformation result = FieldSettingsManager.Load(stream, mobileStream, viewObject.Session);

                            result.ViewDescriptor = new ViewDescriptor() { ID = viewObject.Id };
                            result.QuickSearchSelectedFieldName = selectedField;

                            return result;
                        }
                    }
                    else
                    {
                        ViewInformation result = FieldSettingsManager.Load(stream, viewObject.Session);

                        result.ViewDescriptor = new ViewDescriptor() { ID = viewObject.Id };
                        result.QuickSearchSelectedFieldName = selectedField;

                        return result;
                    }

                }
            }finally
            {
                ((IFetchedAttributes)viewObject).ReSetFetchedAttributes(fetchedAttributes);
            }

        }



        /// <summary>
        /// Opens the view object by descriptor id, so the descriptor must refer to an existing
        /// view; changes are persisted only by SaveChanges after all properties are set.
        /// </summary>
        public void SaveView(ViewInformation viewInformation)
        {
            using (IObjectHolder viewObject = this._Session.OpenObject(viewInformation.ViewDescriptor.ID))
            {
                this.SaveViewToObject(viewInformation, viewObject);

                viewObject.SaveChanges();
            }
        }

        public ViewInformation CreateDefaultView(string name, IObjectHolder viewContainer, IAttributeDescriptionHolder containerAttribute, DS.OID templateViewID)
        {
            // The server picks the parent for the new view from the container and attribute. The
            // view is owned by the acting user, marked as the default user view and linked to
            // templateViewID.
            DS.OID parentOID = viewContainer.Session.ViewsManager.GetParentForNewUserView(viewContainer.Id, containerAttribute.Tag);

            ViewDescriptor newViewDescriptor = new ViewDescriptor();
            newViewDescriptor.ContainerTag = containerAttribute.Tag;
            newViewDescriptor.DefaultView = true;
            newViewDescriptor.Name = name;
            newViewDescriptor.ParentOID = parentOID;
            newViewDescriptor.TemplateViewID = templateViewID;
            newViewDescriptor.UserID = viewContainer.Session.ActAsUserOID;
            newViewDescriptor.UserView = true;

            ViewDescriptor viewDescriptor = this._Session.ViewsManager.CreateView(newViewDescriptor);

            // Only the descriptor is filled in; the columns stay empty until a later save.
            return new ViewInformation() { ViewDescriptor = viewDescriptor };
        }



        public void SaveViewToObject(ViewInformation viewInformation, IObjectHolder viewObject)
        {
            // The body is always rewritten from the given settings.
            using (System.IO.Stream bodyStream = viewObject[View.Attributes.Body.Tag].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
            {
                FieldSettingsManager.Save(viewInformation, bodyStream);
            }

            IObjectPropertyHolder quickSearchSelectedFieldProperty = viewObject[View.Attributes.QuickSearchSelectedField.Tag];

            // An empty or whitespace-only field name deletes the stored value instead of saving a
            // blank.
            if (quickSearchSelectedFieldProperty != null)
            {
                if (!string.IsNullOrWhiteSpace(viewInformation.QuickSearchSelectedFieldName))
                {
                    quickSearchSelectedFieldProperty.StringValue = viewInformation.QuickSearchSelectedFieldName;
                }
                else
                {
                    quickSearchSelectedFieldProperty.DeleteValue();
                }
            }

            IObjectPropertyHolder mobileBodyProperty = viewObject[View.Attributes.MobileBody.Tag];

            // The mobile body is written only when there are mobile columns. Otherwise any stored
            // mobile body is deleted, and LoadView then parses only the main body.
            if (viewInformation.MobileColumns != null && viewInformation.MobileColumns.Length > 0)
            {
                using (System.IO.Stream mobileStream = mobileBodyProperty.OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                {
                    FieldSettingsManager.SaveMobile(viewInformation, mobileStream);
                }
            }
            else
            {
                mobileBodyProperty.DeleteValue();
            }
        }

        public void SaveOrCreateView(ViewInformation viewInformation, IObjectHolder dataObject, IAttributeDescriptionHolder containedAttribute)
        {
            // A shared view, or no view at all, is not saved into: a new user view is created
            // first, with the old view as its template, and the settings are then saved there. An
            // existing user view is saved in place.
            if (viewInformation.ViewDescriptor == null || !viewInformation.ViewDescriptor.UserView)
            {
                ViewDescriptor viewDescriptor = new ViewDescriptor();

                DS.OID parentOID = ApplicationServer.Converters.OID.Unspecified;

                if (dataObject.IsNew)
                {
                    //dataObject as new is passed with category oid instead of object
                    parentOID = dataObject.Session.ViewsManager.GetParentAttributeForNewUserView(dataObject.Category.Id, containedAttribute.Tag);
                }
                else
                {
                    parentOID = dataObject.Session.ViewsManager.GetParentForNewUserView(dataObject.Id, containedAttribute.Tag);
                }

                viewDescriptor.ContainerTag = containedAttribute.Tag;
                viewDescriptor.DefaultView = true;
                // The name defaults to the container attribute's display name; a non-empty name on
                // the old descriptor replaces it.
                viewDescriptor.Name = containedAttribute.DisplayName;
                viewDescriptor.ParentOID = parentOID;

                if (viewInformation.ViewDescriptor != null)
                {
                    viewDescriptor.TemplateViewID = viewInformation.ViewDescriptor.ID;

                    if (!string.IsNullOrEmpty(viewInformation.ViewDescriptor.Name))
                    {
                        viewDescriptor.Name = viewInformation.ViewDescriptor.Name;
                    }
                }

                viewDescriptor.UserID = dataObject.Session.ActAsUserOID;
                viewDescriptor.UserView = true;

                // Only the id of the created view is taken; the descriptor built here, with its
                // template and user fields, becomes the one held by viewInformation.
                viewDescriptor.ID = dataObject.Session.ViewsManager.CreateView(viewDescriptor).ID;

                viewInformation.ViewDescriptor = viewDescriptor;
            }

            this.SaveView(viewInformation);
        }
        #endregion

        #region IAdministrativeViewsManager Members
        public void CreateDefaultView(DocumentType.DocumentTypeDescription documentTypeDescription, params DS.TPropertyTag[] ignoredTags)
        {
            ViewDescriptor administrativeViewDescriptor =
                this._GetOrCreateAdministrativeViewDescriptor(
                    documentTypeDescription.FolderTypeOID,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag
                );

            // Returns without saving when the folder type's category or its Documents attribute
            // cannot be found, because no administrative view can then be created.
            if (administrativeViewDescriptor == null)
            {
                return;
            }

            ViewInformation viewInformation = new ViewInformation()
                {
                    ViewDescriptor = administrativeViewDescriptor,
                    Columns = this._GetFieldSettings(documentTypeDescription, ignoredTags)
                };

            this.SaveView(viewInformation);
        }

        /// <summary>
        /// Builds columns in a fixed order: category OID, the has-attachment field if present, the
        /// display name, the remaining document fields in document-type order, and finally creation
        /// time. A field is dropped when a description is missing, when it is hidden (except
        /// PR_HAS_ATTACH), when it is multi-valued, when it is in ignoredTags or when the category
        /// lacks the attribute.
        /// </summary>
        private IFieldSettings[] _GetFieldSettings(DocumentType.DocumentTypeDescription documentTypeDescription, params DS.TPropertyTag[] ignoredTags)
        {
            // Uses the property-tag comparer so tags match by value; only the keys are used.
            Dictionary<DS.TPropertyTag, object> ignoredProperties =
                new Dictionary<DS.TPropertyTag, object>(ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);

            if (ignoredTags != null)
            {
                TemplateLibrary.Sets.FillDictionary(ignoredProperties, ignoredTags);
            }

            // Looks the category up by name and takes element 0 of the result.
            ICategoryDescriptionHolder folderCategoryDescriptionInfo =
                this._Session.CategoriesManager.FindCategories(
                    new string[] { documentTypeDescription.Category.Name }
                )[0];

            if (folderCategoryDescriptionInfo == null)
            {
                return new FieldSettings[0];
            }

            FieldSettings hasAttachmentFieldInformation = null;
            FieldSettings displayNameFieldInformation = null;

            List<FieldSettings> documentFieldsInformation = new List<FieldSettings>();

            foreach (DocumentType.DocumentTypeFieldDescription documentTypeFieldDescription in documentTypeDescription.Fields)
            {
                if (
                    documentTypeFieldDescription == null ||
                    documentTypeFieldDescription.AttributeDescription == null ||
                    documentTypeFieldDescription.AttributeDescription2 == null
                )
                {
                    continue;
                }

                // A culture-sensitive, case-sensitive comparison of the attribute name.
                bool isHasAttachmentField =
                    string.Compare(documentTypeFieldDescription.AttributeDescription.Name,
                                   "PR_HAS_ATTACH") == 0;

                // The attachment field is kept even when it is hidden.
                if (documentTypeFieldDescription.AttributeDescription2.Hidden && !isHasAttachmentField)
                {
                    continue;
                }

                if (DS.TPropertyTagExtensions.IsMultiValue(documentTypeFieldDescription.AttributeDescription.Tag) ||
                    ignoredProperties.ContainsKey(documentTypeFieldDescription.AttributeDescription.Tag))
                {
                    continue;
                }

                IAttributeDescriptionHolder currentAttributeInformation =
                    folderCategoryDescriptionInfo[documentTypeFieldDescription.AttributeDescription.Tag];

                try
                {
                    if (currentAttributeInformation == null || currentAttributeInformation.AttributeDescription == null)
                    {
                        continue;
                    }

                    FieldSettings fieldInformation = new FieldSettings(currentAttributeInformation);

                    if (isHasAttachmentField)
                    {
                        hasAttachmentFieldInformation = fieldInformation;
                    }
                    else if (DS.TPropertyTagExtensions.IsEquals(documentTypeFieldDescription.AttributeDescription.Tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                    {
                        // Held aside so it can be placed ahead of the other document fields.
                        displayNameFieldInformation = fieldInformation;
                        continue;
                    }
                    else
                    {
                        documentFieldsInformation.Add(fieldInformation);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // A disposed attribute description skips only this field and does not fail the
                    // whole list.
                    continue;
                }
            }

            List<FieldSettings> fieldSettings = new List<FieldSettings>();

            // Always added as the first column.
            fieldSettings.Add(new FieldSettings(folderCategoryDescriptionInfo[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]));

            if (hasAttachmentFieldInformation != null)
            {
                fieldSettings.Add(hasAttachmentFieldInformation);
            }

            if (displayNameFieldInformation != null)
            {
                fieldSettings.Add(displayNameFieldInformation);
            }

            fieldSettings.AddRange(documentFieldsInformation);

            IAttributeDescriptionHolder creationTimeInformation = folderCategoryDescriptionInfo[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime];

            if (creationTimeInformation != null)
            {
                FieldSettings creationTimeFieldInformation = new FieldSettings(creationTimeInformation);
                // Creation time carries sort index 0 with descending order.
                creationTimeFieldInformation.SortIndex = 0;
                creationTimeFieldInformation.SortOrder = System.Windows.Forms.SortOrder.Descending;

                fieldSettings.Add(creationTimeFieldInformation);
            }
            else
            {
                // A category without a creation-time attribute stops the whole default-view
                // creation.
                throw new ApplicationException("ObjectCreationTime attribute not found");
            }

            return fieldSettings.ToArray();
        }

        private ViewDescriptor _GetOrCreateAdministrativeViewDescriptor(DS.OID categoryOID, DS.TPropertyTag containerTag)
        {
            ViewDescriptor viewDescriptor = this._GetAdministrativeViewDescriptor(categoryOID, containerTag);

            if (viewDescriptor != null)
            {
                return viewDescriptor;
            }

            return this._CreateAdministrativeViewDescriptor(categoryOID, containerTag);
        }

        private ViewDescriptor _GetAdministrativeViewDescriptor(DS.OID categoryOID, DS.TPropertyTag containerTag)
        {
            ViewDescriptor[] viewDescriptors =
                this._Session.ViewsManager.GetAvailableViewsByCategory(categoryOID, containerTag);

            foreach (ViewDescriptor viewDescriptor in viewDescriptors)
            {
                // The administrative view is the default view that no user owns; the first match
                // is returned.
                if (viewDescriptor.DefaultView && !viewDescriptor.UserView)
                {
                    return viewDescriptor;
                }
            }

            return null;
        }

        private ViewDescriptor _CreateAdministrativeViewDescriptor(DS.OID categoryOID, DS.TPropertyTag containerTag)
        {
            // Takes the entry for the single requested OID; null means the category was not found.
            ICategoryDescriptionHolder categoryDescription = this._Session.CategoriesManager.GetCategories(new DS.OID[] { categoryOID })[0];

            if (categoryDescription == null)
            {
                return null;
            }

            IAttributeDescriptionHolder containerAttributeDescription = categoryDescription[containerTag];

            if (containerAttributeDescription == null)
            {
                return null;
            }

            ViewDescriptor viewDescriptor = new ViewDescriptor();
            viewDescriptor.ContainerTag = containerTag;
            viewDescriptor.DefaultView = true;
            viewDescriptor.Name = containerAttributeDescription.DisplayName;
            // The shared view is placed under the container attribute's own OID, whereas user
            // views get their parent from the server.
            viewDescriptor.ParentOID = containerAttributeDescription.AttributeDescription.AttributeOID;
            viewDescriptor.UserView = false;
            
            return this._Session.ViewsManager.CreateView(viewDescriptor);
        }
        #endregion
    }
}
