/*
 * Registration descriptor that puts RecordForm in place of the standard inplace document card form
 * within one business-logic category. Each CreateInstance call returns a new RecordForm,
 * identified by RecordForm.UniqName. The form's commands are the standard inplace form's actions,
 * unchanged, so the replacement offers the same commands as the standard form.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.ProjectAutoSendToRegistration
{
    public class RecordFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Names the single standard form this one stands in for; a new array is built on every
        /// read.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        { get { return new string[] { DocumentCardInplaceForm.UniqueName }; } }

        #endregion

        #region IFormInfo Members

        public FormContext Context
        { get { return FormContext.Inplace; } }

        public FormPriority Priority
        { get { return FormPriority.Normal; } }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new RecordForm();
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            // Must equal the form's own FormUniqueName, which it does by reading the same static
            // field.
            get { return RecordForm.UniqName; }
        }

        public string Name
        {
            get { return Resource.RecordFormName; }
        }

        public string Description
        {
            // Description reuses the same resource text as Name.
            get { return Resource.RecordFormName; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] {
                    "JalmeZo.Business logic.Document project.Registration in department.Record"
                 };
            }
        }

        #endregion

        #region ICommandsInfo Members

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();

                // Copies the standard form's actions into a new array and adds none of its own, so
                // changing the returned array does not alter
                // DocumentCardInplaceFormActions.ActionInfos.
                actions.AddRange(DocumentCardInplaceFormActions.ActionInfos);

                return actions.ToArray();
            }
        }

        #endregion
    }
}
