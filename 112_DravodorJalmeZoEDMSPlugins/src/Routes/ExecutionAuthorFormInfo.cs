/*
 * Registers a low-priority, in-place form for the route "Execution point" category that overrides
 * the standard in-place document card. CreateInstance builds a new ExecutionAuthorForm on each
 * call, the actions come from the approval base form, and the unique name is the one
 * ExecutionAuthorForm declares.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


namespace Dravodor.JalmeZo.EDMS.Plugins.Routes {
    public class ExecutionAuthorFormInfo : IFormInfoOverride {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalBaseFormActions.ActionInfos;

        // Public properties
        public FormContext Context {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority {
            get { return FormPriority.Low; }
        }

        public IForm CreateInstance() {
            return new ExecutionAuthorForm();
        }

        /// <summary>
        /// Returns null, so there is no copy of this info object.
        /// </summary>
        public IFormInfo Clone() {
            return null;
        }

        public Image Icon {
            get { return Resources.image_PointExecutionAuthor; }
        }

        string IExtensionContextInfo.UniqueName {
            get { return ExecutionAuthorForm.UniqueName; }
        }

        public string Name {
            get { return Resources.ExecutionAuthorForm_Text; }
        }

        public string Description {
            get { return Resources.ExecutionAuthorForm_Description; }
        }

        public string[] CategoryNames {
            get {
                // The category is matched by this exact name, so the string has to stay equal to
                // the category's registered name.
                return new string[] {
                    "JalmeZo.EDMS.Routes.Execution point"
                };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName) {
            return null;
        }

        /// <summary>
        /// This form stands in for the in-place document card form on the listed category.
        /// </summary>
        public string[] OverridenFromsUniqueNames {
            get {
                return new string[] {
                    DocumentCardInplaceForm.UniqueName
                };
            }
        }
    }
}
