/*
 * Describes two inplace signature forms for approval, one for the executor and one for the author.
 * Each declares itself an override of the matching execution form, referred to by that form's
 * unique name. Both share the approval action set, signature icon and category name. They differ
 * in the form they build, their display texts, unique name and priority. CreateInstance builds a
 * new form on every call.
 */
using System;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Executor-side description; the SignatureExecutorForm it creates overrides the form
    /// registered under ExecutionExecutorFormInfo.UniqueName.
    /// </summary>
    public class SignatureExecutorFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => ApprovalBaseFormActions.ActionInfos;

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            // Each read returns a new array, so a caller that changes it does not alter this
            // description.
            get { return new string[] { ExecutionExecutorFormInfo.UniqueName }; }
        }

        #endregion

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            // Normal priority, while the author-side description uses AboveNormal.
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new SignatureExecutorForm();
        }

        public IFormInfo Clone()
        {
            // Returns null instead of a copy.
            return null;
        }

        public Image Icon
        {
            get { return Resources.image_Signature; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            // The explicit interface member returns the static UniqueName field, so reading
            // through the type and through the interface gives the same value.
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resources.SignatureExecutorForm_Text; }
        }

        public string Description
        {
            get { return Resources.SignatureExecutorForm_Description; }
        }

        public string[] CategoryNames
        {
            // Both signature descriptions report this same category name.
            get { return new string[] { "JalmeZo.EDMS.Approval.Signature" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are supplied for any category.
            return null;
        }

        #endregion

        /// <summary>
        /// The override lists above match forms by names of this kind, so this value serves as the
        /// form's identity.
        /// </summary>
        public static readonly string UniqueName = "SignatureExecutorForm_000000000D50E6D8E3474B44849EDACB3214073F";
    }

    /// <summary>
    /// Author-side description; it overrides the form named by ExecutionAuthorForm.UniqueName and
    /// creates a SignatureAutorForm.
    /// </summary>
    public class SignatureAutorFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => ApprovalBaseFormActions.ActionInfos;

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { ExecutionAuthorForm.UniqueName }; }
        }

        #endregion

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            // AboveNormal, higher than the executor-side description's Normal.
            get { return FormPriority.AboveNormal; }
        }

        public IForm CreateInstance()
        {
            return new SignatureAutorForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return Resources.image_Signature; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resources.SignatureAutorForm_Text; }
        }

        public string Description
        {
            get { return Resources.SignatureAutorForm_Description; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.Approval.Signature" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Separate identifier for the author form, also returned through
        /// IExtensionContextInfo.UniqueName.
        /// </summary>
        public static readonly string UniqueName = "SignatureAutorForm_00000000535332E3EED54FC3A830B9B0FEF34A7F";
    }
}
