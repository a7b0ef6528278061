/*
 * Shows a one-line strip with an icon next to a link label, for accept, information, error or
 * warning messages. The image type picks both the icon and a resting background color, and that
 * color is kept in `_BackColor` so the hover tint can be undone later. Once a context menu is
 * assigned, a mouse-down anywhere on the strip opens the menu at the click point. Clicks on the
 * child label and picture are forwarded after their coordinates are translated. While a menu is
 * assigned, hovering tints the strip BurlyWood. The tint is removed on mouse leave, on lost focus,
 * or when the menu closes with the pointer outside.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.FUIS.Properties;

namespace Dravodor.FUIS.Controls.AdditionalInformation
{
    /// <summary>
    /// Additional control for display some warning or error information.
    /// </summary>
    public class AdditionalInformationControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Create the AdditionalInformationControl object.
        /// </summary>
        public AdditionalInformationControl()
        {
            InitializeComponent();
            // Saves the link range set up by `InitializeComponent` from resources. `EnableLink`
            // can then bring links back after `Links.Clear` has removed them all.
            _LinkArea = this.Label.LinkArea;
            // Mouse-downs on the strip itself open the menu. The child controls reach the same
            // handler through their own forwarding handlers.
            this.MouseDown += new MouseEventHandler(AdditionalInformationControl_MouseDown);
        }

        /// <summary>
        /// Create the AdditionalInformationControl object using in passed parameter image type.
        /// </summary>
        /// <param name="imageType">Image type.</param>
        public AdditionalInformationControl(AdditionalInformationImageType imageType)
        {
            InitializeComponent();
            // Only this constructor and `Update` set `_BackColor`. With the parameterless
            // constructor it keeps its default `Color` value until `Update` is called.
            _UpdateImage(imageType);
            _LinkArea = this.Label.LinkArea;
            // Links start disabled here by clearing them. The range saved above lets `EnableLink =
            // true` restore them.
            this.EnableLink = false;
            this.MouseDown += new MouseEventHandler(AdditionalInformationControl_MouseDown);
        }

        /// <summary>
        /// Get the LinkLabel object.
        /// </summary>
        public LinkLabel Label { get { return label1; } }

        /// <summary>
        /// Get the PictureBox object.
        /// </summary>
        public PictureBox PictureBox { get { return pictureBox1; } }

        /// <summary>
        /// Get or set information about the enable of links.
        /// </summary>
        public bool EnableLink
        {
            // Disabling is done by clearing `Links`, so "enabled" means at least one link exists.
            get { return this.Label.Links.Count != 0; }
            set
            {
                // Setting `LinkArea` recreates a single link over the saved range.
                if (value)
                    this.Label.LinkArea = _LinkArea;
                else
                    this.Label.Links.Clear();
            }
        }

        /// <summary>
        /// Link range as first loaded. It is the value restored when links are enabled again.
        /// </summary>
        protected LinkArea _LinkArea { get; set; }
        /// <summary>
        /// Null means no menu: clicks do nothing and hovering leaves the color alone.
        /// </summary>
        private ContextMenuStrip _Menu = null;
        /// <summary>
        /// Resting background for the current image type, restored after hover highlighting.
        /// </summary>
        protected Color _BackColor;

        private void _UpdateImage(AdditionalInformationImageType imageType)
        {
            // Accept and Information use the Control color. Error and every other value, including
            // Warning through the default branch, use the Info color.
            switch (imageType)
            {
                case AdditionalInformationImageType.Accept:
                    this.pictureBox1.Image = Resources.ImageAccept;
                    // The chained assignment stores the same color as the live background and as
                    // the restore target.
                    _BackColor = this.BackColor = SystemColors.Control;
                    break;
                case AdditionalInformationImageType.Information:
                    this.pictureBox1.Image = Resources.Information;
                    _BackColor = this.BackColor = SystemColors.Control;
                    break;
                case AdditionalInformationImageType.Error:
                    this.pictureBox1.Image = Resources.delete2;
                    _BackColor = this.BackColor = SystemColors.Info;
                    break;
                default:
                    pictureBox1.Image = Resources.warning;
                    _BackColor = this.BackColor = SystemColors.Info;
                    break;
            }
        }

        /// <summary>
        /// Change the image and the text.
        /// </summary>
        /// <param name="message">Text information.</param>
        /// <param name="imageType">Image type.</param>
        public void Update(string message, AdditionalInformationImageType imageType)
        {
            // The text is set before the icon and colors change, and no link range is touched.
            this.Label.Text = message;
            this._UpdateImage(imageType);
        }

        /// <summary>
        /// Gets or sets the shortcut menu for the control.
        /// </summary>
        public virtual ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return _Menu;
            }
            set
            {
                // Unhooks `Closed` from the previous menu before replacing it, so that menu no
                // longer calls back into this strip. `-=` with a new delegate works because
                // delegates with the same target and method compare equal.
                if (_Menu != null)
                    _Menu.Closed -= new ToolStripDropDownClosedEventHandler(_Menu_Closed);
                _Menu = value;
                if (_Menu != null)
                    _Menu.Closed += new ToolStripDropDownClosedEventHandler(_Menu_Closed);
            }
        }

        private void AdditionalInformationControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Without a menu, clicks are ignored here.
            if (_Menu == null) return;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                // `e.Location` is in this control's client coordinates. The child handlers convert
                // their own coordinates first, so the menu appears under the pointer.
                _Menu.Show(this, e.Location);
            }
        }


        private void _Menu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // While the menu was open, `OnMouseLeave` returned early. If the pointer has left the
            // strip by the time the menu closes, the color is restored here. If the pointer is
            // still over the strip, the tint stays until the next leave.
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(Control.MousePosition))
            {
                this.BackColor = _BackColor;
            }
        }

        /// <summary>
        /// Event reacting on losing focus.
        /// </summary>
        /// <param name="e">Standard event argument.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Focus loss always drops the tint, whether or not a menu exists.
            this.BackColor = _BackColor;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Event reacting when mouse enter over control..
        /// </summary>
        /// <param name="e">Standard event argument.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // While the menu is visible, enter and leave are ignored entirely, including the base
            // events, so moving onto the menu does not flicker the color.
            if (_Menu != null)
                if (_Menu.Visible) return;
            if (_Menu != null)
                this.BackColor = Color.BurlyWood;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Event reacting when mouse leave the control.
        /// </summary>
        /// <param name="e">Standard event argument.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Same early return as on enter. `_Menu_Closed` takes over the restore while the menu
            // is open.
            if (_Menu != null)
                if (_Menu.Visible) return;
            if (_Menu != null)
                this.BackColor = _BackColor;
            base.OnMouseLeave(e);
        }

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            // Child hover is forwarded so the label and picture count as part of the strip.
            this.OnMouseEnter(e);
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            // Converts from label coordinates to screen coordinates and then to this control's
            // coordinates. For example, a label at (30,4) clicked at (5,2) gives (35,6) when the
            // strip has no border.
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
            // Same coordinate translation as for the label, so the menu opens where the picture
            // was clicked.
            Point p = this.PointToClient(this.pictureBox1.PointToScreen(e.Location));
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }

        #region Designer realization

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalInformationControl));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label1.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
            this.label1.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            // 
            // AdditionalInformationControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(0, 24);
            this.Name = "AdditionalInformationControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Link label with the message.
        /// </summary>
        protected System.Windows.Forms.LinkLabel label1;

        /// <summary>
        /// Picture with the message image.
        /// </summary>
        protected System.Windows.Forms.PictureBox pictureBox1;

        #endregion
    }
}
