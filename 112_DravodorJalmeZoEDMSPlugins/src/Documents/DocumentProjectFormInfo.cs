/*
 * Registers DocumentProjectForm as the in-place card for documents in the "Base projectable
 * document" category. It does so at high priority, overriding the standard document card form
 * named in OverridenFromsUniqueNames. The form framework reads this metadata, calls CreateInstance
 * to build a new DocumentProjectForm, and takes its commands from DocumentProjectFormActions.
 */
using System.Collections.Generic;
using ObjectModelPlugins = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using ObjectModelPluginsForms = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    public class DocumentProjectFormInfo
        : ObjectModelPluginsForms.IFormInfoOverride
    {

        #region IFormInfoOverride members

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Only the standard document card form is replaced. Other forms stay as they are.
                return new string[] {
                    global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName,
                };
            }
        }

        public ObjectModelPluginsForms.FormContext Context
        {
            get { return ObjectModelPluginsForms.FormContext.Inplace; }
        }

        public ObjectModelPluginsForms.FormPriority Priority
        {
            get { return ObjectModelPluginsForms.FormPriority.High; }
        }

        public ObjectModelPluginsForms.IForm CreateInstance()
        {
            // Each call builds a separate form instance, so nothing is shared between open cards.
            return new DocumentProjectForm();
        }

        public ObjectModelPluginsForms.IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IFormInfo members

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return DocumentProjectForm.UniqueName; }
        }

        public string Name
        {
            // Name and description reuse the DocumentForm resource strings rather than separate
            // project-form texts.
            get { return Resources.DocumentFormName; }
        }

        public string Description
        {
            get { return Resources.DocumentFormDescription; }
        }

        public string[] CategoryNames
        {
            // Matched by category name, so only documents of this category get the project form.
            get { return new string[] { "JalmeZo.EDMS.Document.Base projectable document" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo members

        public ObjectModelPlugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                List<ObjectModelPlugins.Commands.IActionInfo> actionInfos = new List<ObjectModelPlugins.Commands.IActionInfo>();
                // Copied into a new list, so callers get a fresh array on each read.
                actionInfos.AddRange(DocumentProjectFormActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
