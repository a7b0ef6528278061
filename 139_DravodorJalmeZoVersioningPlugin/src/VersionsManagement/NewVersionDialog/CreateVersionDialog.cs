/*
 * A Windows Forms dialog for creating a version that shows two attachment grids, one for project
 * files and one for user files, plus a preview area, a read-only version box and an editable
 * description box. The constructor sets Session before building the grids because the column setup
 * reads categories through it. It then wraps each grid's column value provider in a
 * CheckBoxColumnValueProvider. SelectedProjectFiles and SelectedUserFiles later read the checked
 * rows back as OID arrays through those wrappers. Window position, size and both splitter
 * distances are kept in a per-dialog, user-scoped Settings instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog.Helpers;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;

namespace Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog
{
	public class CreateVersionDialog : System.Windows.Forms.Form, global::System.Configuration.IPersistComponentSettings, ICreateVersionDialog
	{
		#region ConfigurationFields

		/// <summary>
		/// Backing field for the lazily created Settings instance; the dialog uses its own instance
		/// rather than Settings.Default.
		/// </summary>
		private Settings _Settings;

		private Settings Settings
		{
			get
			{
				if (_Settings == null)
					_Settings = new Settings();
				return _Settings;
			}
		}

		#endregion

		#region Controls

		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.SplitContainer _SplitContainer;
		private System.Windows.Forms.GroupBox _PreviewGroupBox;
		private System.Windows.Forms.SplitContainer _SmallSplitContainer;
		private System.Windows.Forms.GroupBox _ProjectsFilesGroupBox;
		private System.Windows.Forms.GroupBox _UsersFilesGroupBox;
		private AttachmentContainerView _ProjectsAttachmentContainerView;
		private AttachmentContainerView _UsersAttachmentContainerView;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label _BottomLabel;
		private PreviewHelper _PreviewController;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _DescriptionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _VersionTextBox;

		#endregion

		public CreateVersionDialog(IJalmeZoSession session)
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
			
			// The configured text size is capped at 12. Sizes 9 to 12 grow the bottom label by
			// size minus 6 pixels, so 14 becomes 12 and adds 6, and 10 adds 4. Sizes below 9 leave
			// the label height unchanged.
			int textsize = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
			if (textsize > 12) textsize = 12;
			switch (textsize)
			{
				case 12:
					_BottomLabel.Height += 6;
					break;
				case 11:
					_BottomLabel.Height += 5;
					break;
				case 10:
					_BottomLabel.Height += 4;
					break;
				case 9:
					_BottomLabel.Height += 3;
					break;
			}

			// Must be assigned before _LoadAttachementsView and _LoadColumns, since both query
			// Session.CategoriesManager.
			Session = session;

			// Each wrapper is built around the grid's current provider and then installed in its
			// place. These wrappers are the selection sources that _PrepareSelection reads.
			ProjectsColumnsValueProvider = new CheckBoxColumnValueProvider(ProjectsAttachmentContainerView.ObjectContainerView, ProjectsAttachmentContainerView.ObjectContainerView.ColumnValueProvider);
			UsersColumnsValueProvider = new CheckBoxColumnValueProvider(UsersAttachmentContainerView.ObjectContainerView, UsersAttachmentContainerView.ObjectContainerView.ColumnValueProvider);
			ProjectsAttachmentContainerView.ObjectContainerView.ColumnValueProvider = ProjectsColumnsValueProvider;
			UsersAttachmentContainerView.ObjectContainerView.ColumnValueProvider = UsersColumnsValueProvider;

			// The icon, name and optional owner columns are added first, and _LoadColumns then
			// inserts the checkbox at index 0. The final order is checkbox, icon, name, plus owner
			// in the users grid only.
			_LoadAttachementsView(ProjectsAttachmentContainerView, false);
			_LoadAttachementsView(UsersAttachmentContainerView, true);
			_LoadColumns(ProjectsAttachmentContainerView);
			_LoadColumns(UsersAttachmentContainerView);

			// The preview helper receives the whole dialog and is created after both grids are
			// configured.
			_PreviewController = new PreviewHelper(this);
		}

		internal CheckBoxColumnValueProvider ProjectsColumnsValueProvider { get; private set; }
		internal CheckBoxColumnValueProvider UsersColumnsValueProvider { get; private set; }

		/// <summary>
		/// Requires exactly one non-null category for the attachment category OID, otherwise it
		/// throws InvalidOperationException. The icon column is fixed at 20 pixels and not
		/// resizable, and the file-name column fills the remaining width. When forUserView is true,
		/// an owner column taken from the system category also fills.
		/// </summary>
		private void _LoadAttachementsView(IAttachmentContainerView attachmentContainerView, bool forUserView)
		{
			ICategoryDescriptionHolder[] categories =
				Session.CategoriesManager.GetCategories(new[] {Attachment.CategoryOID});
			if (categories == null || categories.Length != 1 || categories[0] == null)
				throw new InvalidOperationException("Categories not found: ");

			// Uses the first result of the lookup by category name.
			ICategoryDescriptionHolder systemCat = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];

			IDataGridViewFieldSettings settings = attachmentContainerView.ObjectContainerView.Columns.Add(systemCat["Icon"], typeof(DataGridViewImageColumn));
			settings.Width = 20;
			settings.Resizable = false;
			settings.DisplayFlags = DisplayFlags.Icon;

			//Name
			settings =
				attachmentContainerView.ObjectContainerView.Columns.Add(categories[0][Attachment.PR_ATTACH_LONG_FILENAME],
					typeof (DataGridViewTextBoxColumn));
			settings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			if (forUserView)
			{
				settings =
					attachmentContainerView.ObjectContainerView.Columns.Add(
						systemCat[PropertyTags.ObjectOwnerOID]);
				settings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
		}

		#region IForm

		/// <summary>
		/// Shuts down only grids whose ObjectContainer is set; Dispose also calls this.
		/// </summary>
		public void Shutdown()
		{
			_ShutdownAttachmentsContainer(ProjectsAttachmentContainerView);
			_ShutdownAttachmentsContainer(UsersAttachmentContainerView);
		}

		private void _ShutdownAttachmentsContainer(IAttachmentContainerView view)
		{
			if (view != null && view.ObjectContainer != null) {
				view.Shutdown();
			}
		}

		#endregion

		#region Implementation of IChildForm

		public Form Form
		{
			get { return this; }
		}

		#endregion

		#region Disposing overrides

		/// <summary>
		/// TryDisposeAndClear takes the field by ref, disposing the preview group box and clearing
		/// the field. The attachment views are shut down next, and the base class then disposes the
		/// remaining controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				Disposable.TryDisposeAndClear(ref _PreviewGroupBox);
				Shutdown();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateVersionDialog));
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._SmallSplitContainer = new System.Windows.Forms.SplitContainer();
			this._ProjectsFilesGroupBox = new System.Windows.Forms.GroupBox();
			this._ProjectsAttachmentContainerView = new AttachmentContainerView();
			this._UsersFilesGroupBox = new System.Windows.Forms.GroupBox();
			this._UsersAttachmentContainerView = new AttachmentContainerView();
			this._PreviewGroupBox = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._VersionTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._CancelButton = new System.Windows.Forms.Button();
			this._OKButton = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._BottomLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmallSplitContainer)).BeginInit();
			this._SmallSplitContainer.Panel1.SuspendLayout();
			this._SmallSplitContainer.Panel2.SuspendLayout();
			this._SmallSplitContainer.SuspendLayout();
			this._ProjectsFilesGroupBox.SuspendLayout();
			this._UsersFilesGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.Name = "_SplitContainer";
			this._SplitContainer.Panel1.Controls.Add(this._SmallSplitContainer);
			this._SplitContainer.Panel2.Controls.Add(this._PreviewGroupBox);
			// 
			// _SmallSplitContainer
			// 
			resources.ApplyResources(this._SmallSplitContainer, "_SmallSplitContainer");
			this._SmallSplitContainer.Name = "_SmallSplitContainer";
			this._SmallSplitContainer.Panel1.Controls.Add(this._ProjectsFilesGroupBox);
			this._SmallSplitContainer.Panel2.Controls.Add(this._UsersFilesGroupBox);
			// 
			// _ProjectsFilesGroupBox
			// 
			this._ProjectsFilesGroupBox.Controls.Add(this._ProjectsAttachmentContainerView);
			resources.ApplyResources(this._ProjectsFilesGroupBox, "_ProjectsFilesGroupBox");
			this._ProjectsFilesGroupBox.Name = "_ProjectsFilesGroupBox";
			this._ProjectsFilesGroupBox.TabStop = false;
			// 
			// _ProjectsAttachmentContainerView
			// 
			this._ProjectsAttachmentContainerView.AllowDrop = true;
			resources.ApplyResources(this._ProjectsAttachmentContainerView, "_ProjectsAttachmentContainerView");
			this._ProjectsAttachmentContainerView.FormManager = null;
			this._ProjectsAttachmentContainerView.Name = "_ProjectsAttachmentContainerView";
			this._ProjectsAttachmentContainerView.ParentForm = null;
			this._ProjectsAttachmentContainerView.ReadOnly = false;
			// 
			// _UsersFilesGroupBox
			// 
			this._UsersFilesGroupBox.Controls.Add(this._UsersAttachmentContainerView);
			resources.ApplyResources(this._UsersFilesGroupBox, "_UsersFilesGroupBox");
			this._UsersFilesGroupBox.Name = "_UsersFilesGroupBox";
			this._UsersFilesGroupBox.TabStop = false;
			// 
			// _UsersAttachmentContainerView
			// 
			this._UsersAttachmentContainerView.AllowDrop = true;
			resources.ApplyResources(this._UsersAttachmentContainerView, "_UsersAttachmentContainerView");
			this._UsersAttachmentContainerView.FormManager = null;
			this._UsersAttachmentContainerView.Name = "_UsersAttachmentContainerView";
			this._UsersAttachmentContainerView.ParentForm = null;
			this._UsersAttachmentContainerView.ReadOnly = false;
			// 
			// _PreviewGroupBox
			// 
			resources.ApplyResources(this._PreviewGroupBox, "_PreviewGroupBox");
			this._PreviewGroupBox.Name = "_PreviewGroupBox";
			this._PreviewGroupBox.TabStop = false;
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._DescriptionTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this._VersionTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _DescriptionTextBox
			// 
			resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
			this._DescriptionTextBox.Name = "_DescriptionTextBox";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _VersionTextBox
			// 
			resources.ApplyResources(this._VersionTextBox, "_VersionTextBox");
			this._VersionTextBox.Name = "_VersionTextBox";
			this._VersionTextBox.ReadOnly = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _BottomLabel
			// 
			resources.ApplyResources(this._BottomLabel, "_BottomLabel");
			this._BottomLabel.Name = "_BottomLabel";
			// 
			// CreateVersionDialog
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._BottomLabel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._SplitContainer);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this.groupBox1);
			this.MinimizeBox = false;
			this.Name = "CreateVersionDialog";
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
			this._SplitContainer.ResumeLayout(false);
			this._SmallSplitContainer.Panel1.ResumeLayout(false);
			this._SmallSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SmallSplitContainer)).EndInit();
			this._SmallSplitContainer.ResumeLayout(false);
			this._ProjectsFilesGroupBox.ResumeLayout(false);
			this._UsersFilesGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Inserts an unbound checkbox column (null attribute) at position 0 and then reads it back
		/// through index 0. It is set to 24 pixels and not resizable. The system category lookup
		/// only serves as an existence check here and throws if it yields null.
		/// </summary>
		private void _LoadColumns(IAttachmentContainerView containerView)
		{
			ICategoryDescriptionHolder systemCat = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];
			if (systemCat == null)
				throw new InvalidOperationException("JalmeZo.System.Category not found!");

			containerView.ObjectContainerView.Columns.Insert(0, (IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));

			IDataGridViewFieldSettings settings = containerView.ObjectContainerView.Columns[0];
			settings.Resizable = false;
			settings.Width = 24;
		}

		/// <summary>
		/// The stored defaults are "0, 0" and "0", which read back as empty or zero. Those values
		/// are treated as never saved, so the designer layout is kept. A position saved at exactly
		/// 0,0 is therefore not restored, because Point.IsEmpty is true for it.
		/// </summary>
		public void LoadComponentSettings()
		{
			if (!this.Settings.Position.IsEmpty) {
				this.Location = this.Settings.Position;
			}
			if (!this.Settings.Size.IsEmpty) {
				this.Size = this.Settings.Size;
			}
			// GeneralSplitterDistance drives the outer split between the file grids and the
			// preview box. PreviewSplitterDistance drives the inner split between the project and
			// user file groups.
			if (this.Settings.GeneralSplitterDistance != 0)
				this._SplitContainer.SplitterDistance = this.Settings.GeneralSplitterDistance;
			if (this.Settings.PreviewSplitterDistance != 0)
				this._SmallSplitContainer.SplitterDistance = this.Settings.PreviewSplitterDistance;
		}

		/// <summary>
		/// Resets the stored component settings.
		/// </summary>
		public void ResetComponentSettings()
		{
			this.Settings.Reset();
		}

		/// <summary>
		/// Copies both splitter distances, the location and the size into the settings instance,
		/// then persists them with Save. The SaveSettings flag is not consulted here.
		/// </summary>
		public void SaveComponentSettings()
		{
			this.Settings.PreviewSplitterDistance = this._SmallSplitContainer.SplitterDistance;
			this.Settings.GeneralSplitterDistance = this._SplitContainer.SplitterDistance;
			this.Settings.Position = Location;
			this.Settings.Size = Size;
			this.Settings.Save();
		}

		private bool _SaveSettings;

		public bool SaveSettings
		{
			get { return this._SaveSettings; }
			set { this._SaveSettings = value; }
		}

		/// <summary>
		/// Forwarded to the settings instance, so dialogs given different keys keep separate stored
		/// layouts.
		/// </summary>
		public string SettingsKey
		{
			get { return this.Settings.SettingsKey; }
			set { this.Settings.SettingsKey = value; }
		}

		#region ICreateVersionDialog

		public string NoFormMessage { get; set; }

		public Label BottomLabel
		{
			get
			{
				return _BottomLabel;
			}
		}

		/// <summary>
		/// A null provider yields an empty array, so callers never receive null from the selection
		/// properties.
		/// </summary>
		private DS.OID[] _PrepareSelection(ISelectionProvider selectionProvider)
		{			
			if (selectionProvider == null)
				return new DS.OID[0];
			return SelectionProviderHelper.GetSelectedOIDs(selectionProvider).ToArray();
		}

		public DS.OID[] SelectedProjectFiles
		{
			get { return _PrepareSelection(ProjectsColumnsValueProvider); }
		}

		public DS.OID[] SelectedUserFiles
		{
			get { return _PrepareSelection(UsersColumnsValueProvider); }
		}

		public GroupBox PreviewGroupBox 
		{
			get
			{
				return _PreviewGroupBox;
			}
		}

		public GroupBox ProjectGroupBox
		{
			get
			{
				return _ProjectsFilesGroupBox;
			}
		}

		public GroupBox UserGroupBox
		{
			get
			{
				return _UsersFilesGroupBox;
			}
		}

		public IJalmeZoSession Session { get; private set; }

		public TextBox VersionTextBox
		{
			get { return _VersionTextBox; }
		}

		public TextBox DescriptionTextBox
		{
			get { return _DescriptionTextBox; }
		}

		/// <summary>
		/// Always returns null; this dialog exposes no selection context.
		/// </summary>
		public ISelectionContext Selection
		{
			get { return null; }
		}

		public IAttachmentContainerView ProjectsAttachmentContainerView { get { return _ProjectsAttachmentContainerView; } }

		public IAttachmentContainerView UsersAttachmentContainerView { get { return _UsersAttachmentContainerView; } }

		#endregion
	}

	/// <summary>
	/// User-scoped settings for the dialog's layout, loaded and saved through
	/// CachedSettingsProvider. Default is a synchronized shared instance, while the dialog creates
	/// its own instance through its Settings property.
	/// </summary>
	[global::System.Configuration.SettingsProvider(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// The "0, 0" default converts to Point.Empty, which LoadComponentSettings reads as "no
		/// saved position".
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
		public global::System.Drawing.Point Position
		{
			get
			{
				return ((global::System.Drawing.Point)(this["Position"]));
			}
			set
			{
				this["Position"] = value;
			}
		}

		/// <summary>
		/// The "0, 0" default converts to Size.Empty, which LoadComponentSettings skips so the
		/// designer size stays.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
		public global::System.Drawing.Size Size
		{
			get
			{
				return ((global::System.Drawing.Size)(this["Size"]));
			}
			set
			{
				this["Size"] = value;
			}
		}

		/// <summary>
		/// Splitter distance of the inner projects/users split; 0 means unset and is not applied on
		/// load.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int PreviewSplitterDistance
		{
			get
			{
				return ((int)(this["PreviewSplitterDistance"]));
			}
			set
			{
				this["PreviewSplitterDistance"] = value;
			}
		}

		/// <summary>
		/// Splitter distance of the outer files/preview split; 0 means unset and is not applied on
		/// load.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int GeneralSplitterDistance
		{
			get
			{
				return ((int)(this["GeneralSplitterDistance"]));
			}
			set
			{
				this["GeneralSplitterDistance"] = value;
			}
		}
	}
}
