using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI.NavigationList
{
    partial class NavigationListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.AutoScroll = true;
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(462, 297);
            this._FlowLayoutPanel.TabIndex = 0;
            // 
            // NavigationListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._FlowLayoutPanel);
            this.Name = "NavigationListControl";
            this.Size = new System.Drawing.Size(462, 297);
            this.ResumeLayout(false);

        }

        #endregion


        private FlowLayoutPanel _FlowLayoutPanel;
    }
}
