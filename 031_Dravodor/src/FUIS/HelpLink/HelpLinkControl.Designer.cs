namespace Dravodor.FUIS.HelpLink
{
    partial class HelpLinkControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpLinkControl));
            this._HelpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _HelpLinkLabel
            // 
            resources.ApplyResources(this._HelpLinkLabel, "_HelpLinkLabel");
            this._HelpLinkLabel.Name = "_HelpLinkLabel";
            this._HelpLinkLabel.TabStop = true;
            this._HelpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._HelpLinkLabel_LinkClicked);
            // 
            // HelpLinkControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._HelpLinkLabel);
            this.Name = "HelpLinkControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel _HelpLinkLabel;
    }
}
