namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    partial class HumanResourcesACLControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HumanResourcesACLControl));
            this._AccessPersonalDataGroupBox = new System.Windows.Forms.GroupBox();
            this._AllowReadCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._AccessPersonalDataGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _AccessPersonalDataGroupBox
            // 
            resources.ApplyResources(this._AccessPersonalDataGroupBox, "_AccessPersonalDataGroupBox");
            this._AccessPersonalDataGroupBox.Controls.Add(this._AllowReadCheckBox);
            this._AccessPersonalDataGroupBox.Controls.Add(this.pictureBox1);
            this._AccessPersonalDataGroupBox.Name = "_AccessPersonalDataGroupBox";
            this._AccessPersonalDataGroupBox.TabStop = false;
            // 
            // _AllowReadCheckBox
            // 
            resources.ApplyResources(this._AllowReadCheckBox, "_AllowReadCheckBox");
            this._AllowReadCheckBox.Name = "_AllowReadCheckBox";
            this._AllowReadCheckBox.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // HumanResourcesACLControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._AccessPersonalDataGroupBox);
            this.Name = "HumanResourcesACLControl";
            this._AccessPersonalDataGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _AccessPersonalDataGroupBox;
        private System.Windows.Forms.CheckBox _AllowReadCheckBox;
        private System.Windows.Forms.PictureBox pictureBox1;
     }
}
