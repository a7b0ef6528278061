/*
 * Shows a dialog that lists the children of one fixed object as a grid with a checkbox column and
 * a display-name column, and reports which rows are checked as object IDs. All wiring happens in
 * the Load handler: it opens the fixed object, looks up three categories, builds the two columns
 * and binds the grid to the children container. It then wraps the grid's value provider in a
 * CheckBoxColumnValueProvider, and that wrapper acts as the selection provider behind
 * SelectedItems. The IDs passed to the constructor are applied only at that point. On closing, the
 * form disposes the opened object holder.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.TemplateLibrary;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
    public partial class AssignedTypeSelectionForm : Form
    {
        /// <summary>
        /// Session used to open the fixed object. The form does not dispose it.
        /// </summary>
        IJalmeZoSession _Session;
        /// <summary>
        /// IDs to preselect. They are only stored here and applied at the end of Load, after the
        /// selection provider exists.
        /// </summary>
        DS.OID[] _SelectedOIDs;
        DS.TPropertyTag PR_DISPLAY_NAME = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x3001001E);
        ICategoryDescriptionHolder _CategoryReport;
        ICategoryDescriptionHolder _CategorySystem;
        ICategoryDescriptionHolder _CategoryTaskTypesDictionary;
        IObjectHolder _ObjectHolderTaskTypesDictionary;

        public AssignedTypeSelectionForm(IJalmeZoSession session, DS.OID[] selectedAssignedTypes)
        {
            InitializeComponent();
            _Session = session;
            _SelectedOIDs = selectedAssignedTypes;
        }

        private void AssignedTypeSelectionForm_Load(object sender, EventArgs e)
        {
            DS.OID oidAssignedTypeAdress = ApplicationServer.Converters.OID.FromString("000000006C12B282CE774005AF906621837EF6F6");
           
            _ObjectHolderTaskTypesDictionary = _Session.OpenObject(oidAssignedTypeAdress);
            // Property of the opened object whose children container becomes the grid's data
            // source at the assignment below.
            IObjectPropertyHolder ophTreeParentID = _ObjectHolderTaskTypesDictionary[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
            _LoadCategory();
            // Clears any existing columns so that the grid shows only the columns added here.
            _AssignedType.Columns.Clear();
            // If the categories could not be resolved, no columns are added, but the container is
            // still bound below.
            if (_CategoryTaskTypesDictionary != null)
            {
                // A column with no attribute behind it. Its checkbox values come from the
                // CheckBoxColumnValueProvider installed after the container is bound.
                IDataGridViewFieldSettings ch = _AssignedType.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
                ch.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
                ch.Resizable = false;

                IDataGridViewFieldSettings f3 = _AssignedType.Columns.Add(_CategoryTaskTypesDictionary[PR_DISPLAY_NAME]);

                f3.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
               
            }

            _AssignedType.ObjectContainer = ophTreeParentID.OpenChildrenObjectsContainer();
            // The new provider is given the control and the previous provider. From here on,
            // SelectionProvider resolves to this wrapper if it implements ISelectionProvider.
            _AssignedType.ColumnValueProvider = new CheckBoxColumnValueProvider(_AssignedType, _AssignedType.ColumnValueProvider);

            if (SelectionProvider != null)
            {
                ISelectionProvider3 spCheckBox = SelectionProvider as ISelectionProvider3;
                if (spCheckBox != null)
                {
                    spCheckBox.SelectionChanged += new EventHandler(selectionProvider3_SelectionChanged);
                }
            }
            if (_SelectedOIDs != null)
            {
                // Preselection has to come after the wrapper is installed, because SetSelection
                // goes through that provider.
                SelectionProvider.SetSelection(_SelectedOIDs);
            }
        }

        private void selectionProvider3_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Getter returns an empty array, never null, when there is no selection provider.
        /// Otherwise it returns the checked IDs collected by SelectionProviderHelper. Setter does
        /// nothing for a null value or a missing provider.
        /// </summary>
        public DS.OID[] SelectedItems
        {
            get
            {
                if (SelectionProvider == null)
                    return new DS.OID[] { };

                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectionProviderHelper.GetSelectedOIDs(SelectionProvider).ToArray();
            }
            set
            {
                if (SelectionProvider != null && value != null)
                {
                    SelectionProvider.SetSelection(value);
                }
            }
        }

        /// <summary>
        /// Not cached. It is recomputed from the grid's current ColumnValueProvider on each access,
        /// so before Load it reflects whatever provider the control has by default.
        /// </summary>
        ISelectionProvider SelectionProvider
        {
            get
            {
                return _AssignedType.ColumnValueProvider as ISelectionProvider;
            }
        }

        /// <summary>
        /// Runs the lookup again on each call until all three categories are known. The results are
        /// taken by position, so the order of the three names decides which field each one fills.
        /// If the lookup returns other than exactly three entries, or any of them is null, no field
        /// is assigned.
        /// </summary>
        void _LoadCategory()
        {
            if ((_CategoryReport == null) || (_CategorySystem == null) || (_CategoryTaskTypesDictionary == null))
            {
                ICategoryDescriptionHolder[] catInfo = _ObjectHolderTaskTypesDictionary.Session.CategoriesManager.FindCategories(
                    "JalmeZo.Business logic.Document template",
                    "JalmeZo.System.Category",
                    "JalmeZo.Business logic.Task Subsystem.Task Type");
                if ((catInfo.Length != 3) || (catInfo[0] == null) || (catInfo[1] == null) || (catInfo[2] == null))
                    return;

                _CategoryReport = catInfo[0];
                _CategorySystem = catInfo[1];
                _CategoryTaskTypesDictionary = catInfo[2];
            }
        }

        /// <summary>
        /// True checks every row through SelectAll and false clears all checks. Nothing happens
        /// without a selection provider.
        /// </summary>
        private void _ChangeAllCheck(bool bCheck)
        {
            if (SelectionProvider != null)
            {
                if (bCheck)
                {
                    SelectionProvider.SelectAll();
                }
                else
                {
                    SelectionProvider.ResetSelection();
                }
            }
        }

        private void AssignedTypeSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Passed by ref so the helper can clear the field as well as dispose the holder.
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _ObjectHolderTaskTypesDictionary);
           
        }
    }
}
