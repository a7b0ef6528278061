// Not in the first commit: DocumentForm shows this panel (HeaderText, Description) when a message holds no document or the
// organization cannot be loaded; no part holds it. Written from that caller.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// A panel that says that the message holds no exchange document, or shows an error in its place.
    /// </summary>
    public class NoDocumentControl : UserControl
    {
        private PictureBox _PictureBoxInfo;
        private Label _LabelHeader;
        private Label _LabelDescription;

        public NoDocumentControl()
        {
            _PictureBoxInfo = new PictureBox() { Location = new Point(8, 8), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom, Image = Resource.document_info, TabStop = false };
            _LabelHeader = new Label() { Location = new Point(64, 8), AutoEllipsis = true, Name = "_LabelHeader", Text = "No document",
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            _LabelHeader.Font = new Font(_LabelHeader.Font, FontStyle.Bold);
            _LabelDescription = new Label() { Location = new Point(64, 32), Name = "_LabelDescription",
                Text = "This message holds no exchange document.",
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Size = new Size(666, 124);
            _LabelHeader.Size = new Size(Width - 72, 20);
            _LabelDescription.Size = new Size(Width - 72, Height - 40);
            Controls.Add(_LabelDescription);
            Controls.Add(_LabelHeader);
            Controls.Add(_PictureBoxInfo);
            Name = "NoDocumentControl";
        }

        public string HeaderText
        {
            get { return _LabelHeader.Text; }
            set { _LabelHeader.Text = value; }
        }

        public string Description
        {
            get { return _LabelDescription.Text; }
            set { _LabelDescription.Text = value; }
        }
    }
}
