/*
 * Describes an in-place form plugin that stands in for the route execution author form.
 * CreateInstance builds a new ApprovalAutorForm on each call, while the display name, description
 * and icon come from the plugin resources and the actions are shared with ApprovalBaseFormActions.
 * The form declares high priority and names the replaced form through OverridenFromsUniqueNames.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    using Dravodor.JalmeZo.EDMS.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

    public class ApprovalAutorFormInfo : IFormInfoOverride
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => ApprovalBaseFormActions.ActionInfos;

        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }
        public IForm CreateInstance()
        {
            return new ApprovalAutorForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get
            {
                return Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources.image_Approval;
            }
        }

        /// <summary>
        /// Explicit interface member that returns the static field, so instance callers and code
        /// that only knows the type read the same identifier.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        public FormPriority Priority
        {
            get
            {
                return FormPriority.High;
            }
        }

        /// <summary>
        /// Other code refers to this form by this exact string, so changing it breaks those
        /// references.
        /// </summary>
        public static readonly string UniqueName = "ApprovalAutorForm_00000001F79BBAF881EA4AA3B00736883C037C9A";

        public string Name
        {
            get
            {
                return Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources.ApprovalAutorForm_Text;
            }
        }
        public string Description
        {
            get
            {
                return Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources.ApprovalAutorForm_Description;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // A new array is built on each read, so a caller that edits it does not change
                // later results.
                return new string[] { "JalmeZo.EDMS.Approval.Approval"};
            }
        }

        /// <summary>
        /// Returns null for every category name, including ones not in CategoryNames.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Uses the other form's own static UniqueName, so this list stays correct if that
                // identifier changes.
                return new string[] { Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorForm.UniqueName};
            }
        }
    }
}
