/*
 * Registers ApprovalAddOthersForm for the approval-with-adding-others category in place of the two
 * forms named in OverridenFromsUniqueNames. It is an inplace form with Normal priority. Its icon,
 * name and description reuse the approval resources. It exposes only the base author/executor
 * actions.
 */
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Plugins.ApprovalAddOthers
{
    public class ApprovalAddOthersFormInfo : IFormInfoOverride
    {
        #region Constructors

        public ApprovalAddOthersFormInfo() : base() { }

        #endregion
        #region Properties

        /// <summary>
        /// Taken from the form type's full name, so renaming the class or moving it to another
        /// namespace changes this identifier.
        /// </summary>
        public static readonly string UniqueName = typeof(ApprovalAddOthersForm).FullName;

        ///<summary>Form context.</summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        ///<summary>Form priority.</summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        ///<summary>Creates an instance of the form.</summary>
        public IForm CreateInstance()
        {
            return new ApprovalAddOthersForm();
        }

        ///<summary>Creates a copy of the form description.</summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources.image_Approval; }
        }

        string IExtensionContextInfo.UniqueName { get { return UniqueName; } }

        public string Name
        {
            get { return Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources.ApprovalAutorForm_Text; }
        }

        public string Description
        {
            get { return Dravodor.JalmeZo.EDMS.Plugins.Approval.Resources.ApprovalAutorForm_Description; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.Approval.Approval with adding other employees" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Unique names of the execution author/executor form and the approval author/executor
        /// form, which this form replaces for its category.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { Routes.ExecutionAuthorExecutorForm.ExecutionAuthorExecutorFormInfo.UniqueName, Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalAutorExecutorFormInfo.UniqueName }; }
        }
        /// <summary>
        /// Получить коллекцию настроек действий
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            // A new array is built on every access from the base author/executor actions only. The
            // form changes the behaviour of the existing agree and not-agree actions and adds no
            // action of its own.
            get
            { 
                var actionInfos = new List<IActionInfo>();

                actionInfos.AddRange(Routes.BaseAuthorExecutorForm.BaseAuthorExecutorFormActions.ActionInfos);

                return actionInfos.ToArray(); 
            }
        }

        #endregion

    }
}
