/*
 * Document project form for outgoing letters. Its only change to the base form is how the "to
 * number" field is handled: when that field changes, its text is stored in the inherited
 * _ToNumber, and the inherited _ToNumberCategory is set to the incoming letter category id.
 * ActionPerform only forwards to the base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.OutgoingLetter
{
    [ToolboxItem(false), Browsable(false)]
    public partial class OutgoingLetterForm : DocumentProjectForm
    {
        public static string UniqueName = typeof (OutgoingLetterForm).FullName;

        public OutgoingLetterForm()
        {
            InitializeComponent();
        }

        protected override void DocumentForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            // Only the to-number field is handled. Changes to any other field end here without
            // calling the base handler.
            if (PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_TO_NUMBER))
            {
                // A null field value gives a null _ToNumber. Any other value is stored as its
                // ToString text.
                _ToNumber = e.DocumentCardField.Value == null ? null : e.DocumentCardField.Value.ToString();
                _ToNumberCategory = CA_IncomingLetter.CategoryId;

                return;
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
