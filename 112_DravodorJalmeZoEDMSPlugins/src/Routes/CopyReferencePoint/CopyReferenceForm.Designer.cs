namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.CopyReferencePoint
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
   
    /// <summary>
    /// Ссылка задачи на копию документа.
    /// </summary>
    public partial class CopyReferenceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Группа элементов выбора папки.
        /// </summary>
        private System.Windows.Forms.GroupBox _SpecifyTheFolderGroupBox;

        /// <summary>
        /// Radio button для выбора способа указания папки - по имени.
        /// </summary>
        private System.Windows.Forms.RadioButton _FolderNameRadioButton;

        /// <summary>
        /// Radio button для выбора способа указания папки - из справочника.
        /// </summary>
        private System.Windows.Forms.RadioButton _FolderRadioButton;

        /// <summary>
        /// Поле выбора ссылки на папку.
        /// </summary>
        protected ObjectReferenceValueEditorControl _Folder;

        /// <summary>
        /// Поле ввода имени папки.
        /// </summary>
        protected System.Windows.Forms.TextBox _FolderNameTextBox;

        /// <summary>
        /// Radio button для задания способа поиска исполнителя задачи в папке.
        /// </summary>
        protected System.Windows.Forms.RadioButton _InTheFolderRadioButton;

        /// <summary>
        /// Radio button для задания способа поиска исполнителя задачи в подразделении.
        /// </summary>
        protected System.Windows.Forms.RadioButton _InTheDepartmentRadioButton;

        /// <summary>
        /// Поясняющая надпись.
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Поле выбора исполнителя.
        /// </summary>
        protected ObjectReferenceValueEditorControl _Executor;

        /// <summary>
        /// Группа элементов задания поиска папки, в которой найти документ.
        /// </summary>
        private System.Windows.Forms.GroupBox _SearchGroupBox;

        /// <summary>
        /// Индикатор.
        /// </summary>
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.Panel panel1;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(CopyReferenceForm));
            this._SpecifyTheFolderGroupBox = new System.Windows.Forms.GroupBox();
            this._SearchGroupBox = new System.Windows.Forms.GroupBox();
            this._InTheDepartmentRadioButton = new System.Windows.Forms.RadioButton();
            this._InTheFolderRadioButton = new System.Windows.Forms.RadioButton();
            this._FolderNameTextBox = new System.Windows.Forms.TextBox();
            this._FolderNameRadioButton = new System.Windows.Forms.RadioButton();
            this._FolderRadioButton = new System.Windows.Forms.RadioButton();
            this._Folder = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.label1 = new System.Windows.Forms.Label();
            this._Executor = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this._SpecifyTheFolderGroupBox.SuspendLayout();
            this._SearchGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // _SpecifyTheFolderGroupBox
            //
            resources.ApplyResources(this._SpecifyTheFolderGroupBox, "_SpecifyTheFolderGroupBox");
            this._SpecifyTheFolderGroupBox.Controls.Add(this._SearchGroupBox);
            this._SpecifyTheFolderGroupBox.Controls.Add(this._FolderNameTextBox);
            this._SpecifyTheFolderGroupBox.Controls.Add(this._FolderNameRadioButton);
            this._SpecifyTheFolderGroupBox.Controls.Add(this._FolderRadioButton);
            this._SpecifyTheFolderGroupBox.Controls.Add(this._Folder);
            this._SpecifyTheFolderGroupBox.Name = "_SpecifyTheFolderGroupBox";
            this._SpecifyTheFolderGroupBox.TabStop = false;
            // _SearchGroupBox
            //
            resources.ApplyResources(this._SearchGroupBox, "_SearchGroupBox");
            this._SearchGroupBox.Controls.Add(this._InTheDepartmentRadioButton);
            this._SearchGroupBox.Controls.Add(this._InTheFolderRadioButton);
            this._SearchGroupBox.Name = "_SearchGroupBox";
            this._SearchGroupBox.TabStop = false;
            // _InTheDepartmentRadioButton
            //
            resources.ApplyResources(this._InTheDepartmentRadioButton, "_InTheDepartmentRadioButton");
            this._InTheDepartmentRadioButton.Checked = true;
            this._InTheDepartmentRadioButton.Name = "_InTheDepartmentRadioButton";
            this._InTheDepartmentRadioButton.TabStop = true;
            this._InTheDepartmentRadioButton.UseVisualStyleBackColor = true;
            // _InTheFolderRadioButton
            //
            resources.ApplyResources(this._InTheFolderRadioButton, "_InTheFolderRadioButton");
            this._InTheFolderRadioButton.Name = "_InTheFolderRadioButton";
            this._InTheFolderRadioButton.UseVisualStyleBackColor = true;
            // _FolderNameTextBox
            //
            resources.ApplyResources(this._FolderNameTextBox, "_FolderNameTextBox");
            this._FolderNameTextBox.Name = "_FolderNameTextBox";
            // _FolderNameRadioButton
            //
            resources.ApplyResources(this._FolderNameRadioButton, "_FolderNameRadioButton");
            this._FolderNameRadioButton.Name = "_FolderNameRadioButton";
            this._FolderNameRadioButton.UseVisualStyleBackColor = true;
            // _FolderRadioButton
            //
            resources.ApplyResources(this._FolderRadioButton, "_FolderRadioButton");
            this._FolderRadioButton.Checked = true;
            this._FolderRadioButton.Name = "_FolderRadioButton";
            this._FolderRadioButton.TabStop = true;
            this._FolderRadioButton.UseVisualStyleBackColor = true;
            // _Folder
            //
            resources.ApplyResources(this._Folder, "_Folder");
            this._Folder.ContentsRestriction = null;
            this._Folder.DisableAutoselect = false;
            this._Folder.FormManager = null;
            this._Folder.MinimumSize = new System.Drawing.Size(0, 21);
            this._Folder.Name = "_Folder";
            this._Folder.ReadOnly = false;
            this._Folder.RecursiveDictionaryQuery = false;
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // _Executor
            //
            resources.ApplyResources(this._Executor, "_Executor");
            this._Executor.ContentsRestriction = null;
            this._Executor.DisableAutoselect = false;
            this._Executor.FormManager = null;
            this._Executor.MinimumSize = new System.Drawing.Size(0, 21);
            this._Executor.Name = "_Executor";
            this._Executor.ReadOnly = false;
            this._Executor.RecursiveDictionaryQuery = false;
            // _ErrorProvider
            //
            this._ErrorProvider.ContainerControl = this;
            // panel1
            //
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._Executor);
            this.panel1.Controls.Add(this._SpecifyTheFolderGroupBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // CopyReferenceForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.Name = "CopyReferenceForm";
            this._SpecifyTheFolderGroupBox.ResumeLayout(false);
            this._SpecifyTheFolderGroupBox.PerformLayout();
            this._SearchGroupBox.ResumeLayout(false);
            this._SearchGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
