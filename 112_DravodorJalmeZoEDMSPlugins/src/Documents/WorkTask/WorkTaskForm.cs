/*
 * Card for work tasks. When a new task is created, the author field is set to the user the session
 * acts as. On an existing task opened by someone other than its author, the content,
 * implementation term and real deadline fields are made read-only. Each field is changed only if
 * the card actually contains it.
 */
using System.ComponentModel;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.WorkTask
{
    [ToolboxItem(false), Browsable(false)]
    public partial class WorkTaskForm : DocumentForm
    {
        public static string UniqueName = typeof (WorkTaskForm).FullName;

        public WorkTaskForm()
        {
            InitializeComponent();
        }

        protected override void _InitFields()
        {
            // The base fills the fields first, so the changes below override its values and
            // read-only flags.
            base._InitFields();
            if (ObjectHolder.IsNew)
            {
                {
                    IDocumentCardField documentCardField;
                    if ((documentCardField = Fields[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask.WorkTask.Attributes.Author]) != null)
                    {
                        // Uses ActAsUserOID, the user the session acts as.
                        documentCardField.Value = ObjectHolder.Session.ActAsUserOID;
                    }
                }
            }
            else if (CurrentUserIsAuthor == false)
            {
                // Reached only for an existing task whose current user is not the author. Fields
                // that are not on the card are skipped.
                IDocumentCardField documentCardField;
                if ((documentCardField = Fields[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask.WorkTask.Attributes.Content]) != null)
                {
                    documentCardField.ReadOnly = true;
                }
                if ((documentCardField = Fields[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask.WorkTask.Attributes.TermImplementation]) != null)
                {
                    documentCardField.ReadOnly = true;
                }
                if ((documentCardField = Fields[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask.WorkTask.Attributes.DateFinishDeadlineReal]) != null)
                {
                    documentCardField.ReadOnly = true;
                }
            }
        }


        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
