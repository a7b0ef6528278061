/*
 * Lists route point categories in a grid, one row per category, and keeps a RoutePointDescriptor
 * for each row in that row's Tag. Selecting or checking a row shows that descriptor's form in the
 * right panel if the row is checked, or the instruction group box if it is not. Callers must set
 * RouteObject or RoutePointObject, and a non-empty RoutePointsCategories, before the form loads,
 * because Load throws otherwise. Load builds the rows, subscribes to selection changes and selects
 * the first row. FormClosed disposes the descriptors and clears the grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm
{
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm.ListBoxGrid;
    using Dravodor.FUIS;
    using Dravodor.FUIS.Controls.AdditionalInformation;
    using Dravodor.FUIS.ErrorUI;
    using SourceGrid;
    using SourceGrid.Cells;

    public partial class RouteDesignerForm : System.Windows.Forms.Form, IRouteDesignerForm, IToolStripProvider
    {
        #region Private

        /// <summary>
        /// Created once and docked into the right panel during Load. Every descriptor activates its
        /// form inside this single host.
        /// </summary>
        private Control _FormsControl = new Control();
        /// <summary>
        /// Shows the selected category's display name as an information message in the lower part
        /// of the left panel.
        /// </summary>
        private AdditionalInformationControlHelper _SelectedItemWarningControlHelper;
        private RoutePointDescriptor _SelectedRoutePointDescriptor;
        /// <summary>
        /// Toggle state for the advanced mode button: -1 means the left panel is shown and 0 means
        /// it is collapsed. No real width is ever stored here.
        /// </summary>
        private int _SplitContainerPanel1Width=-1;
        private IRouteDesignerFormSite _RouteDesignerFormSite;
        private IJalmeZoSession _Session;
        private ICategoryDescriptionHolder[] _RoutePointsCategories;
        private IObjectHolder _RouteObject;
        private IObjectHolder _RoutePointObject;
        private IAttributeDescriptionHolder _RoutePointContainerAttribute;
        private IObjectHolder _DocumentObject;
        private RoutePointsRelationDirectionEnum _RoutePointsRelationDirection;

        #endregion // Private

        #region Public

        public RouteDesignerForm()
        {
            this.InitializeComponent();
            // Checking or unchecking a row reruns _ShowSelectedForm for that row, so the right
            // panel follows the row's new checked state.
            _ListBoxGrid.ItemChecked += new CellContextEventHandler(_ListBoxGrid_ItemChecked);
            this._SelectedItemWarningControlHelper = new AdditionalInformationControlHelper(this._SplitContainer2.Panel2);
            // Applying font to label showing  warning message.
            FontApplier.ApplyFont(_SelectedItemWarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Information));
        }

        void _ListBoxGrid_ItemChecked(object sender, CellContextEventArgs e)
        {
            ICell cell = e.CellContext.Cell as ICell;
            // Events whose cell is not an ICell are ignored.
            if (cell == null)
                return;
            // The row index is used directly as the index into Items, so rows and Items must stay
            // in the same order.
            _ShowSelectedForm(_ListBoxGrid.Items[cell.Row.Index]);
        }

        #endregion Public
    
        #region Private

        /// <summary>
        /// Runs when the form loads, after the caller has assigned the IRouteDesignerForm
        /// properties.
        /// </summary>
        private void RouteDesignerForm_Load(object sender, EventArgs e)
        {
            // проверяем корректность объявления
            if (this.RoutePointObject == null && this.RouteObject == null)
                throw new InvalidOperationException(
                    "Assign RouteObject or RoutePointObject property first!");
            if (this.RoutePointsCategories == null || this.RoutePointsCategories.Length == 0)
                throw new InvalidOperationException(
                    "Assign RoutePointsCategories property first!");

            // Only one row can be selected, matching the single descriptor form that can be shown
            // at a time.
            this._ListBoxGrid.Selection.EnableMultiSelection = false;

            this._SplitContainer.Panel2.SuspendLayout();
            this._FormsControl.Dock = DockStyle.Fill;
            this._SplitContainer.Panel2.Controls.Add(this._FormsControl);
            this._SplitContainer.Panel2.ResumeLayout();

            // Each category gets a descriptor and a grid row in array order, so category i ends up
            // at row i.
            for (int i = 0; i < this.RoutePointsCategories.Length; ++i)
            {
                RoutePointDescriptor rpDescriptor;
                rpDescriptor = new RoutePointDescriptor(this, this.RoutePointsCategories[i]);
                ListBoxGridItem item = 
                    this._ListBoxGrid.AppendItem(rpDescriptor.ToString(), rpDescriptor.Icon);
                // Links the descriptor and its row both ways. _HideForm, _ShowSelectedForm and
                // FormClosed read the descriptor back from Tag.
                rpDescriptor.ListBoxGridItem = item;
                item.Tag = rpDescriptor;
            } // for

            // The handler is attached only after all rows exist, so SelectRow(0) below shows the
            // first category through it. An empty grid selects nothing.
            this._ListBoxGrid.Selection.SelectionChanged += Selection_SelectionChanged;
            if (this._ListBoxGrid.RowsCount != 0)
                this._ListBoxGrid.Selection.SelectRow(0, true);
        }

        private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            // ActivePosition can have a negative row when no cell is active, and then nothing is
            // shown.
            int selectedRow = this._ListBoxGrid.Selection.ActivePosition.Row;
            if (selectedRow < 0)
                return;
            ListBoxGridItem listBoxGridItem = this._ListBoxGrid.Items[selectedRow];
            this._ShowSelectedForm(listBoxGridItem);
        }

        private void _HideForm(ListBoxGridItem listBoxGridItem)
        {
            RoutePointDescriptor rpDescriptor;
            rpDescriptor = listBoxGridItem.Tag as RoutePointDescriptor;
            rpDescriptor.HideActiveForm();
        }

        private void _ShowSelectedForm(ListBoxGridItem listBoxGridItem)
        {
            // The wait cursor is restored when the using block exits, including when an exception
            // is caught.
            using (new SystemWaitCursor())
            {
                // Hide all forms of RoutePointDescriptors
                foreach (ListBoxGridItem item in this._ListBoxGrid.Items)
                    this._HideForm(item);

                try
                {
                    this._SelectedRoutePointDescriptor = listBoxGridItem.Tag as RoutePointDescriptor;
                    this._SelectedItemWarningControlHelper.Show(AdditionalInformationImageType.Information);
                    this._SelectedItemWarningControlHelper.DefaultMessage = this._SelectedRoutePointDescriptor.RoutePointCategory.DisplayName;
                    // Checked rows hide the instruction box and put the descriptor's form into
                    // _FormsControl. Unchecked rows show the instructions instead.
                    if (listBoxGridItem.Checked)
                    {
                        this._GroupBoxInfo.Hide();
                        this._SelectedRoutePointDescriptor.ActivateForm(this._FormsControl);
                    }
                    else
                    {
                        this._SelectedRoutePointDescriptor.HideActiveForm();
                        this._GroupBoxInfo.Show();
                    }

                    return;
                }
                catch (Exception ex)
                {
                    // Any failure while switching forms is reported in a dialog titled with the
                    // form's caption rather than propagated to the caller.
                    ExceptionForm.ShowException(ex, this.Text);
                }
            }
        }

        /// <summary>
        /// Disposes every row's descriptor before clearing the grid. After this the Tag values must
        /// not be used.
        /// </summary>
        private void RouteDesignerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // finalize items
            for (int i = 0; i < this._ListBoxGrid.Items.Length; ++i)
            {
                RoutePointDescriptor rpDescriptor;
                rpDescriptor = this._ListBoxGrid.Items[i].Tag as RoutePointDescriptor;
                rpDescriptor.Dispose();
            }

            this._ListBoxGrid.ClearAll();
        }

        #endregion Private

        #region Implementation of IRouteDesignerForm

        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// The designer form is its own master form.
        /// </summary>
        public Form MasterForm
        {
            get { return this; }
        }

        public IRouteDesignerFormSite RouteDesignerFormSite
        {
            get { return this._RouteDesignerFormSite; }
            set { this._RouteDesignerFormSite = value; }
        }

        public IJalmeZoSession Session
        {
            get { return this._Session; }
            set { this._Session = value; }
        }

        public ICategoryDescriptionHolder[] RoutePointsCategories
        {
            get { return this._RoutePointsCategories; }
            set { this._RoutePointsCategories = value; }
        }

        public IObjectHolder RouteObject
        {
            get { return this._RouteObject; }
            set { this._RouteObject = value; }
        }

        public IObjectHolder RoutePointObject
        {
            get { return this._RoutePointObject; }
            set { this._RoutePointObject = value; }
        }

        public IAttributeDescriptionHolder RoutePointContainerAttribute
        {
            get { return this._RoutePointContainerAttribute; }
            set { this._RoutePointContainerAttribute = value; }
        }

        public IObjectHolder DocumentObject
        {
            get { return this._DocumentObject; }
            set { this._DocumentObject = value; }
        }

        public RoutePointsRelationDirectionEnum RoutePointsRelationDirection
        {
            get { return this._RoutePointsRelationDirection; }
            set { this._RoutePointsRelationDirection = value; }
        }

        #endregion Implementation of IRouteDesignerForm

        private void _ToolStripButtonAdvancedMode_Click(object sender, EventArgs e)
        {
            // Example: the first click sees -1, collapses the left panel and stores 0. The second
            // click sees 0, restores the panel and stores -1.
            if (this._SplitContainerPanel1Width<0)
            {
                this._SplitContainer.Panel1Collapsed = true;
                this._SplitContainerPanel1Width = 0;
            }
            else
            {
                this._SplitContainer.Panel1Collapsed = false;
                this._SplitContainerPanel1Width = -1;
            }

        }

        #region Implementation of IToolStripProvider

        /// <summary>
        /// This form supplies only its tool strip to hosts. The menu, status strip, container and
        /// action manager are all null.
        /// </summary>
        public MenuStrip MainMenu
        {
            get { return null; }
        }

        public ToolStrip MainToolStrip
        {
            get { return this._ToolStrip; }
        }

        public StatusStrip MainStatusStrip
        {
            get { return null; }
        }

        public ToolStripContainer ToolStripContainer
        {
            get { return null; }
        }

        public IActionManager ActionManager
        {
            get { return null; }
        }

        #endregion Implementation of IToolStripProvider

    }
}
