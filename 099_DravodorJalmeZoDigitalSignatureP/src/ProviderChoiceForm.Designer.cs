namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    partial class ProviderChoiceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProviderChoiceForm));
            this.label1 = new System.Windows.Forms.Label();
            this._DefaultProvider_ComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _DefaultProvider_ComboBox
            // 
            resources.ApplyResources(this._DefaultProvider_ComboBox, "_DefaultProvider_ComboBox");
            this._DefaultProvider_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DefaultProvider_ComboBox.FormattingEnabled = true;
            this._DefaultProvider_ComboBox.Name = "_DefaultProvider_ComboBox";
            this._DefaultProvider_ComboBox.DropDown += new System.EventHandler(this._DefaultProvider_ComboBox_DropDown);
            this._DefaultProvider_ComboBox.SelectedIndexChanged += new System.EventHandler(this._DefaultProvider_ComboBox_SelectedIndexChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DefaultProvider_ComboBox);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(400, 233);
            this.Name = "ProviderChoiceForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _DefaultProvider_ComboBox;


    }
}
