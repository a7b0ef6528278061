namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages
{
    partial class SelectPathPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPathPage));
            this._TextBox_Path = new System.Windows.Forms.TextBox();
            this._CheckBox_Show = new System.Windows.Forms.CheckBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._Button_SelecetPath = new System.Windows.Forms.Button();
            this._ListSeparatorLabel = new System.Windows.Forms.Label();
            this._ListSeparatorComboBox = new System.Windows.Forms.ComboBox();
            this._IncludeUniqueNamesInTitlecheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _TextBox_Path
            // 
            resources.ApplyResources(this._TextBox_Path, "_TextBox_Path");
            this._ErrorProvider.SetError(this._TextBox_Path, resources.GetString("_TextBox_Path.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBox_Path, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Path.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_Path, ((int)(resources.GetObject("_TextBox_Path.IconPadding"))));
            this._TextBox_Path.Name = "_TextBox_Path";
            this._TextBox_Path.TextChanged += new System.EventHandler(this._TextBox_Path_TextChanged);
            // 
            // _CheckBox_Show
            // 
            resources.ApplyResources(this._CheckBox_Show, "_CheckBox_Show");
            this._ErrorProvider.SetError(this._CheckBox_Show, resources.GetString("_CheckBox_Show.Error"));
            this._ErrorProvider.SetIconAlignment(this._CheckBox_Show, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox_Show.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBox_Show, ((int)(resources.GetObject("_CheckBox_Show.IconPadding"))));
            this._CheckBox_Show.Name = "_CheckBox_Show";
            this._CheckBox_Show.UseVisualStyleBackColor = true;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _Button_SelecetPath
            // 
            resources.ApplyResources(this._Button_SelecetPath, "_Button_SelecetPath");
            this._ErrorProvider.SetError(this._Button_SelecetPath, resources.GetString("_Button_SelecetPath.Error"));
            this._ErrorProvider.SetIconAlignment(this._Button_SelecetPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_SelecetPath.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Button_SelecetPath, ((int)(resources.GetObject("_Button_SelecetPath.IconPadding"))));
            this._Button_SelecetPath.Image = Resource.ImageFileOpen;
            this._Button_SelecetPath.Name = "_Button_SelecetPath";
            this._Button_SelecetPath.UseVisualStyleBackColor = true;
            this._Button_SelecetPath.Click += new System.EventHandler(this._Button_SelecetPath_Click);
            // 
            // _ListSeparatorLabel
            // 
            resources.ApplyResources(this._ListSeparatorLabel, "_ListSeparatorLabel");
            this._ErrorProvider.SetError(this._ListSeparatorLabel, resources.GetString("_ListSeparatorLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._ListSeparatorLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ListSeparatorLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ListSeparatorLabel, ((int)(resources.GetObject("_ListSeparatorLabel.IconPadding"))));
            this._ListSeparatorLabel.ImageKey = Resource.NoDepartmentProperty;
            this._ListSeparatorLabel.Name = "_ListSeparatorLabel";
            // 
            // _ListSeparatorComboBox
            // 
            resources.ApplyResources(this._ListSeparatorComboBox, "_ListSeparatorComboBox");
            this._ErrorProvider.SetError(this._ListSeparatorComboBox, resources.GetString("_ListSeparatorComboBox.Error"));
            this._ListSeparatorComboBox.FormattingEnabled = true;
            this._ErrorProvider.SetIconAlignment(this._ListSeparatorComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ListSeparatorComboBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ListSeparatorComboBox, ((int)(resources.GetObject("_ListSeparatorComboBox.IconPadding"))));
            this._ListSeparatorComboBox.Items.AddRange(new object[] {
            resources.GetString("_ListSeparatorComboBox.Items"),
            resources.GetString("_ListSeparatorComboBox.Items1")});
            this._ListSeparatorComboBox.Name = "_ListSeparatorComboBox";
            // 
            // _IncludeUniqueNamesInTitlecheckBox
            // 
            resources.ApplyResources(this._IncludeUniqueNamesInTitlecheckBox, "_IncludeUniqueNamesInTitlecheckBox");
            this._ErrorProvider.SetError(this._IncludeUniqueNamesInTitlecheckBox, resources.GetString("_IncludeUniqueNamesInTitlecheckBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._IncludeUniqueNamesInTitlecheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_IncludeUniqueNamesInTitlecheckBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._IncludeUniqueNamesInTitlecheckBox, ((int)(resources.GetObject("_IncludeUniqueNamesInTitlecheckBox.IconPadding"))));
            this._IncludeUniqueNamesInTitlecheckBox.Name = "_IncludeUniqueNamesInTitlecheckBox";
            this._IncludeUniqueNamesInTitlecheckBox.UseVisualStyleBackColor = true;
            // 
            // SelectPathPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._IncludeUniqueNamesInTitlecheckBox);
            this.Controls.Add(this._ListSeparatorComboBox);
            this.Controls.Add(this._ListSeparatorLabel);
            this.Controls.Add(this._CheckBox_Show);
            this.Controls.Add(this._TextBox_Path);
            this.Controls.Add(this._Button_SelecetPath);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "SelectPathPage";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectPathPage_ShowPage);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectPathPage_ValidatePage);
            this.Controls.SetChildIndex(this._Button_SelecetPath, 0);
            this.Controls.SetChildIndex(this._TextBox_Path, 0);
            this.Controls.SetChildIndex(this._CheckBox_Show, 0);
            this.Controls.SetChildIndex(this._ListSeparatorLabel, 0);
            this.Controls.SetChildIndex(this._ListSeparatorComboBox, 0);
            this.Controls.SetChildIndex(this._IncludeUniqueNamesInTitlecheckBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox _TextBox_Path;
        private System.Windows.Forms.Button _Button_SelecetPath;
        private System.Windows.Forms.CheckBox _CheckBox_Show;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.Label _ListSeparatorLabel;
        public System.Windows.Forms.ComboBox _ListSeparatorComboBox;
        private System.Windows.Forms.CheckBox _IncludeUniqueNamesInTitlecheckBox;
    }
}
