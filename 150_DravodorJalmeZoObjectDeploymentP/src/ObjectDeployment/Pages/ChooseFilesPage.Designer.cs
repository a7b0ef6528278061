namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class ChooseFilesPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseFilesPage));
            this._ChooseObjectDumpFileButton = new System.Windows.Forms.Button();
            this._ObjectDumpFileTextBox = new System.Windows.Forms.TextBox();
            this._ChooseSchemeDumpFileButton = new System.Windows.Forms.Button();
            this._SchemeDumpFileTextBox = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._CheckBox_TransferObjectData = new System.Windows.Forms.CheckBox();
            this._CheckBox_TransferCategoryData = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ChooseObjectDumpFileButton
            // 
            resources.ApplyResources(this._ChooseObjectDumpFileButton, "_ChooseObjectDumpFileButton");
            this._ChooseObjectDumpFileButton.Name = "_ChooseObjectDumpFileButton";
            this._ChooseObjectDumpFileButton.UseVisualStyleBackColor = true;
            this._ChooseObjectDumpFileButton.Click += new System.EventHandler(this._ChooseObjectDumpFileButton_Click);
            // 
            // _ObjectDumpFileTextBox
            // 
            this._ObjectDumpFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._ObjectDumpFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            resources.ApplyResources(this._ObjectDumpFileTextBox, "_ObjectDumpFileTextBox");
            this._ObjectDumpFileTextBox.Name = "_ObjectDumpFileTextBox";
            this._ObjectDumpFileTextBox.TextChanged += new System.EventHandler(this._ObjectDumpFileTextBox_TextChanged);
            // 
            // _ChooseSchemeDumpFileButton
            // 
            resources.ApplyResources(this._ChooseSchemeDumpFileButton, "_ChooseSchemeDumpFileButton");
            this._ChooseSchemeDumpFileButton.Name = "_ChooseSchemeDumpFileButton";
            this._ChooseSchemeDumpFileButton.UseVisualStyleBackColor = true;
            this._ChooseSchemeDumpFileButton.Click += new System.EventHandler(this._ChooseSchemeDumpFileButton_Click);
            // 
            // _SchemeDumpFileTextBox
            // 
            this._SchemeDumpFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._SchemeDumpFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            resources.ApplyResources(this._SchemeDumpFileTextBox, "_SchemeDumpFileTextBox");
            this._SchemeDumpFileTextBox.Name = "_SchemeDumpFileTextBox";
            this._SchemeDumpFileTextBox.TextChanged += new System.EventHandler(this._SchemeDumpFileTextBox_TextChanged);
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _CheckBox_TransferObjectData
            // 
            resources.ApplyResources(this._CheckBox_TransferObjectData, "_CheckBox_TransferObjectData");
            this._CheckBox_TransferObjectData.Name = "_CheckBox_TransferObjectData";
            this._CheckBox_TransferObjectData.UseVisualStyleBackColor = true;
            this._CheckBox_TransferObjectData.CheckedChanged += new System.EventHandler(this._CheckBox_TransferObjectData_CheckedChanged);
            // 
            // _CheckBox_TransferCategoryData
            // 
            resources.ApplyResources(this._CheckBox_TransferCategoryData, "_CheckBox_TransferCategoryData");
            this._CheckBox_TransferCategoryData.Name = "_CheckBox_TransferCategoryData";
            this._CheckBox_TransferCategoryData.UseVisualStyleBackColor = true;
            this._CheckBox_TransferCategoryData.CheckedChanged += new System.EventHandler(this._CheckBox_TransferCategoryData_CheckedChanged);
            // 
            // ChooseFilesPage
            // 
            this.Controls.Add(this._CheckBox_TransferCategoryData);
            this.Controls.Add(this._CheckBox_TransferObjectData);
            this.Controls.Add(this._SchemeDumpFileTextBox);
            this.Controls.Add(this._ChooseSchemeDumpFileButton);
            this.Controls.Add(this._ObjectDumpFileTextBox);
            this.Controls.Add(this._ChooseObjectDumpFileButton);
            this.Name = "ChooseFilesPage";
            resources.ApplyResources(this, "$this");
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ChooseFilesPage_ShowPage);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ChooseDestinationFilesPage_ValidatePage);
            this.Controls.SetChildIndex(this._ChooseObjectDumpFileButton, 0);
            this.Controls.SetChildIndex(this._ObjectDumpFileTextBox, 0);
            this.Controls.SetChildIndex(this._ChooseSchemeDumpFileButton, 0);
            this.Controls.SetChildIndex(this._SchemeDumpFileTextBox, 0);
            this.Controls.SetChildIndex(this._CheckBox_TransferObjectData, 0);
            this.Controls.SetChildIndex(this._CheckBox_TransferCategoryData, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _ChooseObjectDumpFileButton;
        private System.Windows.Forms.TextBox _ObjectDumpFileTextBox;
        private System.Windows.Forms.Button _ChooseSchemeDumpFileButton;
        private System.Windows.Forms.TextBox _SchemeDumpFileTextBox;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.CheckBox _CheckBox_TransferObjectData;
        private System.Windows.Forms.CheckBox _CheckBox_TransferCategoryData;
    }
}
