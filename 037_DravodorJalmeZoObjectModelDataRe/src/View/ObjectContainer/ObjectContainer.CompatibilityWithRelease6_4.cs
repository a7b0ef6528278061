/*
 * Saves the column layout of an object container grid as a view for the current user. Both Save
 * overloads order the field settings by display index. When the target view is missing or is not a
 * user view, they first create a user-owned view, parented and named from the contained attribute
 * and linked to the old view as its template. The ordered fields are then written into that view
 * through the session's view manager. The first overload looks up the active view itself and makes
 * a new view the default for the object and tag; the second takes the view from the caller and
 * does neither.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    internal static class ObjectContainerViewSupport
    {
        // Сохраняет параметры отображения

        /// <summary>
        /// This method saves information about the presentation of the object container
        /// on the "root" attribute of the object
        /// </summary>
        public static void Save(IObjectHolder holder, IDataGridViewFieldSettingsCollection fieldsCollection, IAttributeDescriptionHolder containedAttribute)
        {
            ViewDescriptor viewDescriptor = (ViewDescriptor)
                    holder.Session.ViewManager.GetActiveViewDescriptor(holder, containedAttribute);

            // Keying by DisplayIndex keeps the fields in ascending display order. When two fields
            // share an index, the later one replaces the earlier, so only one of them is saved.
            SortedDictionary<int, IFieldSettings> fieldSettingsMap = 
                new SortedDictionary<int, IFieldSettings>();

            for (int i = 0; i < fieldsCollection.Count; ++i)
            {
                IFieldSettings field = fieldsCollection[i];
                fieldSettingsMap[field.DisplayIndex] = field;
            }

            // A missing or non-user view is not written to; a new user view is created in its
            // place.
            if (viewDescriptor == null || ! viewDescriptor.UserView)
            {
                ViewDescriptor newView = new ViewDescriptor();

                DS.OID Parent = holder.Session.ObjectDataManager.ViewsManager.GetParentForNewUserView(
                    holder.Id, containedAttribute.Tag);

                newView.ContainerTag = containedAttribute.Tag;
                newView.DefaultView = true;
                newView.Name = containedAttribute.DisplayName;
                newView.ParentOID = Parent;
                if (viewDescriptor != null)
                {
                    newView.TemplateViewID = viewDescriptor.ID;
                    // The new view keeps the existing view's name when it has one, otherwise the
                    // attribute's display name set above.
                    if (! string.IsNullOrEmpty(viewDescriptor.Name))
                        newView.Name = viewDescriptor.Name;
                }
                newView.UserID = holder.Session.ActAsUserOID;
                newView.UserView = true;
                // The ID returned by CreateView is stored back so SetDefaultView and SaveView
                // refer to the created view.
                newView.ID = holder.Session.ObjectDataManager.ViewsManager.CreateView(newView).ID;
                viewDescriptor = newView;
                // Makes the new view the default for this object and contained attribute.
                holder.Session.ObjectDataManager.ViewsManager.SetDefaultView(newView.ID, holder.Id, containedAttribute.Tag);
            }

            holder.Session.ViewManager.SaveView(Sets.GetValueArray(fieldSettingsMap), viewDescriptor);
        }

        /// <summary>
        /// This method saves information about the presentation of the object container
        /// on the "root" attribute of the object within object container view descriptor
        /// </summary>
        public static void Save(
            ViewDescriptor viewDescriptor,
            IObjectHolder holder, 
            IDataGridViewFieldSettingsCollection fieldsCollection, 
            IAttributeDescriptionHolder containedAttribute)
        {
            SortedDictionary<int, IFieldSettings> fieldSettingsMap = new SortedDictionary<int, IFieldSettings>();

            for (int i = 0; i < fieldsCollection.Count; ++i)
            {
                IFieldSettings field = fieldsCollection[i];
                fieldSettingsMap[field.DisplayIndex] = field;
            }

            if (viewDescriptor == null || ! viewDescriptor.UserView)
            {
                ViewDescriptor newView = new ViewDescriptor();

                // A new object is resolved through its category, while a stored object uses its
                // own id to find the parent for the new view.
                DS.OID Parent = OID.Unspecified;
                if (holder.IsNew) Parent = holder.Session.ObjectDataManager.ViewsManager.GetParentAttributeForNewUserView(
                    holder.Category.Id, containedAttribute.Tag);
                else Parent = holder.Session.ObjectDataManager.ViewsManager.GetParentForNewUserView(
                    holder.Id, containedAttribute.Tag);

                newView.ContainerTag = containedAttribute.Tag;
                newView.DefaultView = true;
                newView.Name = containedAttribute.DisplayName;
                newView.ParentOID = Parent;
                if (viewDescriptor != null)
                {
                    newView.TemplateViewID = viewDescriptor.ID;
                    if (!string.IsNullOrEmpty(viewDescriptor.Name))
                        newView.Name = viewDescriptor.Name;
                }
                newView.UserID = holder.Session.ActAsUserOID;
                newView.UserView = true;
                newView.ID = holder.Session.ObjectDataManager.ViewsManager.CreateView(newView).ID;
                // Reassigning the parameter does not reach the caller, whose reference still
                // points to the original descriptor.
                viewDescriptor = newView;
            }

            holder.Session.ViewManager.SaveView(Sets.GetValueArray(fieldSettingsMap), viewDescriptor);
        }
    }
}
