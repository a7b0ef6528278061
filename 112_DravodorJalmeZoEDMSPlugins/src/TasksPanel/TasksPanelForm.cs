// No part held this form; written from its FormInfo (TasksPanelFormInfo: an in-place form of the "Document with tasks
// panel" category on the attribute EDMS_FIELD_DOCUMENT_EXECUTION, with the standard object container actions) and from
// its siblings built on ObjectContainerInplaceForm (Department/NumeratorForAutomaticRegistartionControl).
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.EDMS.Plugins.TasksPanel
{
    /// <summary>
    /// Panel of the document's tasks: the container of its execution tasks.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class TasksPanelForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static readonly string UniqueName = typeof(TasksPanelForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                return ObjectHolder == null ? null : ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION];
            }
        }
    }
}
