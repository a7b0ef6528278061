// Written for this plug-in from its caller (GalviNorAccountPropertyControl), beside the Blobby and BlobbyCategory it shows:
// a hint strip that shows one Blobby (its text, coloured by its category, and a link that runs its action), or hides
// itself when there is none.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.GalviNor.Plugin.SmoothRepresentation.FriendlyBlob
{
    internal class FriendlyBlob : UserControl
    {
        private readonly Label _TextLabel = new Label();
        private readonly LinkLabel _ActionLink = new LinkLabel();
        private Blobby _CurrentBlobby;

        public FriendlyBlob()
        {
            _ActionLink.Dock = DockStyle.Right;
            _ActionLink.AutoSize = true;
            _ActionLink.TextAlign = ContentAlignment.MiddleRight;
            _ActionLink.LinkClicked += _ActionLink_LinkClicked;
            _TextLabel.Dock = DockStyle.Fill;
            _TextLabel.TextAlign = ContentAlignment.MiddleLeft;
            _TextLabel.BackColor = Color.Transparent;
            _ActionLink.BackColor = Color.Transparent;
            Controls.Add(_TextLabel);
            Controls.Add(_ActionLink);
            _Show();
        }

        /// <summary>
        /// The hint shown; null hides the strip.
        /// </summary>
        public Blobby CurrentBlobby
        {
            get { return _CurrentBlobby; }
            set
            {
                _CurrentBlobby = value;
                _Show();
            }
        }

        public void SetError(string text)
        {
            CurrentBlobby = new Blobby { Category = BlobbyCategory.Error, Text = text };
        }

        public void SetInformation(string text)
        {
            CurrentBlobby = new Blobby { Category = BlobbyCategory.Information, Text = text };
        }

        public void ResetBlobby()
        {
            CurrentBlobby = null;
        }

        private void _Show()
        {
            Blobby blobby = _CurrentBlobby;
            Visible = blobby != null;
            if (blobby == null)
            {
                _TextLabel.Text = string.Empty;
                _ActionLink.Text = string.Empty;
                _ActionLink.Visible = false;
                return;
            }

            _TextLabel.Text = blobby.Text;
            // A hint without an action, or without a name for it, shows no link.
            _ActionLink.Visible = blobby.Action != null && !string.IsNullOrEmpty(blobby.ActionName);
            _ActionLink.Text = blobby.ActionName ?? string.Empty;

            switch (blobby.Category)
            {
                case BlobbyCategory.Warning:
                    BackColor = Color.FromArgb(255, 244, 196);
                    break;
                case BlobbyCategory.Error:
                    BackColor = Color.FromArgb(255, 214, 214);
                    break;
                default:
                    BackColor = Color.FromArgb(220, 245, 214);
                    break;
            }
        }

        private void _ActionLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Blobby blobby = _CurrentBlobby;
            if (blobby != null && blobby.Action != null)
            {
                blobby.Action();
            }
        }
    }
}
