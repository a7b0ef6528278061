/*
 * Shows a wizard page that lists the child objects under the held object's contact-persons field
 * and lets the user select several of them. On the first show, the page looks up two categories
 * once. If both are found, it adds a category column and a display-name column sorted ascending,
 * then binds the grid to the child container. Each show subscribes to grid selection changes so
 * Next stays enabled only while at least one row is selected, and page validation unsubscribes.
 * ContactsOID collects the selected rows' OIDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class SelectContacts : Page
    {
        /// <summary>
        /// Object whose contact-persons field supplies the list, set once by the constructor.
        /// </summary>
        IObjectHolder _ObjectHolder = null;

        /// <summary>
        /// Category descriptions that supply the column definitions; both stay null when the lookup
        /// fails, and the grid then gets no added columns.
        /// </summary>
        ICategoryDescriptionHolder _CategoryReport = null;
        ICategoryDescriptionHolder _CategorySystem = null;

        /// <summary>
        /// Set after the first show so columns and the container are added only once; repeated
        /// shows would otherwise add duplicate columns.
        /// </summary>
        bool _Loaded = false;

        DS.TPropertyTag PR_DISPLAY_NAME = ApplicationServer.Converters.PropertyTag.FromUInt32(0x3001001e);


        public SelectContacts(IObjectHolder objectHolder)
        {
            InitializeComponent();

            this._ObjectHolder = objectHolder;
        }

        /// <summary>
        /// Caches both categories and repeats the lookup on each call while either is still null.
        /// </summary>
        private void _LoadCategory()
        {
            if (this._CategoryReport == null || this._CategorySystem == null)
            {
                var ret = this._ObjectHolder.Session.CategoriesManager.FindCategories(new string[] 
                {
                    "JalmeZo.Business logic.Document template", 
                    "JalmeZo.System.Category", 
                });



                // A result count other than two, or any null entry, leaves both fields unchanged,
                // so ShowPage skips adding columns.
                if (ret.Length != 2 || ret[0] == null || ret[1] == null)
                    return;


                // The results are taken in the order of the requested names: the first as the
                // report category, the second as the system category.
                this._CategoryReport = ret[0];
                this._CategorySystem = ret[1];
            }

        }

        #region Public Properties

        /// <summary>
        /// Returns a new list on each read, built by walking the selection from the first selected
        /// index until the next index is negative; for example, selected rows 2 and 5 give their
        /// two OIDs in that order, and no selection gives an empty list.
        /// </summary>
        public List<DS.OID> ContactsOID
        {
            get
            {
                int idx = this._ObjectContainerControl.Selection.GetFirstSelectedIndex();
                List<DS.OID> oids = new List<DS.OID>();

                if (idx < 0)
                    return oids;


                while (true)
                {
                    oids.Add(this._ObjectContainerControl.Selection.GetObjectOID(idx));

                    int new_idx = this._ObjectContainerControl.Selection.GetNextSelectedIndex(idx);


                    if (new_idx < 0)
                        break;

                    idx = new_idx;
                }


                return oids;
            }
        }

        #endregion


        private void SelectContacts_ShowPage(object sender, Page.ShowEventArgs e)
        {
            if (!this._Loaded)
            {
                this._LoadCategory();

                if (this._CategorySystem != null && this._CategoryReport != null)
                {
                    this._ObjectContainerControl.Columns.Add(this._CategorySystem[PropertyTags.ObjectCategoryOID]);
                    this._ObjectContainerControl.Columns.Add(this._CategoryReport[PR_DISPLAY_NAME]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // Index 1 is the display-name column, added second, so rows sort by display
                    // name ascending.
                    this._ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { this._ObjectContainerControl.Columns[1] }, new SortOrder[] { SortOrder.Ascending });

                }

                this._ObjectContainerControl.ObjectContainer = this._ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS].OpenChildrenObjectsContainer();

                this._Loaded = true;
            }

            // Runs on every show so Next reflects the current selection when the user returns to
            // this page.
            this.MasterNextEnabled();
            
            // Added on each show and removed in ValidatedPage, so the page reacts to selection
            // only while it is active.
            this._ObjectContainerControl.DataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
        }

        void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            this.MasterNextEnabled();
        }

        private void SelectContacts_ValidatedPage(object sender, EventArgs e)
        {
            this._ObjectContainerControl.DataGridView.SelectionChanged -= new EventHandler(DataGridView_SelectionChanged);
        }



        /// <summary>
        /// Next is disabled while no row is selected (first index -1) and enabled otherwise.
        /// </summary>
        private void MasterNextEnabled()
        {

            if (this._ObjectContainerControl.Selection.GetFirstSelectedIndex() == -1)
            {
                this.Master.NextEnabled = false;
                return;
            }


            bool enabled = true;


            this.Master.NextEnabled = enabled;
        }


    }
}
