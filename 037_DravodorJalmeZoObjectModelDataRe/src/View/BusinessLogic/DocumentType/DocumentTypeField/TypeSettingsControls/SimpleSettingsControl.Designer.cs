namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    partial class SimpleSettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.CheckBox _RequiredFieldCheckBox;
        protected System.Windows.Forms.TextBox _MaxTextBox;
        protected System.Windows.Forms.Label _MaxLabel;
        protected System.Windows.Forms.TextBox _MinTextBox;
        protected System.Windows.Forms.Label _MinLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleSettingsControl));
            this._RequiredFieldCheckBox = new System.Windows.Forms.CheckBox();
            this._MinLabel = new System.Windows.Forms.Label();
            this._MinTextBox = new System.Windows.Forms.TextBox();
            this._MaxLabel = new System.Windows.Forms.Label();
            this._MaxTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _RequiredFieldCheckBox
            // 
            resources.ApplyResources(this._RequiredFieldCheckBox, "_RequiredFieldCheckBox");
            this._RequiredFieldCheckBox.Name = "_RequiredFieldCheckBox";
            this._RequiredFieldCheckBox.UseVisualStyleBackColor = true;
            // 
            // _MinLabel
            // 
            resources.ApplyResources(this._MinLabel, "_MinLabel");
            this._MinLabel.Name = "_MinLabel";
            // 
            // _MinTextBox
            // 
            resources.ApplyResources(this._MinTextBox, "_MinTextBox");
            this._MinTextBox.Name = "_MinTextBox";
            // 
            // _MaxLabel
            // 
            resources.ApplyResources(this._MaxLabel, "_MaxLabel");
            this._MaxLabel.Name = "_MaxLabel";
            // 
            // _MaxTextBox
            // 
            resources.ApplyResources(this._MaxTextBox, "_MaxTextBox");
            this._MaxTextBox.Name = "_MaxTextBox";
            // 
            // SimpleSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._MaxTextBox);
            this.Controls.Add(this._MaxLabel);
            this.Controls.Add(this._MinTextBox);
            this.Controls.Add(this._MinLabel);
            this.Controls.Add(this._RequiredFieldCheckBox);
            this.Name = "SimpleSettingsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
