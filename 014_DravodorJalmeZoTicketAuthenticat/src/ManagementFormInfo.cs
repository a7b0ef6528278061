/*
 * Describes the ticket-authentication management form to its hosting framework: CreateInstance
 * builds a new ManagementForm, and that form returns this class's UniqueName as its
 * FormUniqueName. The form runs in place inside a container at normal priority, under one
 * category. It replaces the in-place object container form listed in OverridenFromsUniqueNames.
 * Its actions are the shared properties-control actions.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.TicketAuthentication.Plugin
{
    public class ManagementFormInfo : IFormInfoOverride
    {
        /// <summary>
        /// Shared identifier, also returned by ManagementForm.FormUniqueName.
        /// </summary>
        public static readonly string UniqueName = "TicketAuthentication.ManagementForm";

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new ManagementForm();
        }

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
            get { return Resources.ManagementFormDescription; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Ticket Authentication.Dictionary" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// The explicit interface member returns the same static value, so both access paths give
        /// one identifier.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resources.ManagementFormName; }
        }

        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Ticket Authentication.Dictionary\\Objects" }; }
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // Each read copies the shared base actions into a new array and adds no
                // form-specific actions.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
    }
}
