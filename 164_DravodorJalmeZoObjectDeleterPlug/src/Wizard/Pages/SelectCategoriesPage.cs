/*
 * Wizard page where the user picks the categories to delete. Typing in the filter box restarts a
 * 400 ms timer. The category list is restricted only when the timer fires, to entries whose unique
 * name or display name contains the text, ignoring case, and a blank filter lifts the restriction.
 * Next stays disabled until at least one category is selected, and when the page validates, the
 * selection is copied into the wizard for the actions page.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.Runtime.Remoting.Contexts;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.Pages
{
    internal class SelectCategoriesPage : Page
    {
        private ObjectDeleterWizard _Wizard;
        private Timer _Timer;
        private System.ComponentModel.IContainer components;
        private CategorySelectionControl _CategoryObjectContainer;
        private Label _NameLabel;
        private TextBox _FilterTextBox;

        public SelectCategoriesPage()
        {
            InitializeComponent();
            
            // The handlers are attached after InitializeComponent because the text box must exist
            // first.
            this._FilterTextBox.TextChanged += new EventHandler(this._FilterTextBox_TextChanged);
            this._FilterTextBox.KeyDown += new KeyEventHandler(_FilterTextBox_KeyDown);
            this._FilterTextBox.Focus();

            this._Timer = new Timer();
            this._Timer.Interval = 400;
            this._Timer.Tick += new EventHandler(this._Timer_Tick);
        }

        private void _FilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow moves focus into the list. If nothing is selected and the list has
            // entries, the first entry is selected first so the keyboard lands on it.
            if (e.KeyCode == Keys.Down)
            {
                var selection = this._CategoryObjectContainer.ContainerControl.Selection;

                if (selection.GetFirstSelectedIndex() == -1 && this._CategoryObjectContainer.CategoriesContainer.Count > 0)
                    selection.SetSelection(new[] {selection.GetObjectOID(0)});

                this._CategoryObjectContainer.Focus();
            }
        }

        private void _Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each pause in typing run the filter only once.
            this._Timer.Stop();
            this._Filter();
        }

        private void _FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start resets the countdown. For example, keys pressed at 0, 300 and 500 ms
            // lead to one filter run at about 900 ms.
            this._Timer.Stop();
            this._Timer.Start();
        }

        private void _Filter()
        {
            if (string.IsNullOrWhiteSpace(this._FilterTextBox.Text))
            {
                this._CategoryObjectContainer.ContainerControl.RestrictObjectContainer(null);
                return;
            }

            // The two content restrictions are joined with OR. Each matches a case-insensitive
            // substring of the filter text.
            var restriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                DS.resOR.ConstVal,
                new[]
                {
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(
                        PropertyTags.UniqueName, 
                        this._FilterTextBox.Text, 
                        DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal),
                    
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, 
                        this._FilterTextBox.Text, 
                        DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal)
                });

            this._CategoryObjectContainer.ContainerControl.RestrictObjectContainer(restriction.GetTableRestriction());
        }

        private void SelectCategoriesPage_Load(object sender, EventArgs e)
        {
            // The wizard and its session are fetched on Load. The as-cast assumes the page belongs
            // to an ObjectDeleterWizard, and otherwise the next line throws
            // NullReferenceException.
            this._Wizard = this.Master as ObjectDeleterWizard;
            this._CategoryObjectContainer.Session = _Wizard.Session;
            this._CategoryObjectContainer.UpdateControl();

            // Next stays off until the selection handler turns it on.
            this._Wizard.NextEnabled = false;
        }

        private void SetExcludedSchemePage_ValidatedPage(object sender, EventArgs e)
        {
           // This is the only place SelectedCategories is set, and ActionsPage reads it later.
           _Wizard.SelectedCategories = _CategoryObjectContainer.SelectedItems;
        }

        void _CategoryObjectContainer_OnCategorySelect(object sender, SelectItemEventArgs e)
        {
            // Next is enabled exactly when at least one category is selected.
            this._Wizard.NextEnabled = this._CategoryObjectContainer.SelectedItems.Length > 0;
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Each SetChildIndex(x, 0) brings x to the front, so from front to back the order ends as
        /// filter box, label, then list.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCategoriesPage));
            this._NameLabel = new System.Windows.Forms.Label();
            this._FilterTextBox = new System.Windows.Forms.TextBox();
            this._CategoryObjectContainer = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.CategorySelectionControl();
            this.SuspendLayout();
            // 
            // _NameLabel
            // 
            resources.ApplyResources(this._NameLabel, "_NameLabel");
            this._NameLabel.Name = "_NameLabel";
            // 
            // _FilterTextBox
            // 
            resources.ApplyResources(this._FilterTextBox, "_FilterTextBox");
            this._FilterTextBox.Name = "_FilterTextBox";
            // 
            // _CategoryObjectContainer
            // 
            resources.ApplyResources(this._CategoryObjectContainer, "_CategoryObjectContainer");
            this._CategoryObjectContainer.Name = "_CategoryObjectContainer";
            this._CategoryObjectContainer.OnObjectSelect += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.OnSelectItemDelegate(this._CategoryObjectContainer_OnCategorySelect);
            // 
            // SelectCategoriesPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._FilterTextBox);
            this.Controls.Add(this._NameLabel);
            this.Controls.Add(this._CategoryObjectContainer);
            this.Name = "SelectCategoriesPage";
            this.ValidatedPage += new EventHandler(this.SetExcludedSchemePage_ValidatedPage);
            this.Load += new EventHandler(this.SelectCategoriesPage_Load);
            this.Controls.SetChildIndex(this._CategoryObjectContainer, 0);
            this.Controls.SetChildIndex(this._NameLabel, 0);
            this.Controls.SetChildIndex(this._FilterTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
