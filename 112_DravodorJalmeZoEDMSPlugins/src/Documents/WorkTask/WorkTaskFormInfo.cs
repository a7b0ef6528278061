/*
 * Registers WorkTaskForm as the in-place replacement for the document card only, for the work task
 * category. It takes that category's UniqueName from the schema rather than a literal string. Its
 * actions are the plain document form actions, which matches WorkTaskForm deriving from
 * DocumentForm rather than the project form.
 */
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.EDMS.Plugins.Documents.OutgoingLetter;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.WorkTask
{
    public class WorkTaskFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Unlike the letter forms, only the in-place card is overridden, and the project form is
        /// left as it is.
        /// </summary>
        public string[] OverridenFromsUniqueNames => new[] { DocumentCardInplaceForm.UniqueName };

        #endregion

        #region IFormInfo Members

        public FormContext Context => FormContext.Inplace;

        public FormPriority Priority => FormPriority.Normal;

        public IForm CreateInstance()
        {
            return new WorkTaskForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

        public Image Icon => null;

        public string UniqueName => WorkTaskForm.UniqueName;

        public string Name => Resources.DocumentFormName;

        public string Description => Resources.DocumentFormDescription;

        public string[] CategoryNames => new[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask.WorkTask.Category.UniqueName };

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a new array on each read from DocumentFormActions; no task-specific action is
        /// added.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();

                result.AddRange(DocumentFormActions.ActionInfos);

                return result.ToArray();
            }
        }
        #endregion
    }
}
