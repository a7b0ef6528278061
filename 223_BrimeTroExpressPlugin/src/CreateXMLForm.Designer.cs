namespace BrimeTro.Express.Plugin
{
	partial class CreateXMLForm
	{

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _ButtonOK;
		private System.Windows.Forms.Button _ButtonCancel;
		private System.Windows.Forms.Label _LabelDescription;
		private System.Windows.Forms.Label _LabelMainOutgoing;
		private System.Windows.Forms.PictureBox _PictureBoxInfo;
        private System.Windows.Forms.Label _LabelFrom;
        private System.Windows.Forms.Label _LabelTo;
        private System.Windows.Forms.Label _LabelRegNumber;
        private System.Windows.Forms.TextBox _TextBoxRegNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker _DateTimePickerRegistration;
        private System.Windows.Forms.Label _LabelContent;
        private System.Windows.Forms.TextBox _TextBoxContent;
        private System.Windows.Forms.Label _LabelAttachedFiles;
        private FilesControl _FilesControl;
        private System.Windows.Forms.LinkLabel _LinkLabelAddFiles;
        private System.Windows.Forms.TextBox _TextBoxCorrespondent;
        private System.Windows.Forms.Button _ButtonSelectCorrespondent;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.OpenFileDialog _OpenFileDialog;
        private System.Windows.Forms.ToolTip _ToolTip;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateXMLForm));
			this._ButtonOK = new System.Windows.Forms.Button();
			this._ButtonCancel = new System.Windows.Forms.Button();
			this._LabelDescription = new System.Windows.Forms.Label();
			this._LabelMainOutgoing = new System.Windows.Forms.Label();
			this._PictureBoxInfo = new System.Windows.Forms.PictureBox();
			this._LabelFrom = new System.Windows.Forms.Label();
			this._LabelTo = new System.Windows.Forms.Label();
			this._LabelRegNumber = new System.Windows.Forms.Label();
			this._TextBoxRegNumber = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._DateTimePickerRegistration = new System.Windows.Forms.DateTimePicker();
			this._LabelContent = new System.Windows.Forms.Label();
			this._TextBoxContent = new System.Windows.Forms.TextBox();
			this._LabelAttachedFiles = new System.Windows.Forms.Label();
			this._LinkLabelAddFiles = new System.Windows.Forms.LinkLabel();
			this._TextBoxCorrespondent = new System.Windows.Forms.TextBox();
			this._ButtonSelectCorrespondent = new System.Windows.Forms.Button();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._FilesControl = new BrimeTro.Express.Plugin.FilesControl();
			this._OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _ButtonOK
			// 
			resources.ApplyResources(this._ButtonOK, "_ButtonOK");
			this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ButtonOK.Name = "_ButtonOK";
			this._ButtonOK.UseVisualStyleBackColor = true;
			// 
			// _ButtonCancel
			// 
			resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
			this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._ButtonCancel.Name = "_ButtonCancel";
			this._ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// _LabelDescription
			// 
			resources.ApplyResources(this._LabelDescription, "_LabelDescription");
			this._LabelDescription.Name = "_LabelDescription";
			// 
			// _LabelMainOutgoing
			// 
			this._LabelMainOutgoing.AutoEllipsis = true;
			resources.ApplyResources(this._LabelMainOutgoing, "_LabelMainOutgoing");
			this._LabelMainOutgoing.Name = "_LabelMainOutgoing";
			// 
			// _PictureBoxInfo
			// 
			this._PictureBoxInfo.Image = Resource.document_new;
			resources.ApplyResources(this._PictureBoxInfo, "_PictureBoxInfo");
			this._PictureBoxInfo.Name = "_PictureBoxInfo";
			this._PictureBoxInfo.TabStop = false;
			// 
			// _LabelFrom
			// 
			resources.ApplyResources(this._LabelFrom, "_LabelFrom");
			this._LabelFrom.Name = "_LabelFrom";
			// 
			// _LabelTo
			// 
			resources.ApplyResources(this._LabelTo, "_LabelTo");
			this._LabelTo.Name = "_LabelTo";
			// 
			// _LabelRegNumber
			// 
			resources.ApplyResources(this._LabelRegNumber, "_LabelRegNumber");
			this._LabelRegNumber.Name = "_LabelRegNumber";
			// 
			// _TextBoxRegNumber
			// 
			resources.ApplyResources(this._TextBoxRegNumber, "_TextBoxRegNumber");
			this._TextBoxRegNumber.Name = "_TextBoxRegNumber";
			this._TextBoxRegNumber.TextChanged += new System.EventHandler(this._TextBoxRegNumber_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _DateTimePickerRegistration
			// 
			resources.ApplyResources(this._DateTimePickerRegistration, "_DateTimePickerRegistration");
			this._DateTimePickerRegistration.Name = "_DateTimePickerRegistration";
			// 
			// _LabelContent
			// 
			resources.ApplyResources(this._LabelContent, "_LabelContent");
			this._LabelContent.Name = "_LabelContent";
			// 
			// _TextBoxContent
			// 
			resources.ApplyResources(this._TextBoxContent, "_TextBoxContent");
			this._ErrorProvider.SetIconPadding(this._TextBoxContent, ((int)(resources.GetObject("_TextBoxContent.IconPadding"))));
			this._TextBoxContent.Name = "_TextBoxContent";
			this._TextBoxContent.TextChanged += new System.EventHandler(this._TextBoxContent_TextChanged);
			// 
			// _LabelAttachedFiles
			// 
			resources.ApplyResources(this._LabelAttachedFiles, "_LabelAttachedFiles");
			this._LabelAttachedFiles.Name = "_LabelAttachedFiles";
			// 
			// _LinkLabelAddFiles
			// 
			resources.ApplyResources(this._LinkLabelAddFiles, "_LinkLabelAddFiles");
			this._LinkLabelAddFiles.Name = "_LinkLabelAddFiles";
			this._LinkLabelAddFiles.TabStop = true;
			this._LinkLabelAddFiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelAddFiles_LinkClicked);
			// 
			// _TextBoxCorrespondent
			// 
			resources.ApplyResources(this._TextBoxCorrespondent, "_TextBoxCorrespondent");
			this._ErrorProvider.SetIconPadding(this._TextBoxCorrespondent, ((int)(resources.GetObject("_TextBoxCorrespondent.IconPadding"))));
			this._TextBoxCorrespondent.Name = "_TextBoxCorrespondent";
			this._TextBoxCorrespondent.ReadOnly = true;
			// 
			// _ButtonSelectCorrespondent
			// 
			resources.ApplyResources(this._ButtonSelectCorrespondent, "_ButtonSelectCorrespondent");
			this._ButtonSelectCorrespondent.Name = "_ButtonSelectCorrespondent";
			this._ButtonSelectCorrespondent.UseVisualStyleBackColor = true;
			this._ButtonSelectCorrespondent.Click += new System.EventHandler(this._ButtonSelectCorrespondent_Click);
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _FilesControl
			// 
			resources.ApplyResources(this._FilesControl, "_FilesControl");
			this._ErrorProvider.SetIconPadding(this._FilesControl, ((int)(resources.GetObject("_FilesControl.IconPadding"))));
			this._FilesControl.Name = "_FilesControl";
			// 
			// _OpenFileDialog
			// 
			this._OpenFileDialog.Multiselect = true;
			// 
			// CreateXMLForm
			// 
			this.AcceptButton = this._ButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._ButtonCancel;
			this.Controls.Add(this._ButtonSelectCorrespondent);
			this.Controls.Add(this._TextBoxCorrespondent);
			this.Controls.Add(this._LinkLabelAddFiles);
			this.Controls.Add(this._FilesControl);
			this.Controls.Add(this._LabelAttachedFiles);
			this.Controls.Add(this._TextBoxContent);
			this.Controls.Add(this._LabelContent);
			this.Controls.Add(this._DateTimePickerRegistration);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._TextBoxRegNumber);
			this.Controls.Add(this._LabelRegNumber);
			this.Controls.Add(this._LabelTo);
			this.Controls.Add(this._LabelFrom);
			this.Controls.Add(this._LabelDescription);
			this.Controls.Add(this._LabelMainOutgoing);
			this.Controls.Add(this._PictureBoxInfo);
			this.Controls.Add(this._ButtonCancel);
			this.Controls.Add(this._ButtonOK);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateXMLForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateXMLForm_FormClosing);
			this.Load += new System.EventHandler(this.CreateXMLForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
