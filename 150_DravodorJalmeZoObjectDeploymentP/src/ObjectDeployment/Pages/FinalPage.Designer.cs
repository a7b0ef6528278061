namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class FinalPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalPage));
            this.label1 = new System.Windows.Forms.Label();
            this._AgainCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this._SaveLogButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _AgainCheckBox
            // 
            resources.ApplyResources(this._AgainCheckBox, "_AgainCheckBox");
            this._AgainCheckBox.Name = "_AgainCheckBox";
            this._AgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _SaveLogButton
            // 
            resources.ApplyResources(this._SaveLogButton, "_SaveLogButton");
            this._SaveLogButton.Name = "_SaveLogButton";
            this._SaveLogButton.UseVisualStyleBackColor = true;
            this._SaveLogButton.Click += new System.EventHandler(this._SaveLogButton_Click);
            // 
            // FinalPage
            // 
            this.Controls.Add(this._SaveLogButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._AgainCheckBox);
            this.Controls.Add(this.label1);
            this.Finished = true;
            this.Name = "FinalPage";
            resources.ApplyResources(this, "$this");
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.FinalPage_ShowPage);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.FinalPage_ValidatePage);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this._AgainCheckBox, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this._SaveLogButton, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox _AgainCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button _SaveLogButton;
    }
}
