/*
 * Windows Forms dialog for creating a new version, showing project files and user files in two
 * attachment container views beside a preview area, with a read-only version field and a
 * description field. The constructor wraps each view's column value provider in a
 * CheckBoxColumnValueProvider, loads both views with the session, inserts a leading checkbox
 * column and then hands the form to a PreviewHelper. SelectedProjectFiles and SelectedUserFiles
 * read the OIDs selected through those providers. Window position, size and splitter distances go
 * through a lazily created Settings object in the IPersistComponentSettings members, and Dispose
 * shuts down both attachment containers.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog
{
    using System;
    using System.Configuration;
    using System.Windows.Forms;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog.Helpers;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Dialog pro vytvoreni nove verze. Obsahuje logiku dialogu.
    /// </summary>
    public class CreateVersionDialog : Form, IPersistComponentSettings, ICreateVersionDialog
    {
        #region Fields

        /// <summary>
        /// Uchovava nastaveni dialogu: pozici, velikost a pod.
        /// </summary>
        Settings _Settings;

        /// <summary>
        /// Tlacitko storno
        /// </summary>
        private System.Windows.Forms.Button _CancelButton;

        /// <summary>
        /// Tlacitko ok
        /// </summary>
        private System.Windows.Forms.Button _OKButton;

        /// <summary>
        /// Kontejmerove controly, ktere obsahuji tyto objekty
        /// </summary>
        private System.Windows.Forms.SplitContainer _SplitContainer;

        /// <summary>
        /// Groupbox v ramci ktereho se mohou zobrazit nahledy
        /// </summary>
        private System.Windows.Forms.GroupBox _PreviewGroupBox;
        /// <summary>
        /// Splits the left panel of _SplitContainer between the project files and user files group
        /// boxes; its splitter distance is stored as PreviewSplitterDistance.
        /// </summary>
        private System.Windows.Forms.SplitContainer _SmallSplitContainer;

        /// <summary>
        /// Groupbox, ktery zobrazi soubory projektu
        /// </summary>
        private System.Windows.Forms.GroupBox _ProjectsFilesGroupBox;

        /// <summary>
        /// Groupbox, ktery zobrazi soubor uzivatele
        /// </summary>
        private System.Windows.Forms.GroupBox _UsersFilesGroupBox;

        /// <summary>
        /// Hosts the project attachment list; the constructor loads it and replaces its column
        /// value provider.
        /// </summary>
        private AttachmentContainerView _ProjectsAttachmentContainerView;

        /// <summary>
        /// Hosts the user attachment list, set up the same way as the project view.
        /// </summary>
        private AttachmentContainerView _UsersAttachmentContainerView;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _BottomLabel;
        /// <summary>
        /// Created last in the constructor from this form, after both views are loaded and have
        /// their checkbox columns.
        /// </summary>
        Helpers.PreviewHelper _PreviewController;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox _DescriptionTextBox;
        private Label label2;
        private TextBox _VersionTextBox;

        /// <summary>
        /// Has info, informace, zda se maji uchovavat nastaveni formu, ci nikoliv
        /// </summary>
        bool _SaveSettings;

        #endregion        
        #region Properties

        /// <summary>
        /// column value provider of project container view
        /// </summary>
        internal CheckBoxColumnValueProvider ProjectsColumnsValueProvider { get; private set; }

        /// <summary>
        /// column value provider of user container view
        /// </summary>
        internal CheckBoxColumnValueProvider UsersColumnsValueProvider { get; private set; }

        #endregion


        /// <summary>
        /// Konstruktor formu
        /// </summary>
        public CreateVersionDialog(IJalmeZoSession session)
        {
            // InitializeComponent must run first, because it creates the two attachment views that
            // the next lines read through ProjectsAttachmentContainerView and
            // UsersAttachmentContainerView.
            InitializeComponent();
            this.Session = session;
            // Each new provider receives the view and its current provider and then replaces it on
            // the view, so the checkbox provider sits in front of the one the view already had.
            ProjectsColumnsValueProvider = new CheckBoxColumnValueProvider(ProjectsAttachmentContainerView.ObjectContainerView, ProjectsAttachmentContainerView.ObjectContainerView.ColumnValueProvider);
            UsersColumnsValueProvider = new CheckBoxColumnValueProvider(UsersAttachmentContainerView.ObjectContainerView, UsersAttachmentContainerView.ObjectContainerView.ColumnValueProvider);
            ProjectsAttachmentContainerView.ObjectContainerView.ColumnValueProvider = ProjectsColumnsValueProvider;
            UsersAttachmentContainerView.ObjectContainerView.ColumnValueProvider = UsersColumnsValueProvider;
            // One loader fills both views with the session before _LoadColumns inserts the
            // checkbox column at position 0.
            AttachmentContainerViewLoader loader = new AttachmentContainerViewLoader(Session);
            loader.LoadView(this.ProjectsAttachmentContainerView);
            loader.LoadView(this.UsersAttachmentContainerView);
            _LoadColumns(ProjectsAttachmentContainerView);
            _LoadColumns(UsersAttachmentContainerView);
            // The preview helper is built last, once both views are loaded and have their columns.
            _PreviewController = new PreviewHelper(this);
        }

        #region Private pomocne metody

        /// <summary>
        /// Settings of new version dialog
        /// </summary>
        private Settings Settings
        {
            get
            {
                // Created on first use, so SettingsKey, LoadComponentSettings,
                // SaveComponentSettings and ResetComponentSettings all work on the same instance.
                if (this._Settings == null) { this._Settings = new Settings(); }
                return _Settings;
            }
        }

        /// <summary>
        /// prida na prvni misto zasktavac-checkbox
        /// </summary>
        /// <param name="containerView">container view of attachments</param>
        private void _LoadColumns(IAttachmentContainerView containerView)
        {
            // Only the first found category is checked; if it is null, InvalidOperationException
            // propagates out of the constructor and the dialog is not built.
            ICategoryDescriptionHolder categoryHolder = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];
            if (categoryHolder == null)
            { throw new InvalidOperationException("JalmeZo.System.Category not found!"); }

            // Inserted at index 0 with a null attribute, so the column is bound to no category
            // attribute and only holds the checkbox; Columns[0] then refers to it.
            containerView.ObjectContainerView.Columns.Insert(0, (IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));

            IDataGridViewFieldSettings fieldSetting = containerView.ObjectContainerView.Columns[0];
            fieldSetting.Resizable = false;
            // A fixed, non-resizable width of 24 leaves room for just the checkbox.
            fieldSetting.Width = 24;
        }

        /// <summary>
        /// ukonci kontejnery priloh
        /// </summary>
        public void Shutdown()
        {
            _ShutdownAttachmentsContainer(ProjectsAttachmentContainerView);
            _ShutdownAttachmentsContainer(UsersAttachmentContainerView);
        }

        /// <summary>
        /// shutdowns attachment container
        /// </summary>
        /// <param name="view">view to shutdown</param>
        private void _ShutdownAttachmentsContainer(IAttachmentContainerView view)
        {
            // A view with no object container is skipped instead of being shut down.
            if (view != null && view.ObjectContainer != null)
            {
                view.Shutdown();
            }
        }

        #endregion

        /// <summary>
        /// this form
        /// </summary>
        public Form Form { get { return this; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The preview group box goes through Disposable.TryDisposeAndClear before the
                // attachment containers are shut down; base.Dispose then handles the remaining
                // components.
                Disposable.TryDisposeAndClear(ref _PreviewGroupBox);                
                Shutdown();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateVersionDialog));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._SmallSplitContainer = new System.Windows.Forms.SplitContainer();
            this._ProjectsFilesGroupBox = new System.Windows.Forms.GroupBox();
            this._ProjectsAttachmentContainerView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentContainerView();
            this._UsersFilesGroupBox = new System.Windows.Forms.GroupBox();
            this._UsersAttachmentContainerView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentContainerView();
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
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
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
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._SmallSplitContainer);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._PreviewGroupBox);
            // 
            // _SmallSplitContainer
            // 
            resources.ApplyResources(this._SmallSplitContainer, "_SmallSplitContainer");
            this._SmallSplitContainer.Name = "_SmallSplitContainer";
            // 
            // _SmallSplitContainer.Panel1
            // 
            this._SmallSplitContainer.Panel1.Controls.Add(this._ProjectsFilesGroupBox);
            // 
            // _SmallSplitContainer.Panel2
            // 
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
            this._ProjectsAttachmentContainerView.Name = "_ProjectsAttachmentContainerView";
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
            this._UsersAttachmentContainerView.Name = "_UsersAttachmentContainerView";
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
            this._SplitContainer.ResumeLayout(false);
            this._SmallSplitContainer.Panel1.ResumeLayout(false);
            this._SmallSplitContainer.Panel2.ResumeLayout(false);
            this._SmallSplitContainer.ResumeLayout(false);
            this._ProjectsFilesGroupBox.ResumeLayout(false);
            this._UsersFilesGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region IPersistComponentSettings Members

        /// <summary>
        /// Loads the settings
        /// </summary>
        public void LoadComponentSettings()
        {
            // Empty or zero stored values are skipped so the designer layout stays when nothing
            // was saved; this also means a stored splitter distance of 0 is never restored.
            if (!this.Settings.Position.IsEmpty)
                this.Location = this.Settings.Position;

            if (!this.Settings.Size.IsEmpty)
                this.Size = this.Settings.Size;

            if (this.Settings.GeneralSplitterDistance != 0)
                _SplitContainer.SplitterDistance = this.Settings.GeneralSplitterDistance;

            if (this.Settings.PreviewSplitterDistance != 0)
                _SmallSplitContainer.SplitterDistance = this.Settings.PreviewSplitterDistance;
        }

        /// <summary>
        /// Resets the settings
        /// </summary>
        public void ResetComponentSettings()
        {
            // Only the Settings instance is reset; the form's current layout stays until
            // LoadComponentSettings runs again.
            this.Settings.Reset();
        }

        /// <summary>
        /// Saves the settings
        /// </summary>
        public void SaveComponentSettings()
        {
            // The inner container's distance is stored as PreviewSplitterDistance and the outer
            // one as GeneralSplitterDistance, matching how LoadComponentSettings reads them back,
            // and Save persists all four values.
            this.Settings.PreviewSplitterDistance = _SmallSplitContainer.SplitterDistance;
            this.Settings.GeneralSplitterDistance = _SplitContainer.SplitterDistance;
            this.Settings.Position = this.Location;
            this.Settings.Size = this.Size;
            this.Settings.Save();
        }

        /// <summary>
        /// Gets or sets whether the component should save/load settings
        /// </summary>
        public bool SaveSettings
        {
            get { return this._SaveSettings; }
            set { this._SaveSettings = value; }
        }

        /// <summary>
        /// Gets or sets the key used to load and save settings
        /// </summary>
        public string SettingsKey
        {
            // Reading or setting the key goes through the Settings property, which creates the
            // instance on first use.
            get { return this.Settings.SettingsKey; }
            set { this.Settings.SettingsKey = value; }
        }
        #endregion

        #region ICreateVersionDialog Members

        /// <summary>
        /// message in Bottom Label, if form is not active
        /// </summary>
        public string NoFormMessage { get; set; }

        /// <summary>
        /// Write message in bottom panel
        /// </summary>
        public System.Windows.Forms.Label BottomLabel { get { return _BottomLabel; } }

        /// <summary>
        /// prepares OID array from selection provider
        /// returns empty array if param provider is null
        /// </summary>
        /// <param name="selectionProvider">selection provider</param>
        /// <returns>selected OIDs</returns>
        private OID[] _PrepareSelection(DataRepresentation.ISelectionProvider selectionProvider)
        {
            // A null provider gives an empty array instead of null, so callers can always iterate
            // the result.
            if (selectionProvider == null)
            { return new OID[0]; }
            return DataRepresentation.SelectionProviderHelper.GetSelectedOIDs(selectionProvider).ToArray();
        }

        /// <summary>
        /// selected project files
        /// </summary>
        public OID[] SelectedProjectFiles
        {
            get
            {
                // Computed on each access from the checkbox provider installed on the project
                // view, returning a new array every time.
                return _PrepareSelection(ProjectsColumnsValueProvider);
            }
        }

        /// <summary>
        /// selected user files
        /// </summary>
        public OID[] SelectedUserFiles
        {
            get
            {
                // Computed on each access from the checkbox provider installed on the user view.
                return _PrepareSelection(UsersColumnsValueProvider);
            }
        }

        /// <summary>
        /// group box with preview
        /// </summary>
        public GroupBox PreviewGroupBox
        {
            get { return _PreviewGroupBox; }
        }

        /// <summary>
        /// project files group box
        /// </summary>
        public GroupBox ProjectGroupBox
        {
            get { return _ProjectsFilesGroupBox; }
        }

        /// <summary>
        /// user files group box
        /// </summary>
        public GroupBox UserGroupBox
        {
            get { return _UsersFilesGroupBox; }
        }

        /// <summary>
        /// jalmezo session
        /// </summary>
        public IJalmeZoSession Session { get; private set; }

        /// <summary>
        /// version text box
        /// </summary>
        public TextBox VersionTextBox
        {
            get { return _VersionTextBox; }
        }

        /// <summary>
        /// description text box
        /// </summary>
        public TextBox DescriptionTextBox
        {
            get { return _DescriptionTextBox; }
        }

        /// <summary>
        /// current selection in the dialog
        /// </summary>
        public DataRepresentation.ISelectionContext Selection
        {
            get { return null; }
        }

        /// <summary>
        /// project container view
        /// </summary>
        public IAttachmentContainerView ProjectsAttachmentContainerView
        {
            get { return _ProjectsAttachmentContainerView; }
        }

        /// <summary>
        /// user container view
        /// </summary>
        public IAttachmentContainerView UsersAttachmentContainerView
        {
            get { return _UsersAttachmentContainerView; }
        }

        #endregion
    }
}
