/*
 * A user control that pairs a warning picture with a link label on an info-colored background, at
 * most 24 pixels high and with no width limit. The constructor records the designer's link area
 * and then turns the link off; EnableLink restores that recorded area or clears all links.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
    /// <summary>
    /// A small label + a warning sign making up an easy control from 
    /// JalmeZo Object Model.
    /// </summary>
    public class WarningControl : UserControl
    {
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.PictureBox pictureBox1;

        private LinkArea _LinkArea { get; set; }

        public PictureBox PictureBox
        {
            get { return this.pictureBox1; }
        }

        public bool EnableLink
        {
            // Reports the link as on whenever the label holds any link.
            get { return Label.Links.Count != 0; }
            set
            {
                if (value == true)
                {
                    this.Label.LinkArea = this._LinkArea;
                }
                else
                {
                    this.Label.Links.Clear();
                }
            }
        }

        public WarningControl()
        {
            this.InitializeComponent();
            // Must be captured before EnableLink = false clears the links, because this recorded
            // area is what turning the link back on restores.
            this._LinkArea = this.Label.LinkArea;
            this.EnableLink = false;
        }

        public LinkLabel Label
        {
            get { return this.label1; }
        }

        #region GUI Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningControl));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.warning;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            // 
            // WarningControl
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(0, 24);
            this.Name = "WarningControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
