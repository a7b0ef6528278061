/*
 * Registers the notifications routing panel as an inplace form of normal priority for objects of
 * the "JalmeZo.Email notifications.Library" category. CreateInstance builds the panel, whose
 * FormUniqueName returns the UniqueName field shared here. OverridenFromsUniqueNames names the
 * four forms this panel replaces for that category, and ActionInfos exposes the base properties
 * control actions unchanged.
 */
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using Dravodor.JalmeZo.EDMS.Plugins;
using Library = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Library;


namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    public class NotificationsRoutingManagementFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        /// <summary>
        /// The same value is returned by the panel's FormUniqueName and by the explicit
        /// IExtensionContextInfo.UniqueName, so all three stay in step.
        /// </summary>
        public static readonly string UniqueName = "NotificationsRoutingManagementForm";

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new NotificationsRoutingManagementForm();
        }

        /// <summary>
        /// Returns null, so no copy of this info object is produced.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        public string Description
        {
            get { return Resource.NotificationsRoutingManagementFormDescription; }
        }
        #endregion

        #region IExtensionContextInfo Members
        public string[] CategoryNames
        {
            // A new single-element array is built on every read, so callers cannot change a shared
            // list.
            get { return new string[]{"JalmeZo.Email notifications.Library"}; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category, so no category attributes are named for this panel.
            return null;
        }

        /// <summary>
        /// Explicit implementation, needed because the public static UniqueName field already uses
        /// that name on the class.
        /// </summary>
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get
            {
                return Resource.NotificationsRoutingManagementFormName;
            }
        }

        /// <summary>
        /// The last entry is a composed path string rather than a form class constant, and it must
        /// match that form's unique name exactly to be overridden.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new[]
                {
                    LibraryForm.UniqueName,
                    DocumentTypeContainerForm.UniqueName,
                    FolderAccessForm.UniqueName,
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access"
                };
            }
        }
        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Copies the base actions into a new list, so each read returns a fresh array.
                List<IActionInfo> actions = new List<IActionInfo>();
                actions.AddRange(BasePropertiesControlActions.ActionInfos);
                return actions.ToArray();
            }
        }

        #endregion
    }
}
