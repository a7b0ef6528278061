using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectImageControl
{
    /// <summary>
    /// Dialog that picks an icon image: the current image, the images the caller offers (AddItem)
    /// and images the user loads from files.
    /// </summary>
    public class SelectImageForm : Form, IPersistComponentSettings
    {
        private const int _ImageSize = 48;

        private readonly ListView _ListView = new ListView();
        private readonly ImageList _ImageList = new ImageList();
        private readonly Button _BrowseButton = new Button();
        private readonly Button _OKButton = new Button();
        private readonly Button _CancelButton = new Button();
        private readonly SelectImageFormSettings _Settings = new SelectImageFormSettings();
        private Image _Image;

        public SelectImageForm()
        {
            Text = Resources.SelectImageFormText;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 320);

            _ImageList.ColorDepth = ColorDepth.Depth32Bit;
            _ImageList.ImageSize = new Size(_ImageSize, _ImageSize);
            _ListView.LargeImageList = _ImageList;
            _ListView.View = System.Windows.Forms.View.LargeIcon;
            _ListView.MultiSelect = false;
            _ListView.HideSelection = false;
            _ListView.Location = new Point(8, 8);
            _ListView.Size = new Size(404, 268);
            _ListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _ListView.SelectedIndexChanged += delegate { _OKButton.Enabled = _ListView.SelectedItems.Count > 0; };
            _ListView.ItemActivate += delegate { DialogResult = DialogResult.OK; };

            _BrowseButton.Text = Resources.SelectImageBrowseText;
            _BrowseButton.Location = new Point(8, 286);
            _BrowseButton.Size = new Size(90, 24);
            _BrowseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _BrowseButton.Click += _BrowseButton_Click;

            _OKButton.Text = Resources.SelectImageOKText;
            _OKButton.DialogResult = DialogResult.OK;
            _OKButton.Enabled = false;
            _OKButton.Location = new Point(242, 286);
            _OKButton.Size = new Size(80, 24);
            _OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            _CancelButton.Text = Resources.SelectImageCancelText;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(332, 286);
            _CancelButton.Size = new Size(80, 24);
            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            AcceptButton = _OKButton;
            CancelButton = _CancelButton;
            Controls.AddRange(new Control[] { _ListView, _BrowseButton, _OKButton, _CancelButton });
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// The image chosen now; it is shown first and selected.
        /// </summary>
        public Image Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                if (value != null)
                    _AddItem(Resources.SelectImageCurrentText, value, true);
            }
        }

        /// <summary>
        /// The image of the selected item; null when nothing is selected.
        /// </summary>
        public Image SelectedImage
        {
            get { return _ListView.SelectedItems.Count > 0 ? (Image)_ListView.SelectedItems[0].Tag : null; }
        }

        /// <summary>
        /// Offers one more image.
        /// </summary>
        public void AddItem(string name, Image image)
        {
            _AddItem(name, image, false);
        }

        /// <summary>
        /// Removes all offered images except the current one.
        /// </summary>
        public void Clear()
        {
            for (int i = _ListView.Items.Count - 1; i >= 0; i--)
            {
                if (!ReferenceEquals(_ListView.Items[i].Tag, _Image))
                    _ListView.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// A copy of the image scaled to the given size, drawn with high-quality interpolation.
        /// </summary>
        public static Image ResizeImage(Image image, int width, int height)
        {
            if (image == null)
                return null;
            Bitmap result = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.DrawImage(image, new Rectangle(0, 0, width, height));
            }
            return result;
        }

        private void _AddItem(string name, Image image, bool select)
        {
            _ImageList.Images.Add(ResizeImage(image, _ImageSize, _ImageSize));
            ListViewItem item = new ListViewItem(name, _ImageList.Images.Count - 1) { Tag = image };
            _ListView.Items.Add(item);
            if (select)
                item.Selected = true;
        }

        private void _BrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Resources.ImageFilter + "|*.ico|*.ico|*.bmp|*.bmp";
                if (!string.IsNullOrEmpty(_Settings.LastFolder) && Directory.Exists(_Settings.LastFolder))
                    dialog.InitialDirectory = _Settings.LastFolder;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                _Settings.LastFolder = Path.GetDirectoryName(dialog.FileName);
                Image image = string.Equals(Path.GetExtension(dialog.FileName), ".ico", StringComparison.OrdinalIgnoreCase)
                    ? new Icon(dialog.FileName, _ImageSize, _ImageSize).ToBitmap()
                    : new Bitmap(new MemoryStream(File.ReadAllBytes(dialog.FileName)));
                _AddItem(Path.GetFileNameWithoutExtension(dialog.FileName), image, true);
            }
        }

        #region IPersistComponentSettings

        public bool SaveSettings { get; set; }

        public string SettingsKey
        {
            get { return _Settings.SettingsKey; }
            set { _Settings.SettingsKey = value; }
        }

        public void LoadComponentSettings()
        {
            if (!_Settings.FormSize.IsEmpty)
                Size = _Settings.FormSize;
        }

        public void ResetComponentSettings()
        {
            _Settings.Reset();
        }

        public void SaveComponentSettings()
        {
            _Settings.FormSize = Size;
            _Settings.Save();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _ImageList.Dispose();
            base.Dispose(disposing);
        }
    }
}
