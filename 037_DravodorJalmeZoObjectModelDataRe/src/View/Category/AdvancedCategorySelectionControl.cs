namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using OID = DS.OID;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

    /// <summary>
    /// Edits a set of categories with check boxes: SelectedCategoriesOIDs are the categories in
    /// the set when loaded (ticked at UpdateControl); after the user's changes CheckedCategoryOIDs
    /// are those ticked that were not in it, UncheckedCategoryOIDs those in it now unticked. A
    /// filter box above the list narrows it by name. ResetDirtyState takes the current ticks as
    /// the loaded set (after a save).
    /// Written for the rebuild from its callers (037's Statistic form, part 047's history
    /// settings); built in code, no designer.
    /// </summary>
    [ToolboxItem(true)]
    public class AdvancedCategorySelectionControl : UserControl
    {
        private readonly TextBox _FilterTextBox = new TextBox();
        private readonly CategorySelectionControl _CategorySelectionControl = new CategorySelectionControl();
        private readonly Timer _FilterTimer = new Timer();

        private OID[] _InitialOIDs = new OID[0];
        private bool _Dirty;

        public AdvancedCategorySelectionControl()
        {
            this.SuspendLayout();

            this._FilterTextBox.Dock = DockStyle.Top;
            this._FilterTextBox.Name = "_FilterTextBox";
            this._FilterTextBox.TextChanged += this._FilterTextBox_TextChanged;

            this._CategorySelectionControl.Dock = DockStyle.Fill;
            this._CategorySelectionControl.Name = "_CategorySelectionControl";
            this._CategorySelectionControl.OnCategorySelect += this._CategorySelectionControl_OnCategorySelect;

            this.Controls.Add(this._CategorySelectionControl);
            this.Controls.Add(this._FilterTextBox);
            this.Name = "AdvancedCategorySelectionControl";
            this.Size = new System.Drawing.Size(400, 280);

            this.ResumeLayout(false);
            this.PerformLayout();

            // The filter runs once typing pauses.
            this._FilterTimer.Interval = 400;
            this._FilterTimer.Tick += this._FilterTimer_Tick;
        }

        /// <summary>
        /// Raised when Dirty changes.
        /// </summary>
        public event EventHandler DirtyChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IJalmeZoSession Session
        {
            get { return this._CategorySelectionControl.Session; }
            set { this._CategorySelectionControl.Session = value; }
        }

        /// <summary>
        /// The categories in the set as loaded; ticked by UpdateControl.
        /// </summary>
        public OID[] SelectedCategoriesOIDs
        {
            get { return this._InitialOIDs; }
            set
            {
                this._InitialOIDs = value ?? new OID[0];
                this._CategorySelectionControl.SelectedItems = this._InitialOIDs;
                this._SetDirty(false);
            }
        }

        /// <summary>
        /// Ticked now, not in the loaded set.
        /// </summary>
        [Browsable(false)]
        public OID[] CheckedCategoryOIDs
        {
            get { return _Except(this._CategorySelectionControl.SelectedItems, this._InitialOIDs); }
        }

        /// <summary>
        /// In the loaded set, unticked now.
        /// </summary>
        [Browsable(false)]
        public OID[] UncheckedCategoryOIDs
        {
            get { return _Except(this._InitialOIDs, this._CategorySelectionControl.SelectedItems); }
        }

        [Browsable(false)]
        public bool Dirty
        {
            get { return this._Dirty; }
        }

        /// <summary>
        /// Loads the categories and ticks the loaded set.
        /// </summary>
        public void UpdateControl()
        {
            this._CategorySelectionControl.UpdateControl();
            this._CategorySelectionControl.SelectedItems = this._InitialOIDs;
            this._SetDirty(false);
        }

        /// <summary>
        /// The current ticks become the loaded set.
        /// </summary>
        public void ResetDirtyState()
        {
            this._InitialOIDs = this._CategorySelectionControl.SelectedItems;
            this._SetDirty(false);
        }

        private void _CategorySelectionControl_OnCategorySelect(object sender, SelectItemEventArgs e)
        {
            this._SetDirty(this.CheckedCategoryOIDs.Length != 0 || this.UncheckedCategoryOIDs.Length != 0);
        }

        private void _SetDirty(bool dirty)
        {
            if (this._Dirty == dirty)
            {
                return;
            }
            this._Dirty = dirty;
            if (this.DirtyChanged != null)
            {
                this.DirtyChanged(this, EventArgs.Empty);
            }
        }

        private void _FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            this._FilterTimer.Stop();
            this._FilterTimer.Start();
        }

        private void _FilterTimer_Tick(object sender, EventArgs e)
        {
            this._FilterTimer.Stop();

            if (this._CategorySelectionControl.CategoriesContainer == null)
            {
                return;
            }

            string text = this._FilterTextBox.Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                this._CategorySelectionControl.ContainerControl.RestrictObjectContainer(null);
                return;
            }

            // A category matches when its name or unique name contains the text, ignoring case.
            TableRestrictionHelper restriction = new TableRestrictionHelper(
                DS.resOR.ConstVal,
                new IRestrictionHelper[]
                {
                    new ContentRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                        text,
                        DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal),
                    new ContentRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                        text,
                        DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal)
                });

            this._CategorySelectionControl.ContainerControl.RestrictObjectContainer(restriction.GetTableRestriction());
        }

        private static OID[] _Except(OID[] source, OID[] removed)
        {
            Dictionary<OID, object> removedSet = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
            foreach (OID oid in removed)
            {
                removedSet[oid] = null;
            }

            List<OID> result = new List<OID>();
            foreach (OID oid in source)
            {
                if (!removedSet.ContainsKey(oid))
                {
                    result.Add(oid);
                }
            }
            return result.ToArray();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._FilterTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
