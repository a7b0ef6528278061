/*
 * Shows the document templates stored under a folder and lets the user choose one, exposing the
 * choice as an OID, a Guid and a temp path through IReportChooseFrom. Initialize must run first:
 * it stores the object holder, counts the templates, and picks the template directly when exactly
 * one exists. When the form loads it subscribes its handlers, adds a category column and a
 * display-name column, and binds the grid to the folder's template children. Confirming, either
 * with OK or by double-clicking a cell, stores the first selected row's OID. On close the handlers
 * are removed and the columns cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Reporting {
    public class ReportChooseForm : Form, IReportChooseFrom {

        IObjectHolder _ObjectHolder;
        private DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
        /// <summary>
        /// Stays Unspecified until Initialize finds exactly one template or the user confirms a
        /// selection.
        /// </summary>
        private DS.OID _GetSelectionTemplate = OID.Unspecified;
        private TempleateCount _TemplateCount = TempleateCount.None;
        /// <summary>
        /// Both categories are cached by _LoadCategory and stay null if the lookup fails.
        /// </summary>
        ICategoryDescriptionHolder _CategoryReport;
        ICategoryDescriptionHolder _CategorySystem;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button Cancel_buttom;
        private System.Windows.Forms.Button OK_button;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.GroupBox groupBox1;

        public ReportChooseForm() {
            InitializeComponent();
            pictureBox1.Image = Properties.Resources.fileprint;
        }

        /// <summary>
        /// Called from OnLoad and undone in OnClosed, so each handler is attached once for each
        /// time the form is shown.
        /// </summary>
        private void _AdviseOnValuesChanged() {
            Cancel_buttom.Click += new EventHandler(button1_Click);
            OK_button.Click += new EventHandler(button2_Click);
            _ObjectContainerControl.DataGridView.MouseDoubleClick += DataGridView_MouseDoubleClick;
        }

        private void _UnadviseOnValuesChanged() {
            Cancel_buttom.Click -= new EventHandler(button1_Click);
            OK_button.Click -= new EventHandler(button2_Click);
            _ObjectContainerControl.DataGridView.MouseDoubleClick -= DataGridView_MouseDoubleClick;
        }

        /// <summary>
        /// If no row is selected, the earlier value is kept, such as the single template chosen by
        /// Initialize or Unspecified.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            ISelectionProvider selectionProvier = _ObjectContainerControl.Selection;
            int selectedIndex = selectionProvier.GetFirstSelectedIndex();
            if (selectedIndex != -1) {
                _GetSelectionTemplate = selectionProvier.GetObjectOID(selectedIndex);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void button1_Click(object sender, EventArgs e) {
            Close();
        }

        private void Load_Template() {
            _LoadCategory();
            // Without both categories no columns are added, but the grid is still bound to the
            // templates.
            if (_CategorySystem != null && _CategoryReport != null) {
                _ObjectContainerControl.Columns.Add(_CategorySystem[PropertyTags.ObjectCategoryOID]);
                _ObjectContainerControl.Columns.Add(_CategoryReport[this.PR_DISPLAY_NAME]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Column 1 is the display-name column, because the category column was added first
                // at index 0.
                _ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { _ObjectContainerControl.Columns[1]},
                    new SortOrder[] { SortOrder.Ascending });
            }
            IObjectHolder objectHolder;
            // A document's templates are read from the object opened through its CategoryId, and a
            // folder's templates from the folder itself; any other category throws.
            if (_ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID)) {
                objectHolder = _ObjectHolder.Session.OpenObject(_ObjectHolder.CategoryId);
            } else if (_ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID)) {
                objectHolder = _ObjectHolder;
            } else {
                throw new NotSupportedException();
            }
            _ObjectContainerControl.ObjectContainer = objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTemplates.Tag].OpenChildrenObjectsContainer();
        }
        private void _LoadCategory() {
            if (_CategoryReport == null || _CategorySystem == null) {
                ICategoryDescriptionHolder[] categories = _ObjectHolder.Session.CategoriesManager.FindCategories(new string[] {
                        "JalmeZo.Business logic.Document template", "JalmeZo.System.Category" });
                // The lookup must return exactly two non-null results in the order asked, report
                // template then system category, or both fields keep their previous values.
                if (categories.Length != 2 || categories[0] == null || categories[1] == null) {
                    return;
                }
                _CategoryReport = categories[0];
                _CategorySystem = categories[1];
            }
        }
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            _UnadviseOnValuesChanged();
            _ObjectContainerControl.Columns.Clear();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            _AdviseOnValuesChanged();
            Load_Template();
            // OK starts disabled when no row is selected, and the SelectionChanged handler keeps
            // it in step afterwards.
            OK_button.Enabled = _ObjectContainerControl.Selection.GetSelectedRowCount() != 0;
        }

        /// <summary>
        /// Must be called before the form is shown, because OnLoad reads _ObjectHolder.
        /// </summary>
        public void Initialize(IObjectHolder objectHolder) {
            _ObjectHolder = objectHolder;
            IObjectHolder objectHolder1;
            if (_ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID)) {
                objectHolder1 = _ObjectHolder.Session.OpenObject(_ObjectHolder.CategoryId);
            } else if (_ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID)) {
                objectHolder1 = _ObjectHolder;
            } else {
                throw new NotSupportedException();
            }
            int countTemplate = 0;
            // The template attribute is read only when it exists; the count is its number of OIDs,
            // for example 3 OIDs giving MoreThanOne.
            if (objectHolder1[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTemplates.Tag].Exists &&
                objectHolder1[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTemplates.Tag] != null) {
                countTemplate = objectHolder1[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTemplates.Tag].OIDs.Length;
            }
            switch (countTemplate) {
                case 0:
                    // With no templates a warning is shown here, and _TemplateCount stays None.
                    MessageBox.Show(Properties.Resources.TtemplatesNotFound,
                        Dravodor.JalmeZo.ApplicationServer.ProductName.Name,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    _TemplateCount = TempleateCount.None;
                    break;

                case 1:
                    // With exactly one template it is chosen without the user picking, so it can
                    // be used without showing the form.
                    _GetSelectionTemplate = objectHolder1[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTemplates.Tag].OIDs[0];
                    _TemplateCount = TempleateCount.One;
                    break;

                default:
                    _TemplateCount = TempleateCount.MoreThanOne;
                    break;
            }
        }
        public Form ChooseForm {
            get {
                return this;
            }
        }

        public Guid SelectedTemplateGUID {
            get {
                // Converts the uid of the selected OID, so it reflects whatever
                // _GetSelectionTemplate holds at the time.
                return DCEUUID.ToGuid(this.SelectedTemplateOID.uid);
            }
        }
        public string SelectedTemplatePath {
            get {
                // Combining with an empty string returns the temp folder path itself.
                return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "");
            }
        }
        public DS.OID SelectedTemplateOID {
            get {
                return _GetSelectionTemplate;
            }
        }

        public TempleateCount TempleateCount {
            get {
                return _TemplateCount;
            }
        }
        private void _ObjectContainerControl_SelectionChanged(Object sender, EventArgs e) {
            OK_button.Enabled = _ObjectContainerControl.Selection.GetSelectedRowCount() != 0;
        }

        private void DataGridView_MouseDoubleClick(object sender, MouseEventArgs e) {
            // A double-click does nothing while no row is selected, or when it lands on a header
            // or an empty area rather than a cell.
            if (!OK_button.Enabled) {
                return;
            }
            if (_ObjectContainerControl.DataGridView.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.Cell) {
                return;
            }
            // Reuses the OK handler, so a double-click stores the selection, sets DialogResult to
            // OK and closes the form.
            button2_Click(sender, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportChooseForm));
            this.Cancel_buttom = new System.Windows.Forms.Button();
            this.OK_button = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ObjectContainerControl = new ObjectContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Cancel_buttom
            // 
            resources.ApplyResources(this.Cancel_buttom, "Cancel_buttom");
            this.Cancel_buttom.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_buttom.Name = "Cancel_buttom";
            this.Cancel_buttom.UseVisualStyleBackColor = true;
            // 
            // OK_button
            // 
            resources.ApplyResources(this.OK_button, "OK_button");
            this.OK_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_button.Name = "OK_button";
            this.OK_button.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.InitialImage = Properties.Resources.ImageLeftSideAssemblyManager;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._ObjectContainerControl);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.SplitterDistance = 168;
            this._ObjectContainerControl.SelectionChanged += new System.EventHandler(this._ObjectContainerControl_SelectionChanged);
            // 
            // ReportChooseForm
            // 
            this.AcceptButton = this.OK_button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_buttom;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Cancel_buttom);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.OK_button);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportChooseForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
