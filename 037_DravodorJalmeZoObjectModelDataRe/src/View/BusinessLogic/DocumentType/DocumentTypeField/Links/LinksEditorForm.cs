using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.Links
{
    /// <summary>
    /// Dialog around <see cref="LinksEditorControl"/>. OK writes the links to the field's object
    /// holder and closes only when the control accepts them.
    /// </summary>
    public class LinksEditorForm : Form
    {
        private readonly LinksEditorControl _LinksEditorControl;

        public LinksEditorForm()
        {
            Text = Resources.EditLinksButtonCaption;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(640, 480);

            var okButton = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            cancelButton.Location = new System.Drawing.Point(ClientSize.Width - cancelButton.Width - 8, ClientSize.Height - cancelButton.Height - 8);
            okButton.Location = new System.Drawing.Point(cancelButton.Left - okButton.Width - 6, cancelButton.Top);
            okButton.Click += _OkButton_Click;

            _LinksEditorControl = new LinksEditorControl
            {
                Location = new System.Drawing.Point(0, 0),
                Size = new System.Drawing.Size(ClientSize.Width, okButton.Top - 8),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };

            Controls.Add(_LinksEditorControl);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FontApplier.ApplyFont(this);
        }

        public void Initialize(IObjectHolder fieldObjectHolder)
        {
            _LinksEditorControl.Initialize(fieldObjectHolder);
        }

        private void _OkButton_Click(object sender, EventArgs e)
        {
            if (_LinksEditorControl.Save())
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
