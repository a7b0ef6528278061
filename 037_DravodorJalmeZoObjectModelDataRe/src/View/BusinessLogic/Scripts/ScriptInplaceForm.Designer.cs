namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Scripts
{
    partial class ScriptInplaceForm
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptInplaceForm));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._TextBox_DisplayName = new System.Windows.Forms.TextBox();
            this._DebugCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this._GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._TextBox_DisplayName);
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _TextBox_DisplayName
            // 
            resources.ApplyResources(this._TextBox_DisplayName, "_TextBox_DisplayName");
            this._TextBox_DisplayName.Name = "_TextBox_DisplayName";
            // 
            // _DebugCheckBox
            // 
            resources.ApplyResources(this._DebugCheckBox, "_DebugCheckBox");
            this._DebugCheckBox.Name = "_DebugCheckBox";
            this._DebugCheckBox.UseVisualStyleBackColor = true;
            // 
            // ScriptInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DebugCheckBox);
            this.Controls.Add(this._GroupBox);
            this.Controls.Add(this._PictureBox);
            this.Name = "ScriptInplaceForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.GroupBox _GroupBox;
        private System.Windows.Forms.TextBox _TextBox_DisplayName;
        private System.Windows.Forms.CheckBox _DebugCheckBox;
    }
}
