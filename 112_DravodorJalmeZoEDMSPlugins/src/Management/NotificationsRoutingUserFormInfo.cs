/*
 * Registers the notifications-routing form with the plugin host. It is an in-place, high-priority
 * form bound to one schema category. CreateInstance builds a new form on each call, its name and
 * description come from resources, and its commands are the base properties-control actions.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    public class NotificationsRoutingUserFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// The explicit IExtensionContextInfo.UniqueName returns this same field, so both names
        /// always agree.
        /// </summary>
        public static readonly string UniqueName = "NotificationsRoutingUserForm";

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        public IForm CreateInstance()
        {
            return new NotificationsRoutingUserForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string Description
        {
            get { return Resource.NotificationsRoutingManagementFormDescription; }
        }

        public string[] CategoryNames
        {
            // The form is offered only for this one category, and each read returns a new array.
            get { return new string[] { "JalmeZo.Email notifications.Subsystem mailing of notifications" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        // ICommandsInfo
        public string Name
        {
            get { return Resource.NotificationsRoutingManagementFormName; }
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The base actions are copied into a new list, so each call returns a new array.
                // Changing that array leaves BasePropertiesControlActions.ActionInfos as it was.
                List<IActionInfo> actionInfos = new List<IActionInfo>(BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
    }
}
