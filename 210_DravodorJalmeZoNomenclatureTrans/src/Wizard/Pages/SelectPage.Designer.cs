namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard.Pages
{
    partial class SelectPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPage));
            this._Label_Department = new System.Windows.Forms.Label();
            this._Label_DocumentType = new System.Windows.Forms.Label();
            this._DateTimePicker_To = new System.Windows.Forms.DateTimePicker();
            this._Label_To = new System.Windows.Forms.Label();
            this._DateTimePicker_From = new System.Windows.Forms.DateTimePicker();
            this._Label_From = new System.Windows.Forms.Label();
            this._Label_Nomenklature = new System.Windows.Forms.Label();
            this._TextBox_Department = new System.Windows.Forms.TextBox();
            this._TextBox_Folder = new System.Windows.Forms.TextBox();
            this._Button_Folder = new System.Windows.Forms.Button();
            this._TextBox_Nomenklature = new System.Windows.Forms.TextBox();
            this._Button_Department = new System.Windows.Forms.Button();
            this._Button_Nomenklature = new System.Windows.Forms.Button();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _Label_Department
            // 
            this._Label_Department.AccessibleDescription = null;
            this._Label_Department.AccessibleName = null;
            resources.ApplyResources(this._Label_Department, "_Label_Department");
            this._ErrorProvider.SetError(this._Label_Department, resources.GetString("_Label_Department.Error"));
            this._Label_Department.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Label_Department, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_Department.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_Department, ((int)(resources.GetObject("_Label_Department.IconPadding"))));
            this._Label_Department.Name = "_Label_Department";
            this.toolTip1.SetToolTip(this._Label_Department, resources.GetString("_Label_Department.ToolTip"));
            // 
            // _Label_DocumentType
            // 
            this._Label_DocumentType.AccessibleDescription = null;
            this._Label_DocumentType.AccessibleName = null;
            resources.ApplyResources(this._Label_DocumentType, "_Label_DocumentType");
            this._ErrorProvider.SetError(this._Label_DocumentType, resources.GetString("_Label_DocumentType.Error"));
            this._Label_DocumentType.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Label_DocumentType, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_DocumentType.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_DocumentType, ((int)(resources.GetObject("_Label_DocumentType.IconPadding"))));
            this._Label_DocumentType.Name = "_Label_DocumentType";
            this.toolTip1.SetToolTip(this._Label_DocumentType, resources.GetString("_Label_DocumentType.ToolTip"));
            // 
            // _DateTimePicker_To
            // 
            this._DateTimePicker_To.AccessibleDescription = null;
            this._DateTimePicker_To.AccessibleName = null;
            resources.ApplyResources(this._DateTimePicker_To, "_DateTimePicker_To");
            this._DateTimePicker_To.BackgroundImage = null;
            this._DateTimePicker_To.CalendarFont = null;
            this._DateTimePicker_To.CustomFormat = null;
            this._ErrorProvider.SetError(this._DateTimePicker_To, resources.GetString("_DateTimePicker_To.Error"));
            this._DateTimePicker_To.Font = null;
            this._ErrorProvider.SetIconAlignment(this._DateTimePicker_To, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePicker_To.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePicker_To, ((int)(resources.GetObject("_DateTimePicker_To.IconPadding"))));
            this._DateTimePicker_To.Name = "_DateTimePicker_To";
            this.toolTip1.SetToolTip(this._DateTimePicker_To, resources.GetString("_DateTimePicker_To.ToolTip"));
            this._DateTimePicker_To.ValueChanged += new System.EventHandler(this._DateTimePickerTo_ValueChanged);
            // 
            // _Label_To
            // 
            this._Label_To.AccessibleDescription = null;
            this._Label_To.AccessibleName = null;
            resources.ApplyResources(this._Label_To, "_Label_To");
            this._ErrorProvider.SetError(this._Label_To, resources.GetString("_Label_To.Error"));
            this._Label_To.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Label_To, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_To.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_To, ((int)(resources.GetObject("_Label_To.IconPadding"))));
            this._Label_To.Name = "_Label_To";
            this.toolTip1.SetToolTip(this._Label_To, resources.GetString("_Label_To.ToolTip"));
            // 
            // _DateTimePicker_From
            // 
            this._DateTimePicker_From.AccessibleDescription = null;
            this._DateTimePicker_From.AccessibleName = null;
            resources.ApplyResources(this._DateTimePicker_From, "_DateTimePicker_From");
            this._DateTimePicker_From.BackgroundImage = null;
            this._DateTimePicker_From.CalendarFont = null;
            this._DateTimePicker_From.CustomFormat = null;
            this._ErrorProvider.SetError(this._DateTimePicker_From, resources.GetString("_DateTimePicker_From.Error"));
            this._DateTimePicker_From.Font = null;
            this._ErrorProvider.SetIconAlignment(this._DateTimePicker_From, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePicker_From.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePicker_From, ((int)(resources.GetObject("_DateTimePicker_From.IconPadding"))));
            this._DateTimePicker_From.Name = "_DateTimePicker_From";
            this.toolTip1.SetToolTip(this._DateTimePicker_From, resources.GetString("_DateTimePicker_From.ToolTip"));
            this._DateTimePicker_From.ValueChanged += new System.EventHandler(this._DateTimePickerFrom_ValueChanged);
            // 
            // _Label_From
            // 
            this._Label_From.AccessibleDescription = null;
            this._Label_From.AccessibleName = null;
            resources.ApplyResources(this._Label_From, "_Label_From");
            this._ErrorProvider.SetError(this._Label_From, resources.GetString("_Label_From.Error"));
            this._Label_From.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Label_From, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_From.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_From, ((int)(resources.GetObject("_Label_From.IconPadding"))));
            this._Label_From.Name = "_Label_From";
            this.toolTip1.SetToolTip(this._Label_From, resources.GetString("_Label_From.ToolTip"));
            // 
            // _Label_Nomenklature
            // 
            this._Label_Nomenklature.AccessibleDescription = null;
            this._Label_Nomenklature.AccessibleName = null;
            resources.ApplyResources(this._Label_Nomenklature, "_Label_Nomenklature");
            this._ErrorProvider.SetError(this._Label_Nomenklature, resources.GetString("_Label_Nomenklature.Error"));
            this._Label_Nomenklature.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Label_Nomenklature, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_Nomenklature.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_Nomenklature, ((int)(resources.GetObject("_Label_Nomenklature.IconPadding"))));
            this._Label_Nomenklature.Name = "_Label_Nomenklature";
            this.toolTip1.SetToolTip(this._Label_Nomenklature, resources.GetString("_Label_Nomenklature.ToolTip"));
            // 
            // _TextBox_Department
            // 
            this._TextBox_Department.AccessibleDescription = null;
            this._TextBox_Department.AccessibleName = null;
            resources.ApplyResources(this._TextBox_Department, "_TextBox_Department");
            this._TextBox_Department.BackgroundImage = null;
            this._ErrorProvider.SetError(this._TextBox_Department, resources.GetString("_TextBox_Department.Error"));
            this._TextBox_Department.Font = null;
            this._ErrorProvider.SetIconAlignment(this._TextBox_Department, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Department.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_Department, ((int)(resources.GetObject("_TextBox_Department.IconPadding"))));
            this._TextBox_Department.Name = "_TextBox_Department";
            this._TextBox_Department.ReadOnly = true;
            this.toolTip1.SetToolTip(this._TextBox_Department, resources.GetString("_TextBox_Department.ToolTip"));
            // 
            // _TextBox_Folder
            // 
            this._TextBox_Folder.AccessibleDescription = null;
            this._TextBox_Folder.AccessibleName = null;
            resources.ApplyResources(this._TextBox_Folder, "_TextBox_Folder");
            this._TextBox_Folder.BackgroundImage = null;
            this._ErrorProvider.SetError(this._TextBox_Folder, resources.GetString("_TextBox_Folder.Error"));
            this._TextBox_Folder.Font = null;
            this._ErrorProvider.SetIconAlignment(this._TextBox_Folder, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Folder.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_Folder, ((int)(resources.GetObject("_TextBox_Folder.IconPadding"))));
            this._TextBox_Folder.Name = "_TextBox_Folder";
            this._TextBox_Folder.ReadOnly = true;
            this.toolTip1.SetToolTip(this._TextBox_Folder, resources.GetString("_TextBox_Folder.ToolTip"));
            // 
            // _Button_Folder
            // 
            this._Button_Folder.AccessibleDescription = null;
            this._Button_Folder.AccessibleName = null;
            resources.ApplyResources(this._Button_Folder, "_Button_Folder");
            this._Button_Folder.BackgroundImage = null;
            this._ErrorProvider.SetError(this._Button_Folder, resources.GetString("_Button_Folder.Error"));
            this._Button_Folder.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Button_Folder, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_Folder.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Button_Folder, ((int)(resources.GetObject("_Button_Folder.IconPadding"))));
            this._Button_Folder.Name = "_Button_Folder";
            this.toolTip1.SetToolTip(this._Button_Folder, resources.GetString("_Button_Folder.ToolTip"));
            this._Button_Folder.UseVisualStyleBackColor = true;
            this._Button_Folder.Click += new System.EventHandler(this._Button_Folder_Click);
            // 
            // _TextBox_Nomenklature
            // 
            this._TextBox_Nomenklature.AccessibleDescription = null;
            this._TextBox_Nomenklature.AccessibleName = null;
            resources.ApplyResources(this._TextBox_Nomenklature, "_TextBox_Nomenklature");
            this._TextBox_Nomenklature.BackgroundImage = null;
            this._ErrorProvider.SetError(this._TextBox_Nomenklature, resources.GetString("_TextBox_Nomenklature.Error"));
            this._TextBox_Nomenklature.Font = null;
            this._ErrorProvider.SetIconAlignment(this._TextBox_Nomenklature, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Nomenklature.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_Nomenklature, ((int)(resources.GetObject("_TextBox_Nomenklature.IconPadding"))));
            this._TextBox_Nomenklature.Name = "_TextBox_Nomenklature";
            this._TextBox_Nomenklature.ReadOnly = true;
            this.toolTip1.SetToolTip(this._TextBox_Nomenklature, resources.GetString("_TextBox_Nomenklature.ToolTip"));
            // 
            // _Button_Department
            // 
            this._Button_Department.AccessibleDescription = null;
            this._Button_Department.AccessibleName = null;
            resources.ApplyResources(this._Button_Department, "_Button_Department");
            this._Button_Department.BackgroundImage = null;
            this._ErrorProvider.SetError(this._Button_Department, resources.GetString("_Button_Department.Error"));
            this._Button_Department.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Button_Department, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_Department.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Button_Department, ((int)(resources.GetObject("_Button_Department.IconPadding"))));
            this._Button_Department.Name = "_Button_Department";
            this.toolTip1.SetToolTip(this._Button_Department, resources.GetString("_Button_Department.ToolTip"));
            this._Button_Department.UseVisualStyleBackColor = true;
            this._Button_Department.Click += new System.EventHandler(this._Button_Department_Click);
            // 
            // _Button_Nomenklature
            // 
            this._Button_Nomenklature.AccessibleDescription = null;
            this._Button_Nomenklature.AccessibleName = null;
            resources.ApplyResources(this._Button_Nomenklature, "_Button_Nomenklature");
            this._Button_Nomenklature.BackgroundImage = null;
            this._ErrorProvider.SetError(this._Button_Nomenklature, resources.GetString("_Button_Nomenklature.Error"));
            this._Button_Nomenklature.Font = null;
            this._ErrorProvider.SetIconAlignment(this._Button_Nomenklature, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_Nomenklature.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Button_Nomenklature, ((int)(resources.GetObject("_Button_Nomenklature.IconPadding"))));
            this._Button_Nomenklature.Name = "_Button_Nomenklature";
            this.toolTip1.SetToolTip(this._Button_Nomenklature, resources.GetString("_Button_Nomenklature.ToolTip"));
            this._Button_Nomenklature.UseVisualStyleBackColor = true;
            this._Button_Nomenklature.Click += new System.EventHandler(this._Button_Nomenklature_Click);
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _CheckBox_DoNotMoveDocumentsWhichAreInWork
            // 
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.AccessibleDescription = null;
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.AccessibleName = null;
            resources.ApplyResources(this._CheckBox_DoNotMoveDocumentsWhichAreInWork, "_CheckBox_DoNotMoveDocumentsWhichAreInWork");
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.BackgroundImage = null;
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.Checked = true;
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.CheckState = System.Windows.Forms.CheckState.Checked;
            this._ErrorProvider.SetError(this._CheckBox_DoNotMoveDocumentsWhichAreInWork, resources.GetString("_CheckBox_DoNotMoveDocumentsWhichAreInWork.Error"));
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.Font = null;
            this._ErrorProvider.SetIconAlignment(this._CheckBox_DoNotMoveDocumentsWhichAreInWork, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox_DoNotMoveDocumentsWhichAreInWork.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBox_DoNotMoveDocumentsWhichAreInWork, ((int)(resources.GetObject("_CheckBox_DoNotMoveDocumentsWhichAreInWork.IconPadding"))));
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.Name = "_CheckBox_DoNotMoveDocumentsWhichAreInWork";
            this.toolTip1.SetToolTip(this._CheckBox_DoNotMoveDocumentsWhichAreInWork, resources.GetString("_CheckBox_DoNotMoveDocumentsWhichAreInWork.ToolTip"));
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.UseVisualStyleBackColor = true;
            this._CheckBox_DoNotMoveDocumentsWhichAreInWork.CheckedChanged += new System.EventHandler(this._CheckBox_TakeIntoAccountRegistrationRecord_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this._ErrorProvider.SetError(this.label1, resources.GetString("label1.Error"));
            this.label1.Font = null;
            this._ErrorProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // SelectPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._CheckBox_DoNotMoveDocumentsWhichAreInWork);
            this.Controls.Add(this._Button_Department);
            this.Controls.Add(this._Button_Nomenklature);
            this.Controls.Add(this._Button_Folder);
            this.Controls.Add(this._TextBox_Folder);
            this.Controls.Add(this._TextBox_Nomenklature);
            this.Controls.Add(this._TextBox_Department);
            this.Controls.Add(this._Label_Nomenklature);
            this.Controls.Add(this._DateTimePicker_To);
            this.Controls.Add(this._Label_To);
            this.Controls.Add(this._DateTimePicker_From);
            this.Controls.Add(this._Label_From);
            this.Controls.Add(this._Label_DocumentType);
            this.Controls.Add(this._Label_Department);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this.Font = null;
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "SelectPage";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectPage_PageShown);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectPage_ValidatePage);
            this.Controls.SetChildIndex(this._Label_Department, 0);
            this.Controls.SetChildIndex(this._Label_DocumentType, 0);
            this.Controls.SetChildIndex(this._Label_From, 0);
            this.Controls.SetChildIndex(this._DateTimePicker_From, 0);
            this.Controls.SetChildIndex(this._Label_To, 0);
            this.Controls.SetChildIndex(this._DateTimePicker_To, 0);
            this.Controls.SetChildIndex(this._Label_Nomenklature, 0);
            this.Controls.SetChildIndex(this._TextBox_Department, 0);
            this.Controls.SetChildIndex(this._TextBox_Nomenklature, 0);
            this.Controls.SetChildIndex(this._TextBox_Folder, 0);
            this.Controls.SetChildIndex(this._Button_Folder, 0);
            this.Controls.SetChildIndex(this._Button_Nomenklature, 0);
            this.Controls.SetChildIndex(this._Button_Department, 0);
            this.Controls.SetChildIndex(this._CheckBox_DoNotMoveDocumentsWhichAreInWork, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _Label_Department;
        private System.Windows.Forms.Label _Label_DocumentType;
        private System.Windows.Forms.DateTimePicker _DateTimePicker_To;
        private System.Windows.Forms.Label _Label_To;
        private System.Windows.Forms.DateTimePicker _DateTimePicker_From;
        private System.Windows.Forms.Label _Label_From;
        private System.Windows.Forms.Label _Label_Nomenklature;
        private System.Windows.Forms.TextBox _TextBox_Department;
        private System.Windows.Forms.TextBox _TextBox_Folder;
        private System.Windows.Forms.Button _Button_Folder;
        private System.Windows.Forms.TextBox _TextBox_Nomenklature;
        private System.Windows.Forms.Button _Button_Department;
        private System.Windows.Forms.Button _Button_Nomenklature;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.CheckBox _CheckBox_DoNotMoveDocumentsWhichAreInWork;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
