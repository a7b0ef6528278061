namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Template
{
    partial class TemplateForm
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateForm));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._NameGroupBox = new System.Windows.Forms.GroupBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this._NameGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _NameGroupBox
            // 
            resources.ApplyResources(this._NameGroupBox, "_NameGroupBox");
            this._NameGroupBox.Controls.Add(this._NameTextBox);
            this._NameGroupBox.Name = "_NameGroupBox";
            this._NameGroupBox.TabStop = false;
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // TemplateForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NameGroupBox);
            this.Controls.Add(this._PictureBox);
            this.Name = "TemplateForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this._NameGroupBox.ResumeLayout(false);
            this._NameGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.GroupBox _NameGroupBox;
        private System.Windows.Forms.TextBox _NameTextBox;
    }
}
