namespace BrimeTro.Plugin
{
	partial class FormStartInit
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button _ButtonCancel;
		private System.Windows.Forms.Button _ButtonOK;
		private System.Windows.Forms.PictureBox _PictureBoxLogo;
		private System.Windows.Forms.Label _LabelDescr;
		private System.Windows.Forms.Label _LabelMain;
		private System.Windows.Forms.Label _LabelFile;
		private System.Windows.Forms.TextBox _TextBoxFileName;
		private System.Windows.Forms.Button _ButtonOpenFile;
		private System.Windows.Forms.OpenFileDialog _OpenFileDialog;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStartInit));
			this._ButtonCancel = new System.Windows.Forms.Button();
			this._ButtonOK = new System.Windows.Forms.Button();
			this._PictureBoxLogo = new System.Windows.Forms.PictureBox();
			this._LabelDescr = new System.Windows.Forms.Label();
			this._LabelMain = new System.Windows.Forms.Label();
			this._LabelFile = new System.Windows.Forms.Label();
			this._TextBoxFileName = new System.Windows.Forms.TextBox();
			this._ButtonOpenFile = new System.Windows.Forms.Button();
			this._OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _ButtonCancel
			// 
			resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
			this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._ErrorProvider.SetError(this._ButtonCancel, resources.GetString("_ButtonCancel.Error"));
			this._ErrorProvider.SetIconAlignment(this._ButtonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonCancel.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._ButtonCancel, ((int)(resources.GetObject("_ButtonCancel.IconPadding"))));
			this._ButtonCancel.Name = "_ButtonCancel";
			this._ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// _ButtonOK
			// 
			resources.ApplyResources(this._ButtonOK, "_ButtonOK");
			this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ErrorProvider.SetError(this._ButtonOK, resources.GetString("_ButtonOK.Error"));
			this._ErrorProvider.SetIconAlignment(this._ButtonOK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonOK.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._ButtonOK, ((int)(resources.GetObject("_ButtonOK.IconPadding"))));
			this._ButtonOK.Name = "_ButtonOK";
			this._ButtonOK.UseVisualStyleBackColor = true;
			// 
			// _PictureBoxLogo
			// 
			resources.ApplyResources(this._PictureBoxLogo, "_PictureBoxLogo");
			this._ErrorProvider.SetError(this._PictureBoxLogo, resources.GetString("_PictureBoxLogo.Error"));
			this._ErrorProvider.SetIconAlignment(this._PictureBoxLogo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PictureBoxLogo.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._PictureBoxLogo, ((int)(resources.GetObject("_PictureBoxLogo.IconPadding"))));
			this._PictureBoxLogo.Image = global::BrimeTro.Plugin.Resource.ImageStartInit;
			this._PictureBoxLogo.Name = "_PictureBoxLogo";
			this._PictureBoxLogo.TabStop = false;
			// 
			// _LabelDescr
			// 
			resources.ApplyResources(this._LabelDescr, "_LabelDescr");
			this._ErrorProvider.SetError(this._LabelDescr, resources.GetString("_LabelDescr.Error"));
			this._ErrorProvider.SetIconAlignment(this._LabelDescr, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDescr.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelDescr, ((int)(resources.GetObject("_LabelDescr.IconPadding"))));
			this._LabelDescr.Name = "_LabelDescr";
			// 
			// _LabelMain
			// 
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._ErrorProvider.SetError(this._LabelMain, resources.GetString("_LabelMain.Error"));
			this._ErrorProvider.SetIconAlignment(this._LabelMain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelMain.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelMain, ((int)(resources.GetObject("_LabelMain.IconPadding"))));
			this._LabelMain.Name = "_LabelMain";
			// 
			// _LabelFile
			// 
			resources.ApplyResources(this._LabelFile, "_LabelFile");
			this._ErrorProvider.SetError(this._LabelFile, resources.GetString("_LabelFile.Error"));
			this._ErrorProvider.SetIconAlignment(this._LabelFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelFile.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelFile, ((int)(resources.GetObject("_LabelFile.IconPadding"))));
			this._LabelFile.Name = "_LabelFile";
			// 
			// _TextBoxFileName
			// 
			resources.ApplyResources(this._TextBoxFileName, "_TextBoxFileName");
			this._ErrorProvider.SetError(this._TextBoxFileName, resources.GetString("_TextBoxFileName.Error"));
			this._ErrorProvider.SetIconAlignment(this._TextBoxFileName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxFileName.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._TextBoxFileName, ((int)(resources.GetObject("_TextBoxFileName.IconPadding"))));
			this._TextBoxFileName.Name = "_TextBoxFileName";
			this._TextBoxFileName.TextChanged += new System.EventHandler(this._TextBoxFileName_TextChanged);
			// 
			// _ButtonOpenFile
			// 
			resources.ApplyResources(this._ButtonOpenFile, "_ButtonOpenFile");
			this._ErrorProvider.SetError(this._ButtonOpenFile, resources.GetString("_ButtonOpenFile.Error"));
			this._ErrorProvider.SetIconAlignment(this._ButtonOpenFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonOpenFile.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._ButtonOpenFile, ((int)(resources.GetObject("_ButtonOpenFile.IconPadding"))));
			this._ButtonOpenFile.Name = "_ButtonOpenFile";
			this._ButtonOpenFile.UseVisualStyleBackColor = true;
			this._ButtonOpenFile.Click += new System.EventHandler(this._ButtonOpenFile_Click);
			// 
			// _OpenFileDialog
			// 
			resources.ApplyResources(this._OpenFileDialog, "_OpenFileDialog");
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// FormStartInit
			// 
			this.AcceptButton = this._ButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._ButtonCancel;
			this.Controls.Add(this._ButtonOpenFile);
			this.Controls.Add(this._TextBoxFileName);
			this.Controls.Add(this._LabelFile);
			this.Controls.Add(this._PictureBoxLogo);
			this.Controls.Add(this._LabelDescr);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this._ButtonOK);
			this.Controls.Add(this._ButtonCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormStartInit";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormStartInit_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
