/*
 * Lets the user pick a source folder and a destination container folder through folder selector
 * dialogs, using the session held by the owning FolderDeployWizard. The source is kept as an OID
 * and shown by its display name. The destination is kept as its unique name and shown as is. The
 * share-by-reference radio button starts checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Add.FolderDeployWizard.Pages
{
	/// <summary>
	/// Страница Мастера с параметрами
	/// </summary>
	[Browsable(false), ToolboxItem(false)]
	class OptionsPage : Page
	{

		public OptionsPage()
		{
			InitializeComponent();

		}

		/// <summary>
		/// Папка, выбранная в качестве источника
		/// </summary>
		public DS.OID SourceFolderID
		{
			get;
			private set;
		}

		/// <summary>
		/// Held as a unique name rather than an OID. It stays null until a selection whose unique
		/// name could be loaded.
		/// </summary>
		public string DestContainerFolderUniqueName
		{
			get;
			private set;
		}


		private void _ButtonSelectSrcFolder_Click(object sender, EventArgs e)
		{
			// The cast assumes the page is hosted by FolderDeployWizard; any other Master throws
			// InvalidCastException.
			var session = ((FolderDeployWizard)Master).Session;

			var selector = new FoldersSelector(session);
			var selRes = selector.SelectFolders(this, Resources.SelectSourceFolder, OID.Unspecified);

			// A cancelled or empty selection returns early and keeps any earlier source and text
			// unchanged. Only the first selected folder is used.
			if(selRes == null || selRes.Length == 0)
			{
				return;
			}

			SourceFolderID = selRes[0];
			string displayName = session.GetObjectDisplayName(this.SourceFolderID);
			_TextBoxSrcFolder.Text = displayName;
		}

		private void _ButtonSelectDstContainerFolder_Click(object sender, EventArgs e)
		{
			var session = ((FolderDeployWizard)Master).Session;

			var selector = new FoldersSelector(session);
			var selRes = selector.SelectFolders(this, Resources.SelectSourceFolder, OID.Unspecified);

			if(selRes == null || selRes.Length == 0)
			{
				return;
			}

			var uniqNameLoader = new UniqNamesLoader(session.ObjectDataManager);
			string[] uniqNames = uniqNameLoader.LoadUniqueNames(new DS.OID[] { selRes[0] });
			// If no unique name comes back, the earlier destination stays, even though a folder
			// was picked.
			if (uniqNames == null || uniqNames.Length == 0)
			{
				return;
			}
			this.DestContainerFolderUniqueName = uniqNames[0];
			_TextBoxContainerUniqName.Text = DestContainerFolderUniqueName;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsPage));
			this._RadioButtonCreateCopy = new RadioButton();
			this._RadioButtonShareByRef = new RadioButton();
			this._TextBoxContainerUniqName = new TextBox();
			this._LabelContainerDescr = new Label();
			this._ButtonSelectDstContainerFolder = new Button();
			this._ErrorProvider = new ErrorProvider(this.components);
			this._LabelSelectFolder = new Label();
			this._TextBoxSrcFolder = new TextBox();
			this._ButtonSelectSrcFolder = new Button();
			((ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _RadioButtonCreateCopy
			// 
			resources.ApplyResources(this._RadioButtonCreateCopy, "_RadioButtonCreateCopy");
			this._ErrorProvider.SetError(this._RadioButtonCreateCopy, resources.GetString("_RadioButtonCreateCopy.Error"));
			this._ErrorProvider.SetIconAlignment(this._RadioButtonCreateCopy, ((ErrorIconAlignment)(resources.GetObject("_RadioButtonCreateCopy.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._RadioButtonCreateCopy, ((int)(resources.GetObject("_RadioButtonCreateCopy.IconPadding"))));
			this._RadioButtonCreateCopy.Name = "_RadioButtonCreateCopy";
			this._RadioButtonCreateCopy.TabStop = true;
			this._RadioButtonCreateCopy.UseVisualStyleBackColor = true;
			// 
			// _RadioButtonShareByRef
			// 
			resources.ApplyResources(this._RadioButtonShareByRef, "_RadioButtonShareByRef");
			this._RadioButtonShareByRef.Checked = true;
			this._ErrorProvider.SetError(this._RadioButtonShareByRef, resources.GetString("_RadioButtonShareByRef.Error"));
			this._ErrorProvider.SetIconAlignment(this._RadioButtonShareByRef, ((ErrorIconAlignment)(resources.GetObject("_RadioButtonShareByRef.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._RadioButtonShareByRef, ((int)(resources.GetObject("_RadioButtonShareByRef.IconPadding"))));
			this._RadioButtonShareByRef.Name = "_RadioButtonShareByRef";
			this._RadioButtonShareByRef.TabStop = true;
			this._RadioButtonShareByRef.UseVisualStyleBackColor = true;
			// 
			// _TextBoxContainerUniqName
			// 
			resources.ApplyResources(this._TextBoxContainerUniqName, "_TextBoxContainerUniqName");
			this._ErrorProvider.SetError(this._TextBoxContainerUniqName, resources.GetString("_TextBoxContainerUniqName.Error"));
			this._ErrorProvider.SetIconAlignment(this._TextBoxContainerUniqName, ((ErrorIconAlignment)(resources.GetObject("_TextBoxContainerUniqName.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._TextBoxContainerUniqName, ((int)(resources.GetObject("_TextBoxContainerUniqName.IconPadding"))));
			this._TextBoxContainerUniqName.Name = "_TextBoxContainerUniqName";
			// 
			// _LabelContainerDescr
			// 
			resources.ApplyResources(this._LabelContainerDescr, "_LabelContainerDescr");
			this._ErrorProvider.SetError(this._LabelContainerDescr, resources.GetString("_LabelContainerDescr.Error"));
			this._ErrorProvider.SetIconAlignment(this._LabelContainerDescr, ((ErrorIconAlignment)(resources.GetObject("_LabelContainerDescr.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelContainerDescr, ((int)(resources.GetObject("_LabelContainerDescr.IconPadding"))));
			this._LabelContainerDescr.Name = "_LabelContainerDescr";
			// 
			// _ButtonSelectDstContainerFolder
			// 
			resources.ApplyResources(this._ButtonSelectDstContainerFolder, "_ButtonSelectDstContainerFolder");
			this._ErrorProvider.SetError(this._ButtonSelectDstContainerFolder, resources.GetString("_ButtonSelectDstContainerFolder.Error"));
			this._ErrorProvider.SetIconAlignment(this._ButtonSelectDstContainerFolder, ((ErrorIconAlignment)(resources.GetObject("_ButtonSelectDstContainerFolder.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._ButtonSelectDstContainerFolder, ((int)(resources.GetObject("_ButtonSelectDstContainerFolder.IconPadding"))));
			this._ButtonSelectDstContainerFolder.Name = "_ButtonSelectDstContainerFolder";
			this._ButtonSelectDstContainerFolder.UseVisualStyleBackColor = true;
			this._ButtonSelectDstContainerFolder.Click += new EventHandler(this._ButtonSelectDstContainerFolder_Click);
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// _LabelSelectFolder
			// 
			resources.ApplyResources(this._LabelSelectFolder, "_LabelSelectFolder");
			this._ErrorProvider.SetError(this._LabelSelectFolder, resources.GetString("_LabelSelectFolder.Error"));
			this._ErrorProvider.SetIconAlignment(this._LabelSelectFolder, ((ErrorIconAlignment)(resources.GetObject("_LabelSelectFolder.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelSelectFolder, ((int)(resources.GetObject("_LabelSelectFolder.IconPadding"))));
			this._LabelSelectFolder.Name = "_LabelSelectFolder";
			// 
			// _TextBoxSrcFolder
			// 
			resources.ApplyResources(this._TextBoxSrcFolder, "_TextBoxSrcFolder");
			this._ErrorProvider.SetError(this._TextBoxSrcFolder, resources.GetString("_TextBoxSrcFolder.Error"));
			this._ErrorProvider.SetIconAlignment(this._TextBoxSrcFolder, ((ErrorIconAlignment)(resources.GetObject("_TextBoxSrcFolder.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._TextBoxSrcFolder, ((int)(resources.GetObject("_TextBoxSrcFolder.IconPadding"))));
			this._TextBoxSrcFolder.Name = "_TextBoxSrcFolder";
			this._TextBoxSrcFolder.ReadOnly = true;
			// 
			// _ButtonSelectSrcFolder
			// 
			resources.ApplyResources(this._ButtonSelectSrcFolder, "_ButtonSelectSrcFolder");
			this._ErrorProvider.SetError(this._ButtonSelectSrcFolder, resources.GetString("_ButtonSelectSrcFolder.Error"));
			this._ErrorProvider.SetIconAlignment(this._ButtonSelectSrcFolder, ((ErrorIconAlignment)(resources.GetObject("_ButtonSelectSrcFolder.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._ButtonSelectSrcFolder, ((int)(resources.GetObject("_ButtonSelectSrcFolder.IconPadding"))));
			this._ButtonSelectSrcFolder.Name = "_ButtonSelectSrcFolder";
			this._ButtonSelectSrcFolder.UseVisualStyleBackColor = true;
			this._ButtonSelectSrcFolder.Click += new EventHandler(this._ButtonSelectSrcFolder_Click);
			// 
			// OptionsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._ButtonSelectSrcFolder);
			this.Controls.Add(this._TextBoxSrcFolder);
			this.Controls.Add(this._LabelSelectFolder);
			this.Controls.Add(this._ButtonSelectDstContainerFolder);
			this.Controls.Add(this._LabelContainerDescr);
			this.Controls.Add(this._TextBoxContainerUniqName);
			this.Controls.Add(this._RadioButtonShareByRef);
			this.Controls.Add(this._RadioButtonCreateCopy);
			this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
			this._ErrorProvider.SetIconAlignment(this, ((ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "OptionsPage";
			this.Controls.SetChildIndex(this._RadioButtonCreateCopy, 0);
			this.Controls.SetChildIndex(this._RadioButtonShareByRef, 0);
			this.Controls.SetChildIndex(this._TextBoxContainerUniqName, 0);
			this.Controls.SetChildIndex(this._LabelContainerDescr, 0);
			this.Controls.SetChildIndex(this._ButtonSelectDstContainerFolder, 0);
			this.Controls.SetChildIndex(this._LabelSelectFolder, 0);
			this.Controls.SetChildIndex(this._TextBoxSrcFolder, 0);
			this.Controls.SetChildIndex(this._ButtonSelectSrcFolder, 0);
			((ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private IContainer components;
		private RadioButton _RadioButtonCreateCopy;
		private RadioButton _RadioButtonShareByRef;
		private TextBox _TextBoxContainerUniqName;
		private Label _LabelContainerDescr;
		private Button _ButtonSelectDstContainerFolder;
		private ErrorProvider _ErrorProvider;
		private Label _LabelSelectFolder;
		private Button _ButtonSelectSrcFolder;
		private TextBox _TextBoxSrcFolder;
	}
}
