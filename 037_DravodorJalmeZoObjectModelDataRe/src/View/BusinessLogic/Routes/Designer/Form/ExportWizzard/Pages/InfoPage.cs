using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard.Pages
{
    /// <summary>
    /// Opening page of the export wizard. It shows only an image and a text from the page's
    /// resources and has no logic of its own.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class InfoPage : Page
    {
        public InfoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by the base class through the Controls collection, so
            // only the components container is released here.
            if (disposing)
            {
                if (!ReferenceEquals(components, null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoPage));
            this._InfoPictureBox = new System.Windows.Forms.PictureBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _InfoPictureBox
            // 
            resources.ApplyResources(this._InfoPictureBox, "_InfoPictureBox");
            this._InfoPictureBox.Name = "_InfoPictureBox";
            this._InfoPictureBox.TabStop = false;
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // InfoPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._InfoPictureBox);
            this.Name = "InfoPage";
            this.Controls.SetChildIndex(this._InfoPictureBox, 0);
            this.Controls.SetChildIndex(this._InfoLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _InfoPictureBox;
        private System.Windows.Forms.Label _InfoLabel;
    }
}
