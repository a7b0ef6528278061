/*
 * A modal dialog for choosing one category from a given set of category OIDs. On load it builds an
 * icon column and a display-name column, opens a detached container over the OIDs and preselects
 * the OID the caller passed in. Typing in the filter box restarts a 400 ms timer. When the timer
 * fires, the list is narrowed to display names containing the text, ignoring case, or shown in
 * full when the text is blank. The chosen OID is read back through SelectedCategoryFolderOID after
 * the dialog closes with OK, either from the button or from a double-click.
 */
using System;
using System.Windows.Forms;
using DevAge.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    public class FolderCategoriesForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer _Timer;
        private DS.OID[] _CategoryOIDs;
        /// <summary>
        /// Starts as the caller's OID and is replaced on every change to a non-empty selection.
        /// Clearing the filter can then restore the last real choice, even after a filter emptied
        /// the selection.
        /// </summary>
        private DS.OID _FirstCheckedOID;
        private IJalmeZoSession _Session;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _FilterLabel;
        private System.Windows.Forms.TextBox _FilterTextBox;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private ObjectContainerControl _CategoriesContainer;

        public FolderCategoriesForm(IJalmeZoSession session, DS.OID[] categoryOIDs, DS.OID checkedOID)
        {
            this.InitializeComponent();

            _Session = session;
            _CategoryOIDs = categoryOIDs;
            _FirstCheckedOID = checkedOID;

            FontApplier.ApplyFont(this);
        }

        private void FolderCategoriesForm_Load(object sender, System.EventArgs e)
        {
            _CategoriesContainer.Columns.Clear();
            // Takes the first category returned for this system name; both columns are keyed by
            // properties of that holder.
            var categoryHolder = _Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];
            // Icon cells without a value show the first image of the shared icon list.
            _CategoriesContainer.Columns.Add(categoryHolder["Icon"], typeof(System.Windows.Forms.DataGridViewImageColumn)).DataGridViewColumn.DefaultCellStyle.NullValue =
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.Images[0];
            _CategoriesContainer.Columns.Add(categoryHolder[PropertyTags.DisplayName], typeof(System.Windows.Forms.DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _CategoriesContainer.DataGridView.MultiSelect = false;

            _CategoriesContainer.ObjectContainer = _Session.OpenDetachedObjectsContainer(_CategoryOIDs);

            _CategoriesContainer.Selection.SetSelection(new DS.OID[] { _FirstCheckedOID });
            // The handler is attached only after the initial selection is set.
            _CategoriesContainer.SelectionChanged += new System.EventHandler(_CategoriesContainer_SelectionChanged);

            _CategoriesContainer.DataGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(DataGridView_MouseDoubleClick);

            _FilterTextBox.TextChanged += new System.EventHandler(_FilterTextBox_TextChanged);
            // The timer is created here rather than in the designer container, so Dispose releases
            // it separately.
            _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = 400;
            _Timer.Tick += new System.EventHandler(_Timer_Tick);
        }

        void DataGridView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // An index of -1 means nothing is selected, for example when a filter matched no rows;
            // the double-click is then ignored instead of accepting.
            if (_CategoriesContainer.Selection.GetFirstSelectedIndex() == -1)
                return;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void _CategoriesContainer_SelectionChanged(object sender, System.EventArgs e)
        {
            // OK stays enabled unless the selection is empty.
            _OKButton.Enabled = true;
            int index = _CategoriesContainer.Selection.GetFirstSelectedIndex();
            if (index == -1)
            {
                _OKButton.Enabled = false;
                return;
            }
            _FirstCheckedOID = _CategoriesContainer.Selection.GetObjectOID(index);
        }

        private void _FilterTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Stop then Start restarts the countdown, so the filter runs only after typing pauses
            // for 400 ms; typing "abc" quickly yields one pass, not three.
            _Timer.Stop();
            _Timer.Start();
        }

        private void _Timer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each pause produce exactly one filter pass.
            _Timer.Stop();

            _Filter();
        }

        private void _Filter()
        {
            if (string.IsNullOrWhiteSpace(_FilterTextBox.Text))
            {
                // Passing null lifts the restriction, so the full OID set is shown again before
                // the remembered choice is reselected.
                _CategoriesContainer.RestrictObjectContainer(null);

                _CategoriesContainer.Selection.SetSelection(new DS.OID[] { _FirstCheckedOID });
                return;
            }

            // Builds an AND restriction holding one condition: the display name contains the typed
            // text as a case-insensitive substring.
            _CategoriesContainer.RestrictObjectContainer(
                   new TableRestrictionHelper(
                       DS.resAND.ConstVal,
                       new IRestrictionHelper[]
                                {
                                    new ContentRestrictionHelper(
                                        PropertyTags.DisplayName,
                                        _FilterTextBox.Text,
                                        DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal)
                                }).GetTableRestriction());
        }

        public DS.OID SelectedCategoryFolderOID
        {
            get
            {
                // Reads the current grid selection rather than _FirstCheckedOID.
                return _CategoriesContainer.Selection.GetObjectOID(_CategoriesContainer.Selection.GetFirstSelectedIndex());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is not in components, so it needs its own disposal.
            if (disposing && (_Timer != null))
            {
                _Timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder.FolderCategoriesForm));
            this._FilterLabel = new System.Windows.Forms.Label();
            this._FilterTextBox = new System.Windows.Forms.TextBox();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._CategoriesContainer = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.SuspendLayout();
            // 
            // _FilterLabel
            // 
            resources.ApplyResources(this._FilterLabel, "_FilterLabel");
            this._FilterLabel.Name = "_FilterLabel";
            // 
            // _FilterTextBox
            // 
            resources.ApplyResources(this._FilterTextBox, "_FilterTextBox");
            this._FilterTextBox.Name = "_FilterTextBox";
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
            // _CategoriesContainer
            // 
            resources.ApplyResources(this._CategoriesContainer, "_CategoriesContainer");
            this._CategoriesContainer.IsHorizontalSplitterMoved = false;
            this._CategoriesContainer.IsVerticalSplitterMoved = false;
            this._CategoriesContainer.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_CategoriesContainer.LinkedDocumentParentOID")));
            this._CategoriesContainer.Name = "_CategoriesContainer";
            this._CategoriesContainer.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._CategoriesContainer.SaveSettings = false;
            this._CategoriesContainer.ShowLinkedDocument = false;
            this._CategoriesContainer.ViewSite = null;
            // 
            // FolderCategoriesForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CategoriesContainer);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._FilterTextBox);
            this.Controls.Add(this._FilterLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderCategoriesForm";
            this.Load += new System.EventHandler(this.FolderCategoriesForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
