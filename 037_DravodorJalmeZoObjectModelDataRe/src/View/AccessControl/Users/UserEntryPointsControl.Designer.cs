namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
    partial class UserEntryPointsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEntryPointsControl));
            this._ChooseUserSystemFolderButton = new System.Windows.Forms.Button();
            this._UserSystemFolderTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this._ChooseUserEntryPointButton = new System.Windows.Forms.Button();
            this._UserEntryPointTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._ChooseUserLocalFolderButton = new System.Windows.Forms.Button();
            this._UserPrivateFolderTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _ChooseUserSystemFolderButton
            // 
            resources.ApplyResources(this._ChooseUserSystemFolderButton, "_ChooseUserSystemFolderButton");
            this._ChooseUserSystemFolderButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageFileOpen;
            this._ChooseUserSystemFolderButton.Name = "_ChooseUserSystemFolderButton";
            this._ChooseUserSystemFolderButton.UseVisualStyleBackColor = true;
            this._ChooseUserSystemFolderButton.Click += new System.EventHandler(this._ChooseUserSystemFolderButton_Click);
            // 
            // _UserSystemFolderTextBox
            // 
            resources.ApplyResources(this._UserSystemFolderTextBox, "_UserSystemFolderTextBox");
            this._UserSystemFolderTextBox.Name = "_UserSystemFolderTextBox";
            this._UserSystemFolderTextBox.ReadOnly = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // _ChooseUserEntryPointButton
            // 
            resources.ApplyResources(this._ChooseUserEntryPointButton, "_ChooseUserEntryPointButton");
            this._ChooseUserEntryPointButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageFileOpen;
            this._ChooseUserEntryPointButton.Name = "_ChooseUserEntryPointButton";
            this._ChooseUserEntryPointButton.UseVisualStyleBackColor = true;
            this._ChooseUserEntryPointButton.Click += new System.EventHandler(this._ChooseUserEntryPointButton_Click);
            // 
            // _UserEntryPointTextBox
            // 
            resources.ApplyResources(this._UserEntryPointTextBox, "_UserEntryPointTextBox");
            this._UserEntryPointTextBox.Name = "_UserEntryPointTextBox";
            this._UserEntryPointTextBox.ReadOnly = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _ChooseUserLocalFolderButton
            // 
            resources.ApplyResources(this._ChooseUserLocalFolderButton, "_ChooseUserLocalFolderButton");
            this._ChooseUserLocalFolderButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageFileOpen;
            this._ChooseUserLocalFolderButton.Name = "_ChooseUserLocalFolderButton";
            this._ChooseUserLocalFolderButton.UseVisualStyleBackColor = true;
            this._ChooseUserLocalFolderButton.Click += new System.EventHandler(this._ChooseUserLocalFolderButton_Click);
            // 
            // _UserPrivateFolderTextBox
            // 
            resources.ApplyResources(this._UserPrivateFolderTextBox, "_UserLocalFolderTextBox");
            this._UserPrivateFolderTextBox.Name = "_UserLocalFolderTextBox";
            this._UserPrivateFolderTextBox.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // UserEntryPointsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this._ChooseUserLocalFolderButton);
            this.Controls.Add(this._UserPrivateFolderTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._ChooseUserSystemFolderButton);
            this.Controls.Add(this._UserSystemFolderTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this._ChooseUserEntryPointButton);
            this.Controls.Add(this._UserEntryPointTextBox);
            this.Controls.Add(this.label8);
            this.Name = "UserEntryPointsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _ChooseUserSystemFolderButton;
        private System.Windows.Forms.TextBox _UserSystemFolderTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button _ChooseUserEntryPointButton;
        private System.Windows.Forms.TextBox _UserEntryPointTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _ChooseUserLocalFolderButton;
        private System.Windows.Forms.TextBox _UserPrivateFolderTextBox;
        private System.Windows.Forms.Label label4;
    }
}
