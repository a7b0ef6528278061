/*
 * Shows a single-select wizard page listing the objects in the Documents field of the
 * correspondents dictionary, from which the user picks one. On the first show, it sets
 * single-select mode, adds the category and display-name columns if both categories are found,
 * binds the container when that field exists, and marks the page loaded. Next stays disabled until
 * a row is selected. If the selected OID equals the held object's Id, the page also shows a red
 * error message and keeps Next disabled. Selection-change handling is subscribed on each show and
 * removed on validation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class SelectCorrespondent : Page
    {
        /// <summary>
        /// Held object; its Id is compared against the selection so the user cannot choose the same
        /// object.
        /// </summary>
        IObjectHolder _ObjectHolder = null;

        ICategoryDescriptionHolder _CategoryReport = null;
        ICategoryDescriptionHolder _CategorySystem = null;

        /// <summary>
        /// Guards the one-time setup so repeated shows neither add duplicate columns nor rebind the
        /// container.
        /// </summary>
        bool _Loaded = false;

        DS.TPropertyTag PR_DISPLAY_NAME = ApplicationServer.Converters.PropertyTag.FromUInt32(0x3001001e);


        public SelectCorrespondent(IObjectHolder objectHolder)
        {
            InitializeComponent();

            this._ObjectHolder = objectHolder;
        }

        private void _LoadCategory()
        {
            if (this._CategoryReport == null || this._CategorySystem == null)
            {
                // The first result is used as the report category and the second as the system
                // category, following the order of the names.
                var ret = this._ObjectHolder.Session.CategoriesManager.FindCategories(new string[] 
                {
                    "JalmeZo.Business logic.Document template", 
                    "JalmeZo.System.Category", 
                });



                // Any missing entry keeps both fields null, and no columns are added.
                if (ret.Length != 2 || ret[0] == null || ret[1] == null)
                    return;


                this._CategoryReport = ret[0];
                this._CategorySystem = ret[1];
            }

        }

        #region Public Properties

        /// <summary>
        /// Reads the first selected row; with single-select mode set on first show, that row is the
        /// only selection.
        /// </summary>
        public DS.OID CorrespondentOID
        {
            get
            {
                int idx = this._ObjectContainerControl.Selection.GetFirstSelectedIndex();

                return this._ObjectContainerControl.Selection.GetObjectOID(idx);
            }
        }

        #endregion


        private void SelectCorrespondent_ShowPage(object sender, Page.ShowEventArgs e)
        {
            // Clears any message left from an earlier visit before the selection is checked again.
            this._ErrorText.Text = string.Empty;

            if (!this._Loaded)
            {
                this._ObjectContainerControl.Selection.SelectionMode = SelectionModeEnum.SingleSelect;

                this._LoadCategory();

                if (this._CategorySystem != null && this._CategoryReport != null)
                {
                    this._ObjectContainerControl.Columns.Add(this._CategorySystem[PropertyTags.ObjectCategoryOID]);
                    this._ObjectContainerControl.Columns.Add(this._CategoryReport[PR_DISPLAY_NAME]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this._ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { this._ObjectContainerControl.Columns[1] }, new SortOrder[] { SortOrder.Ascending });

                }

                // Opens the dictionary object through the session and takes its Documents field as
                // the source of the listed objects.
                IObjectHolder objectholderSystemDictionaries = this._ObjectHolder.Session.OpenObject(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries.KorrespondentsDictionary);
                var folderChildren = objectholderSystemDictionaries[Folder.Attributes.Documents.Tag];

                // When the field does not exist, no container is bound and the grid has no rows to
                // select.
                if (folderChildren.Exists)
                {
                    this._ObjectContainerControl.ObjectContainer = folderChildren.OpenChildrenObjectsContainer();
                }

                this._Loaded = true;

            }

            // Checks for a selection first because MasterNextEnabled reads CorrespondentOID, which
            // needs a selected row.
            if (this._ObjectContainerControl.Selection.GetFirstSelectedIndex() == -1)
                this.Master.NextEnabled = false;
            else
                this.MasterNextEnabled();

            // Added on each show and removed in SelectCorrespondent_ValidatedPage.
            this._ObjectContainerControl.DataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
        }

        void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Same guard as on show: with nothing selected, Next is disabled without reading
            // CorrespondentOID.
            if (this._ObjectContainerControl.Selection.GetFirstSelectedIndex() == -1)
            {
                this.Master.NextEnabled = false;
                return;
            }

            this.MasterNextEnabled();
        }

        private void MasterNextEnabled()
        {
            // Compares OIDs through the converter, so a selection equal to the held object's Id
            // blocks Next and shows the message.
            if (ApplicationServer.Converters.OID.Equals(this._ObjectHolder.Id, this.CorrespondentOID))
            {
                this.Master.NextEnabled = false;
                this._ErrorText.Visible = true;
                this._ErrorText.Text = Resource.MoveContactsMessage;

                return;
            }


            // Any other selection enables Next and hides the error label.
            this.Master.NextEnabled = true;
            this._ErrorText.Visible = false;
        }

        private void SelectCorrespondent_ValidatedPage(object sender, EventArgs e)
        {
            // Removes the handler added in SelectCorrespondent_ShowPage, so selection changes no
            // longer affect Next after the page is validated.
            this._ObjectContainerControl.DataGridView.SelectionChanged -= new EventHandler(DataGridView_SelectionChanged);
        }



    }
}
