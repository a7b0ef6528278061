namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages {
    partial class ImportOptionsPage {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

    /// <summary> 
    /// Требуемый метод для поддержки конструктора — не изменяйте 
    /// содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportOptionsPage));
            this._LabelHint = new System.Windows.Forms.Label();
            this._PictureBoxHint = new System.Windows.Forms.PictureBox();
            this._LinkLabel = new System.Windows.Forms.LinkLabel();
            this._CheckBoxImportFromSubFolders = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxHint)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelHint
            // 
            resources.ApplyResources(this._LabelHint, "_LabelHint");
            this._LabelHint.Name = "_LabelHint";
            // 
            // _PictureBoxHint
            // 
            this._PictureBoxHint.Image = Dravodor.JalmeZo.FileImport.Plugin.Resource.about;
            resources.ApplyResources(this._PictureBoxHint, "_PictureBoxHint");
            this._PictureBoxHint.Name = "_PictureBoxHint";
            this._PictureBoxHint.TabStop = false;
            // 
            // _LinkLabel
            // 
            resources.ApplyResources(this._LinkLabel, "_LinkLabel");
            this._LinkLabel.Name = "_LinkLabel";
            this._LinkLabel.TabStop = true;
            this._LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabel_LinkClicked);
            // 
            // _CheckBoxImportFromSubFolders
            // 
            resources.ApplyResources(this._CheckBoxImportFromSubFolders, "_CheckBoxImportFromSubFolders");
            this._CheckBoxImportFromSubFolders.Checked = true;
            this._CheckBoxImportFromSubFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this._CheckBoxImportFromSubFolders.Name = "_CheckBoxImportFromSubFolders";
            this._CheckBoxImportFromSubFolders.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckBoxImportFromSubFolders);
            this.Controls.Add(this._LinkLabel);
            this.Controls.Add(this._PictureBoxHint);
            this.Controls.Add(this._LabelHint);
            this.Name = "ImportOptionsPage";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ImportOptionsPage_ShowPage);
            this.Controls.SetChildIndex(this._LabelHint, 0);
            this.Controls.SetChildIndex(this._PictureBoxHint, 0);
            this.Controls.SetChildIndex(this._LinkLabel, 0);
            this.Controls.SetChildIndex(this._CheckBoxImportFromSubFolders, 0);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxHint)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _LabelHint;
        private System.Windows.Forms.PictureBox _PictureBoxHint;
        private System.Windows.Forms.LinkLabel _LinkLabel;
        private System.Windows.Forms.CheckBox _CheckBoxImportFromSubFolders;
    }
}
