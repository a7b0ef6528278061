/*
 * Shows one status line (an icon beside a link label) and turns it into a clickable menu surface
 * when a ContextMenuStrip is assigned. The typed constructor picks the icon and a resting
 * background, saves the label's link area and switches the link off. It also subscribes to its own
 * MouseDown, so a left or right click opens the menu at the cursor. Mouse enter, leave and down on
 * the picture box and label are forwarded to this control, so the whole strip reacts as one
 * surface. Hover turns the background BurlyWood; leaving, closing the menu or losing focus brings
 * back the colour kept in _BackColor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Controls.AdditionalInformation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
    /// <summary>
    /// Контрол отображения диалоговой информации у поля для ввода и задания правил
	/// размещения ограничений (например, обязательное для заполнения поле, число символов в котором
	/// ограниченно и т. д.)
    /// </summary>
    public partial class AdditionalInformationControl : UserControl
    {
        /// <summary>
        /// Resting background set by _UpdateImage; every handler that ends a highlight restores
        /// this value rather than a fixed colour.
        /// </summary>
        protected Color _BackColor;
        private ContextMenuStrip _Menu;
        #region _LinkArea
        /// <summary>
        /// Link area captured from the designer-built label, kept so that EnableLink = true can
        /// restore it after the links were cleared.
        /// </summary>
        protected LinkArea _LinkArea
        {
            get;
            set;
        }
        #endregion
        #region PictureBox
        public PictureBox PictureBox
        {
            get
            {
                return this.pictureBox1;
            }
        }
        #endregion
        #region EnableLink
        /// <summary>
        /// Reads true while the label has any link; false clears all links, true reapplies the
        /// saved _LinkArea.
        /// </summary>
        public bool EnableLink
        {
            get
            {
                return this.Label.Links.Count != 0;
            }
            set
            {
                if (value)
                    this.Label.LinkArea = this._LinkArea;
                else
                    this.Label.Links.Clear();
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// This constructor only builds the child controls: it sets no image, saves no link area
        /// and does not subscribe to MouseDown, so clicks here open no menu.
        /// </summary>
        public AdditionalInformationControl()
        {
            InitializeComponent();
        }

        public AdditionalInformationControl(AdditionalInformationImageType imageType)
        {
            InitializeComponent();

            this._UpdateImage(imageType);
            // Must run before EnableLink = false, because clearing the links first would leave
            // nothing worth saving to restore later.
            this._LinkArea = this.Label.LinkArea;
            this.EnableLink = false;

            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AdditionalInformationControl_MouseDown);
        }
        #endregion

        private void _UpdateImage(AdditionalInformationImageType imageType)
        {
            // Accept, Information and Error get the Control background; any other value, such as
            // Warning, falls to the default case with the Info background.
            switch (imageType)
            {
                case AdditionalInformationImageType.Accept:
                    this.pictureBox1.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageAccept;
                    this._BackColor = this.BackColor = SystemColors.Control;
                    break;
                case AdditionalInformationImageType.Information:
                    this.pictureBox1.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.Information;
                    this._BackColor = this.BackColor = SystemColors.Control;
                    break;
                case AdditionalInformationImageType.Error:
                    this.pictureBox1.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.delete2;
                    this._BackColor = this.BackColor = SystemColors.Control;
                    break;
                default:
                    this.pictureBox1.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.warning;
                    this._BackColor = this.BackColor = SystemColors.Info;
                    break;
            }
        }
        #region Update
        /// <summary>
        /// Text is set before the image, and _UpdateImage also rewrites _BackColor, so later
        /// restores use the colour of the new type.
        /// </summary>
        public void Update(string message, AdditionalInformationImageType imageType)
        {
            this.Label.Text = message;
            this._UpdateImage(imageType);
        }
        #endregion

        #region ContextMenuStrip
        public virtual ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return this._Menu;
            }
            // The Closed handler is moved from the old menu to the new one, so a replaced menu no
            // longer resets this control; null turns off both the click menu and the hover
            // highlight.
            set
            {
                if (this._Menu != null)
                    this._Menu.Closed -= this._Menu_Closed;
                this._Menu = value;
                if (this._Menu != null)
                    this._Menu.Closed += this._Menu_Closed;
            }
        }
        #endregion

        private void AdditionalInformationControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this._Menu == null)
                return;

            // Only the left and right buttons open the menu; the location is relative to this
            // control, which the child forwarders rely on.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                this._Menu.Show(this, e.Location);
            }
        }

        private void _Menu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // When the menu closes with the cursor still over the control, the highlight stays,
            // because no MouseLeave will follow to clear it.
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(Control.MousePosition))
            {
                this.BackColor = _BackColor;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.BackColor = _BackColor;
            base.OnLostFocus(e);
        }

        #region Label
        public LinkLabel Label
        {
            get
            {
                return this.label1;
            }
        }
        #endregion

        protected override void OnMouseEnter(EventArgs e)
        {
            // While the menu is open, enter and leave return early and skip the base call, so the
            // highlight stays steady and subscribers get no event.
            if (this._Menu != null && this._Menu.Visible)
                return;

            if (_Menu != null)
                this.BackColor = System.Drawing.Color.BurlyWood;
            
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (this._Menu != null && this._Menu.Visible)
                return;

            if (_Menu != null)
                this.BackColor = _BackColor;
            
            base.OnMouseLeave(e);
        }

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            // Converts the click from label coordinates to this control's coordinates through
            // screen space, e.g. with the label at (30, 4), a click at (5, 5) becomes (35, 9), so
            // the menu opens where the user clicked.
            Point p = this.PointToClient(this.label1.PointToScreen(e.Location));
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Same conversion as for the label, applied to the picture box.
            Point p = this.PointToClient(this.pictureBox1.PointToScreen(e.Location));
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }
    }
}
