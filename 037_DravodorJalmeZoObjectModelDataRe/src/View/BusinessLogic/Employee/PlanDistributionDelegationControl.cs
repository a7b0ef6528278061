/*
 * Hosts the list of an employee's distribution-delegation plans and lets the user create, open and
 * delete them through buttons, a context menu, double-click and the Return and Delete keys.
 * InitializeControl must be called once before use: it stores the object holder, form manager and
 * parent form, builds the menu, sets up the columns and fills the grid from the holder's
 * DistributionDelegatedForTime property. _InitializeValues is the local list of plan OIDs behind
 * the grid; creating and deleting plans update it and push it back through _ReloadGrid. A newly
 * saved plan also gets two scheduled task objects, one granting the delegation at its from-date
 * and one cancelling it at its by-date. Shutdown clears the list and detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class PlanDistributionDelegationControl : UserControl
    {
        /// <summary>
        /// Object holder of the edited object; its Session reaches the category, form and data
        /// managers, and its DistributionDelegatedForTime property holds the existing plans.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        private IFormManager _FormManager;

        private IForm _ParentForm;

        private ContextMenuStrip _ContextMenuStrip;

        private ToolStripItem _ToolStripItemCreate;

        private ToolStripItem _ToolStripItemDelete;

        private ToolStripItem _ToolStripItemOpen;

        /// <summary>
        /// Plan OIDs currently shown in the grid. Creating a plan appends to it and deleting
        /// removes from it, and the grid is reloaded from its contents each time.
        /// </summary>
        private List<DS.OID> _InitializeValues;

        /// <summary>
        /// Cached by _LoadCategory and used only for resolving the column attributes.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryPlanOfDistributionDelegation;

        #region Public methodes

        public PlanDistributionDelegationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the context menu items must exist before _LoadValues and
        /// _UpdateButtons, because _ReloadGrid can call _UpdateButtons, which sets Enabled on those
        /// items. The grid handlers are attached last, after the first load.
        /// </summary>
        public void InitializeControl(IObjectHolder sourceObject, IFormManager formManager, IForm parentForm)
        {
            _ObjectHolder = sourceObject;
            _FormManager = formManager;
            _ParentForm = parentForm;

            _InitializeContextMenuStrip();

            _InitializeColumns();
            _LoadValues();
            _UpdateButtons();

            _ObjectContainerControl.DataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
            _ObjectContainerControl.DataGridView.MouseDoubleClick += new MouseEventHandler(DataGridView_MouseDoubleClick);
            _ObjectContainerControl.DataGridView.KeyDown += new KeyEventHandler(DataGridView_KeyDown);
        }

        #endregion Public methodes


        #region Private methodes

        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
             // Return opens the first selected plan and Delete asks to delete every selected plan;
             // other keys are ignored.
             switch (e.KeyCode)
            {
                case Keys.Return:
                    _OpenPlanDistribution();
                    break;
                case Keys.Delete:
                    _DeletePlanDistribution();
                    break;
            }
        }

        private void DataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _OpenPlanDistribution();
        }

        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            _UpdateButtons();
        }

        /// <summary>
        /// Only the context menu items are enabled or disabled by _UpdateButtons; the Add and
        /// Remove buttons from the designer stay enabled.
        /// </summary>
        private void _InitializeContextMenuStrip()
        {
            _ContextMenuStrip = new ContextMenuStrip();

            _ToolStripItemCreate = _ContextMenuStrip.Items.Add(Resource.CreateText, Resource.image_add);

            _ToolStripItemCreate.Click += new EventHandler(_ToolStripItemCreate_Click);

            _ToolStripItemDelete = _ContextMenuStrip.Items.Add(Resource.DeleteText, Resource.image_delete);

            _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click);

            _ToolStripItemOpen = _ContextMenuStrip.Items.Add(Resource.OpenText, Resource.image_edit);

            _ToolStripItemOpen.Click += new EventHandler(_ToolStripItemOpen_Click);

            _ObjectContainerControl.ContextMenuStrip = _ContextMenuStrip;
        }

        private void _ToolStripItemOpen_Click(object sender, EventArgs e)
        {
            _OpenPlanDistribution();
        }

        private void _OpenPlanDistribution()
        {
            // Only the first selected row is opened even when several are selected; -1 means
            // nothing is selected.
            int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

            if (index == -1) return;

            DS.OID objectOID = _ObjectContainerControl.Selection.GetObjectOID(index);

            // The form is opened for the plan's own OID with the same attribute used when creating
            // plans; a null form means nothing is shown. The using block disposes the form once
            // the modal dialog closes.
            using (IWindowForm planDistributionDelegationForm = _FormManager.OpenForm(_ObjectHolder.Session, AttributesAttribute, objectOID, _ParentForm, false))
            {
                if (planDistributionDelegationForm == null)
                {
                    return;
                }

                planDistributionDelegationForm.Form.StartPosition = FormStartPosition.CenterParent;
                planDistributionDelegationForm.ShowModal();
            }
        }

        private void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            _DeletePlanDistribution();
        }

        private void _ToolStripItemCreate_Click(object sender, EventArgs e)
        {
            _CreatePlanDistribution();
        }

        /// <summary>
        /// Item states from the selection count: 0 rows disables Delete and Open, 1 row enables
        /// both, 2 or more rows keep Delete enabled and disable Open, since opening handles a
        /// single plan.
        /// </summary>
        private void _UpdateButtons()
        {
            _ToolStripItemDelete.Enabled = true;
            _ToolStripItemOpen.Enabled = true;

            DS.OID[] selOIDs = _GetDataGridSelection(_ObjectContainerControl.Selection);

            if (selOIDs.Length == 0)
            {
                _ToolStripItemDelete.Enabled = false;
                _ToolStripItemOpen.Enabled = false;
                
                return;
            }
            if (selOIDs.Length > 1)
            {
                _ToolStripItemOpen.Enabled = false;
            }
        }

        /// <summary>
        /// A missing or non-existent property leaves the list empty, so the grid starts with no
        /// rows.
        /// </summary>
        private void _LoadValues()
        {
            _InitializeValues = new List<DS.OID>();

            IObjectPropertyHolder objectPropertyHolder = _ObjectHolder[ApplicationServer.AccessControl.Roles.Schema.PropertyTags.DistributionDelegatedForTime];

            if (objectPropertyHolder != null && objectPropertyHolder.Exists)
            {
                _InitializeValues.AddRange(objectPropertyHolder.OIDs);
            }

            _ReloadGrid(_InitializeValues.ToArray());
        }

        /// <summary>
        /// The three columns are the delegate employee, the from-date and the by-date, all taken
        /// from the plan category; the first column fills the remaining width and is also the
        /// ascending sort key.
        /// </summary>
        private void _InitializeColumns()
        {
            _ObjectContainerControl.Columns.Clear();

            _LoadCategory();

            _ObjectContainerControl.Columns.Add(_CategoryPlanOfDistributionDelegation[ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationToEmployee],
                                                typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _ObjectContainerControl.Columns.Add(_CategoryPlanOfDistributionDelegation[ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationFromDate], typeof(DataGridViewTextBoxColumn));
            _ObjectContainerControl.Columns.Add(_CategoryPlanOfDistributionDelegation[ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationByDate], typeof(DataGridViewTextBoxColumn));

            _ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { _ObjectContainerControl.Columns[0] },
                                         new SortOrder[] { System.Windows.Forms.SortOrder.Ascending });

            // The container is restricted with a default TableRestriction wrapped in a nullable.
            _ObjectContainerControl.RestrictObjectContainer(new DS.TableRestriction?(default(DS.TableRestriction)));
        }

        /// <summary>
        /// Does nothing when no holder is set or the category is already cached. The lookup is
        /// accepted only when exactly one non-null category is found; otherwise the field stays
        /// null and the next call searches again.
        /// </summary>
        private void _LoadCategory()
        {
            if (_ObjectHolder == null)
            {
                return;
            }

            if (_CategoryPlanOfDistributionDelegation == null)
            {
                ICategoryDescriptionHolder[] categoryDescriptionHolders = _ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Access control.Plan of distribution delegation" });

                if (categoryDescriptionHolders.Length != 1 || categoryDescriptionHolders[0] == null)
                {
                    return;
                }

                _CategoryPlanOfDistributionDelegation = categoryDescriptionHolders[0];
            }
        }

        /// <summary>
        /// Cached separately from _CategoryPlanOfDistributionDelegation although both are looked up
        /// by the same category name; this one is passed as the category of new plans in
        /// _CreatePlanDistribution.
        /// </summary>
        ICategoryDescriptionHolder _PlanOfDistributionDelegationCategory;

        ICategoryDescriptionHolder PlanOfDistributionDelegationCategory
        {
            get
            {
                if (_ObjectHolder == null)
                {
                    return null;
                }

                if (_PlanOfDistributionDelegationCategory == null)
                {
                    _PlanOfDistributionDelegationCategory = _ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Access control.Plan of distribution delegation" })[0];
                }

                return _PlanOfDistributionDelegationCategory;
            }
        }

        IAttributeDescriptionHolder _AttributesAttribute;

        /// <summary>
        /// Looks up the user category and takes its DistributionDelegatedForTime attribute, the
        /// same tag _LoadValues reads from the holder. The result is cached once found; while it
        /// stays null, each access repeats the lookup.
        /// </summary>
        private IAttributeDescriptionHolder AttributesAttribute
        {
            get
            {
                if (_AttributesAttribute == null)
                {
                    ICategoryDescriptionHolder[] categoryDescriptionHolders = _ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.User" });

                    if (categoryDescriptionHolders != null && categoryDescriptionHolders.Length > 0 && categoryDescriptionHolders[0] != null)
                    {
                        _AttributesAttribute = categoryDescriptionHolders[0][ApplicationServer.AccessControl.Roles.Schema.PropertyTags.DistributionDelegatedForTime];
                    }
                }

                return _AttributesAttribute;
            }
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            _CreatePlanDistribution();
        }

        /// <summary>
        /// Without the attribute the user gets an information message and no form is created.
        /// </summary>
        private void _CreatePlanDistribution()
        {
            if (AttributesAttribute == null)
            {
                MessageBox.Show(Resource.AttributeProtectedRightsText, Resource.PlanOfDistributionDelegationFormText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IObjectHolder newObjectHolder;

            // CreateNewForm returns through the out parameter the holder of the new, not yet saved
            // plan.
            IWindowForm editPlanDistributionDelegationForm = _FormManager.CreateNewForm(_ObjectHolder, AttributesAttribute, PlanOfDistributionDelegationCategory, _ParentForm, false, out newObjectHolder);

            DS.OID oid = newObjectHolder.Id;
            // The server stores the plan under an OID of its own, which the holder takes on saving; the holder is disposed when the form closes.
            newObjectHolder.AfterSave += delegate { oid = newObjectHolder.Id; };

            editPlanDistributionDelegationForm.ShowModal();

            // If the dialog was closed without saving, no object exists under the OID, so the
            // list, grid and tasks are left unchanged.
            if (!_ObjectHolder.Session.ObjectDataManager.GetExistance(oid))
            {
                return;
            }

            _InitializeValues.Add(oid);

            _ReloadGrid(_InitializeValues.ToArray());

            // The two dates are read back from the server after saving; index 0 is treated as the
            // from-date and index 1 as the by-date, matching the order of the requested tags.
            DS.ObjectProperty[] properties = _ObjectHolder.Session.ObjectDataManager.GetProperties(oid, new DS.TPropertyTag[] { ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationFromDate, ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationByDate });

            if (properties == null) return;

            // The stored values are read as file times and converted to DateTime values for the
            // task start times.
            DateTime dateTimeFrom = DateTime.FromFileTime(properties[0].Value.GettVal()).ToLocalTime();
            DateTime dateTimeTo = DateTime.FromFileTime(properties[1].Value.GettVal()).ToLocalTime();

            // The granting task starts at the from-date and the cancelling task at the by-date,
            // each stored in its own container property of the plan.
            _CreateTaskDistributionDelegation(oid, Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.TaskOfProvisionDelegation, dateTimeFrom, true, Resource.TaskOfProvisionDelegationText);
            _CreateTaskDistributionDelegation(oid, Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.TaskOfCancelingDelegation, dateTimeTo, false, Resource.TaskOfCancelingDelegationText);
        }

        /// <summary>
        /// Creates one enabled task object as a child of the plan under containerPropertyTag, with
        /// the task-delegation category, the given display name and start time, the external module
        /// that runs it, and grantDelegation telling whether the task grants (true) or cancels
        /// (false) the delegation.
        /// </summary>
        private void _CreateTaskDistributionDelegation(DS.OID parentOID, DS.TPropertyTag containerPropertyTag, DateTime startTime, bool grantDelegation, string displayName)
        {
            _ObjectHolder.Session.ObjectDataManager.CreateObject(parentOID,
                                                                containerPropertyTag,
                                                                new DS.ObjectProperty[] {
                                                                                            ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.Categories.TaskDistributionDelegation.OID , ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                                                                                            ObjectPropertyBuilder.Create(displayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                                                                                            ObjectPropertyBuilder.Create(startTime, ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime),
                                                                                            ObjectPropertyBuilder.Create(true, ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Enabled),
                                                                                            ObjectPropertyBuilder.Create("Dravodor.JalmeZo.ApplicationServer.Tasks.DistributionDelegation.DistributionDelegationTask", ApplicationServer.Managment.TaskManager.Schema.PropertyTags.ResponsibleExternalModuleName),
                                                                                            ObjectPropertyBuilder.Create(grantDelegation, ApplicationServer.AccessControl.Roles.Schema.PropertyTags.GrantDelegation),
                                                                                        });
        }

        /// <summary>
        /// On the first call the control's container is not a detached container, so one is opened
        /// over the OIDs and assigned; later calls only swap the OID array on the existing
        /// container, reload it and refresh the menu item states.
        /// </summary>
        private void _ReloadGrid(DS.OID[] objectsOIDs)
        {
            IObjectContainerDetached detachesObjectContainer = _ObjectContainerControl.ObjectContainer as IObjectContainerDetached;

            if (detachesObjectContainer == null)
            {
                IObjectContainer dOC = _ObjectHolder.Session.OpenDetachedObjectsContainer(_InitializeValues.ToArray());

                _ObjectContainerControl.ObjectContainer = dOC;
                _ObjectContainerControl.Reload();

                return;
            }

            detachesObjectContainer.DetachedObjectsOIDs = objectsOIDs;

            _ObjectContainerControl.Reload();

            _UpdateButtons();
        }

        private void _RemoveButton_Click(object sender, EventArgs e)
        {
            _DeletePlanDistribution();
        }

        /// <summary>
        /// Every selected plan is deleted after one Yes/No confirmation; with no selection nothing
        /// is asked.
        /// </summary>
        private void _DeletePlanDistribution()
        {
            DS.OID[] objectsOIDs = _GetDataGridSelection(_ObjectContainerControl.Selection);

            if (objectsOIDs.Length == 0)
            {
                return;
            }

            if (System.Windows.Forms.MessageBox.Show(Resource.DeleteQuestionText,
                                                    Resource.DeleteFormCaption,
                                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                                    System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            // The objects are deleted on the server first, then removed from the local list so the
            // reloaded grid matches.
            _ObjectHolder.Session.ObjectDataManager.DeleteObjects(objectsOIDs);

            for (int i = 0; i < objectsOIDs.Length; i++)
            {
                _InitializeValues.Remove(objectsOIDs[i]);
            }

            _ReloadGrid(_InitializeValues.ToArray());
        }

        #region Касается выделенных элементов

        /// <summary>
        /// Возвращает массив выделенных объектов
        /// </summary>
        /// <param name="selectionProvider">Список объектов</param>
        private DS.OID[] _GetDataGridSelection(ISelectionProvider selectionProvider)
        {
            // Walks the selection from the first selected index through GetNextSelectedIndex until
            // -1. For example, rows 2 and 5 selected give the OIDs of row 2 and then row 5; no
            // selection gives an empty array, never null.
            int selIndex = selectionProvider.GetFirstSelectedIndex();

            if (selIndex != -1)
            {
                List<DS.OID> output = new List<DS.OID>();

                while (selIndex != -1)
                {
                    output.Add(selectionProvider.GetObjectOID(selIndex));

                    selIndex = selectionProvider.GetNextSelectedIndex(selIndex);
                }

                return output.ToArray();
            }

            return new DS.OID[] { };
        }

        #endregion Методы которые касаються выделенных элементов

        #endregion Private methodes


        #region Public methodes

        /// <summary>
        /// Each handler is removed with a new delegate instance; C# delegate removal matches by
        /// target and method, so the subscriptions made in InitializeControl and
        /// _InitializeContextMenuStrip are detached. The null checks let this run even if
        /// InitializeControl was never called.
        /// </summary>
        public void Shutdown()
        {
            if (_InitializeValues != null && _InitializeValues.Count > 0)
            {
                _InitializeValues.Clear();
            }

            if (_ObjectContainerControl != null)
            {
                _ObjectContainerControl.DataGridView.SelectionChanged -= new EventHandler(DataGridView_SelectionChanged);
                _ObjectContainerControl.DataGridView.MouseDoubleClick -= new MouseEventHandler(DataGridView_MouseDoubleClick);
                _ObjectContainerControl.DataGridView.KeyDown -= new KeyEventHandler(DataGridView_KeyDown);
            }
            if (_ToolStripItemCreate != null)
            {
                _ToolStripItemCreate.Click -= new EventHandler(_ToolStripItemCreate_Click);
            }
            if (_ToolStripItemDelete != null)
            {
                _ToolStripItemDelete.Click -= new EventHandler(_ToolStripItemDelete_Click);
            }
            if (_ToolStripItemOpen != null)
            {
                _ToolStripItemOpen.Click -= new EventHandler(_ToolStripItemOpen_Click);
            }
        }

        #endregion Public methodes
    }
}
