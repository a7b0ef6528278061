/*
 * Edits an employee object's properties in a Windows Forms panel built on the base properties
 * control. ActivateRoutine reads the position, department and state dictionary OIDs from a fixed
 * service dictionary object, then fills the combo boxes, text boxes and geo control from
 * ObjectHolder while _Activating stops change handlers from reporting. After that, user edits are
 * reported through the base class's ProcessValueChanged, ProcessValueDeleted and
 * ModifiedProperties, and position typing is tracked separately in _DirtyPosition. The selected
 * department is kept as an opened IObjectHolder in _DepartmentTextBox.Tag; the DepartmentOID
 * setter replaces it, works out the organization name and updates the role control. SaveAllowed
 * checks the department and position before a save and throws with a message if the department is
 * missing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Role;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Resources = Dravodor.JalmeZo.ObjectModel.Properties.Resources;
using System;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using ConvertersOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AccessControlObjects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using GeographicalLocation = Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Schema.ObjectWithLocation.Attributes.GeographicalLocation;
using Organization = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Organization;
using Manager = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Manager;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
	/// <summary>
	/// Summary description for EmployeePropertiesControl.
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
    public partial class EmployeePropertiesControl : BasePropertiesControl, IEmployeePropertiesControl
	{
        public static readonly string UniqueName = Forms.Employee.UniqueName;

	    /// <summary>
	    /// Attribute names used as keys into ObjectHolder when reading the employee and reporting
	    /// changes.
	    /// </summary>
	    private const string _PositionAttributeName = "Position";
        private const string _ManagerAttributeName = "Manager";

        private const string _DepartmentAttributeName = "Department";

	    private const string _OfficeAttributeName = "Office";
		private const string _LocalTelephoneNumberAttributeName = "Local telephone number";

	    private const string _StateAttributeName = "State";

        /// <summary>
        /// Container attribute on the actors dictionary whose children are offered as managers.
        /// </summary>
        private const string _HierarchyAttributeName = "Users";

        /// <summary>
        /// The *Dictionary names are attributes of the service dictionary object that hold each
        /// dictionary's OID; the *Hierarchy names are the containers inside those dictionaries that
        /// list their items.
        /// </summary>
        private const string _PositionDictionaryAttributeName = "Employee position dictionary";
        private const string _PositionHierarchyAttributeName = "Positions";
        private const string _DepartmentDictionaryAttributeName = "Department dictionary";
        private const string _DepartmentHierarchyAttributeName = "Departments";
        private const string _StateDictionaryAttributeName = "Employee state dictionary";
        private const string _StateHierarchyAttributeName = "Employee states";

        /// <summary>
        /// Fixed OID of the service dictionary object opened in ActivateRoutine.
        /// </summary>
        private readonly static OID _ServiceDictionaryOID = ConvertersOID.FromString("000000001C37AE706A104708BF75AED7BE4B0501");

        /// <summary>
        /// Category names passed to FindCategories when a typed position is created as a new
        /// dictionary object.
        /// </summary>
        private const string _PositionDictionaryCategoryName = "JalmeZo.Business logic.Employee position dictionary";
        private const string _PositionCategoryName = "JalmeZo.Business logic.Employee position";

        private const string _DepartmentDictionaryCategoryName = "JalmeZo.Business logic.Department dictionary";

        private const string _DisplayNameAttributeName = "Display name";
        private const string _UniqueNameAttributeName = "Unique name";

        private const string _DepartmentCategoryName = "JalmeZo.Business logic.Department";
        private const string _EmployeeCategoryName = "JalmeZo.Business logic.Employee";

        private const string _NumberAttributeName = "Employee number";

        /// <summary>
        /// Unique name of the state that is preselected for a new employee.
        /// </summary>
        private const string _ActiveStateUniqueName = "Active";

        /// <summary>
        /// Set only if InstallInContainerComplete finds the role form; every use checks for null.
        /// </summary>
        private RolePropertyControl _RolePropertyControl;

        /// <summary>
        /// True while ActivateRoutine loads values, so the geo handler, the DepartmentOID setter
        /// and _FillOrganizationTextBox do not report those loads as user edits.
        /// </summary>
        private bool _Activating;

        /// <summary>
        /// Stay unspecified until ActivateRoutine reads them; an unspecified position or state
        /// dictionary makes the drop-down handlers skip refilling.
        /// </summary>
        private OID _PositionDictionaryOID = Objects.UnspecifiedObjectOID;
        private OID _DepartmentDictionaryOID = Objects.UnspecifiedObjectOID;
        private OID _StateDictionaryOID = Objects.UnspecifiedObjectOID;

        /// <summary>
        /// _GeoLocationOID is the stored value, passed as the old value when a change is reported;
        /// _GeoLocationOIDLastEntered follows the control and replaces _GeoLocationOID in
        /// SaveCompleted.
        /// </summary>
        private OID _GeoLocationOID = ConvertersOID.Unspecified;
        private OID _GeoLocationOIDLastEntered = ConvertersOID.Unspecified;

        /// <summary>
        /// Reset at activation and set by _FillOrganizationTextBox to the last holder its parent
        /// walk visited.
        /// </summary>
        private OID _OrganizationOID = ConvertersOID.Unspecified;

	    /// <summary>
	    /// Position text as of load or of the last accepted save; _PositionComboBox_TextChanged
	    /// compares against it to decide _DirtyPosition.
	    /// </summary>
	    private string _CurrenPosition = string.Empty;

		public EmployeePropertiesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Runs after InitializeComponent because the font is applied to controls that must
            // already exist.
            View.FontApplier.ApplyFont(this);
		}

        /// <summary>
        /// Runs after the base install so the container is ready; the role form is looked up by its
        /// fixed id and kept only if it is a RolePropertyControl.
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            IInplaceFormView formView = InplaceFormCollectionContainer.GetFormView("{498FCF76-B647-489e-B3CC-359187B70253}");
            if (formView != null)
                _RolePropertyControl = formView.InplaceForm as RolePropertyControl;
        }

        /// <summary>
        /// Enables the editable fields only for members of the administrators or human resources
        /// group. For a new object it returns at once, so the enabled states set earlier in
        /// activation stay as they are.
        /// </summary>
        private void _ApplyRoleAppiarance()
        {
            if (ObjectHolder.IsNew)
                return;

            bool[] isUserInGroup = Session.IsUserInGroups(
                    new[] { AccessControlObjects.AdministratorsGroupOID, HumanResourcesDepartment.OID }
                );

            // The result stays false unless the check returns exactly two flags, so a null or
            // short reply disables editing.
            bool res = false;
            if (isUserInGroup != null && isUserInGroup.Length == 2)
                res = isUserInGroup[0] || isUserInGroup[1];

            // This also overwrites the position and state Enabled values that ActivateRoutine set
            // from the dictionary OIDs.
            _DepartmentTextBox.Enabled = _EmployeeNumberTextBox.Enabled =
                _StateComboBox.Enabled = _OfficeTextBox.Enabled =
                _LocalTelephoneNumberTextBox.Enabled = _CompanyTextBox.Enabled =
                _ManagerComboBox.Enabled = _PositionComboBox.Enabled = _GeoControl.Enabled = res;
            // The choose button stays enabled whatever the group check gives; _ChooseDepartment
            // applies the check to the dialog's own buttons instead.
            _ChooseDepartmentButton.Enabled = true;
        }

		protected override string MessageBoxCaption
		{
			get { return Resources.EmployeeManagementMessageBoxCaption; }
		}

        protected override string CreationFormText
        {
            get { return FormText; }
        }

        protected override string FormText
		{
            get { return Resources.EmployeeManagementEmployeePropertiesCaption; }
		}

	    /// <summary>
	    /// Loads the form in a fixed order: dictionary OIDs first, because the combo fills need
	    /// them; then the role check; then the employee's own attributes. _Activating wraps it all
	    /// so loading triggers no change reports.
	    /// </summary>
	    protected override void ActivateRoutine()
		{
			_Activating = true;
			try
			{
                _OrganizationOID = ConvertersOID.Unspecified;
                // The service dictionary is opened only to read the three OIDs and is disposed at
                // the end of the using block.
                using (IObjectHolder serviceDictionary = ObjectHolder.Session.OpenObject(_ServiceDictionaryOID))
                {
                    _DirtyPosition = false;
                    // Names the attributes to fetch before they are read by index below.
                    serviceDictionary.ReSetFetchedAttributes(new[] { _PositionDictionaryAttributeName, _DepartmentDictionaryAttributeName, _StateDictionaryAttributeName });
                    _PositionDictionaryOID = GetOID(serviceDictionary[_PositionDictionaryAttributeName]);
                    _DepartmentDictionaryOID = GetOID(serviceDictionary[_DepartmentDictionaryAttributeName]);
                    _StateDictionaryOID = GetOID(serviceDictionary[_StateDictionaryAttributeName]);
                }
                // A combo box is disabled when its dictionary OID could not be read.
                _PositionComboBox.Enabled = !ConvertersOID.IsUnspecified(_PositionDictionaryOID);
                _StateComboBox.Enabled = !ConvertersOID.IsUnspecified(_StateDictionaryOID);

                _ApplyRoleAppiarance();

                ObjectHolder.ReSetFetchedAttributes(new[] { _PositionAttributeName, _ManagerAttributeName, _StateAttributeName, _OfficeAttributeName, _LocalTelephoneNumberAttributeName, _DepartmentAttributeName });

                // The current position name is set before the list is filled; the manager and
                // state names are set after their fills.
                _PositionComboBox.Text = GetObjectName(ObjectHolder[_PositionAttributeName]);
                FillComboBox(_PositionComboBox, ObjectHolder.Session, _PositionDictionaryOID, _PositionHierarchyAttributeName, false, _DisplayNameAttributeName);
                FillManagerComboBox();
                FillComboBox(_StateComboBox, ObjectHolder.Session, _StateDictionaryOID, _StateHierarchyAttributeName, true, _DisplayNameAttributeName, _UniqueNameAttributeName);

                SetComboBoxText(_ManagerComboBox, GetObjectName(ObjectHolder[_ManagerAttributeName]));
                // An existing employee shows its stored state and geo location. A new employee
                // gets the Active state as a default.
                if (!IsNew)
                {
                    SetComboBoxText(_StateComboBox, GetObjectName(ObjectHolder[_StateAttributeName]));
                    IObjectPropertyHolder geoLocationHolder = ObjectHolder[GeographicalLocation.Tag];
                    if (geoLocationHolder != null && geoLocationHolder.Exists)
                    {
                        _GeoLocationOID = _GeoLocationOIDLastEntered = geoLocationHolder.OID;
                    }
                    else
                    {
                        _GeoLocationOID = _GeoLocationOIDLastEntered = ConvertersOID.Unspecified;
                    }
                }
                else
                {
                    // Linear search of the state items for the one whose unique name is Active.
                    // That item's id goes into DefaultProperties so it is saved with the new
                    // object, and the item is selected.
                    for (int i = 0; i < _StateComboBox.Items.Count; i++)
                    {
                        IObjectHolder itemOH = _StateComboBox.Items[i] as IObjectHolder;
                        if (itemOH != null)
                        {
                            IObjectPropertyHolder uqOPH = itemOH[_UniqueNameAttributeName];
                            if (uqOPH != null && uqOPH.Exists && uqOPH.StringValue == _ActiveStateUniqueName)
                            {
                                DefaultProperties[_StateAttributeName] = itemOH.Id;
                                _StateComboBox.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // If no Active item exists, the first item is selected as a fallback.
                    if (_StateComboBox.SelectedIndex == -1)
                    {
                        _StateComboBox.SelectedIndex = 0;
                    }
                }
                // The geo control is pointed at the category attribute. Its value is cleared, then
                // set only for a non-empty OID, so a value from an earlier activation is never
                // carried over.
                _GeoControl.Attribute = ObjectHolder.Category[GeographicalLocation.Tag];
                _GeoControl.FormManager = FormManager;
                _GeoControl.Value = null;
                if (!OIDExtensions.IsEmptyOrUnspecified(_GeoLocationOID))
                {
                    _GeoControl.Value = _GeoLocationOID;
                }
                // Unsubscribing before subscribing keeps repeated activations from attaching the
                // handler more than once.
                _GeoControl.OnValueChanged -= _GeoControl_OnValueChanged;
                _GeoControl.OnValueChanged += _GeoControl_OnValueChanged;
                _OfficeTextBox.Text = GetStringValue(ObjectHolder[_OfficeAttributeName]);
                _LocalTelephoneNumberTextBox.Text = GetFirstStringValue(ObjectHolder[_LocalTelephoneNumberAttributeName]);

			    // Setting DepartmentOID opens the department holder and fills the organization
			    // box; because _Activating is true, nothing is reported as changed.
			    IObjectPropertyHolder departmentHolder = ObjectHolder[_DepartmentAttributeName];
                if (departmentHolder != null && departmentHolder.Exists)
                {
                    // A new employee that already has a department gets its department folders
                    // validated on the next department change made outside activation.
                    if (IsNew)
                    {
                        _ForceValidationDepartmentFolders = true;
                    }
                    DepartmentOID = departmentHolder.OID;
                }

                // Called again here so the company box is also cleared when no department was set.
                _FillOrganizationTextBox();

                // Records the loaded position as the baseline for dirty tracking.
                _CurrenPosition = _PositionComboBox.Text;
                _EmployeeNumberTextBox.Text = GetStringValue(ObjectHolder[_NumberAttributeName]);
            }
			finally
			{
				// Cleared in finally, so an exception while loading cannot leave change reporting
				// switched off.
				_Activating = false;
			}
		}

        /// <summary>
        /// A non-null value is reported as a change from the stored geo OID, and null is reported
        /// as a deletion. _GeoLocationOIDLastEntered tracks either case for SaveCompleted.
        /// </summary>
        private void _GeoControl_OnValueChanged(object sender, EventArgs e)
        {
            if (_Activating)
            {
                return;
            }
            if (_GeoControl.Value != null)
            {
                // add or change
                OID gOID = (OID)_GeoControl.Value;
                _GeoLocationOIDLastEntered = gOID;
                ProcessValueChanged(GeographicalLocation.Tag, _GeoLocationOID, gOID);
            }
            else
            {
                // delete
                _GeoLocationOIDLastEntered = ConvertersOID.Unspecified;
                ProcessValueDeleted(GeographicalLocation.Tag);
            }
        }

        /// <summary>
        /// Finds the organization as the ancestor of the department whose parent is the department
        /// dictionary. Example: dictionary &gt; OrgA &gt; Sales &gt; Team1; starting at Team1, the
        /// parent Sales is not the dictionary, so it moves to Sales; Sales' parent OrgA is not the
        /// dictionary, so it moves to OrgA; OrgA's parent is the dictionary, so the name is OrgA.
        /// The walk also stops at the root object or at an id already seen, and in those cases the
        /// name stays empty.
        /// </summary>
        private void _FillOrganizationTextBox()
        {
            if (_DepartmentTextBox.Tag == null)
            {
                _CompanyTextBox.Text = string.Empty;
                return;
            }
            IObjectHolder initialDepartmentHolder = (IObjectHolder) _DepartmentTextBox.Tag;
            string organizationName = string.Empty;
            // Ids visited so far; it stops the walk if the parent chain loops back on itself.
            System.Collections.Generic.Dictionary<OID, object> parentSet = new System.Collections.Generic.Dictionary<OID, object>(ConvertersOID.EqualityComparer.Instance);
            // A separate holder is opened by id and disposed after the walk; the holder stored in
            // the Tag is left as it is.
            using (IObjectHolder departmentHolder = ObjectHolder.Session.OpenObject(initialDepartmentHolder.Id))
            {
                IObjectHolder oh = departmentHolder;
                while (true)
                {
                    oh.ReSetFetchedAttributes(new string[] { _DisplayNameAttributeName });
                    if (parentSet.ContainsKey(oh.Id))
                    {
                        break;
                    }
                    parentSet.Add(oh.Id, null);
                    if (ConvertersOID.Equals(oh.Id, Objects.RootObjectOID))
                    {
                        break;
                    }
                    IObjectHolder parentOH = oh.Parent;
                    // The parent's id is compared with the department dictionary OID read at
                    // activation, so this test cannot match before ActivateRoutine has run.
                    if (ConvertersOID.Equals(parentOH.Id, _DepartmentDictionaryOID))
                    {
                        organizationName = GetObjectName(oh);
                        break;
                    }
                    oh = parentOH;
                }
                // Even when no organization is found, the OID is set to the last holder visited.
                _OrganizationOID = oh.Id;
                string orgOIDNameStr;
                if (!_Activating)
                {
                    TryTagToName(Organization.Tag, out orgOIDNameStr);
                }

            }
            _CompanyTextBox.Text = organizationName;

        }

	    /// <summary>
	    /// The setter ignores assignments, so the icon is always the employee icon resource.
	    /// </summary>
	    public override Icon FormIcon
	    {
            get { return Resources.IconEmployee; }
            set {}
	    }

        /// <summary>
        /// Has side effects: it clears the department error and, once activated, may prompt to
        /// create a position. It returns true or throws; it never returns false.
        /// </summary>
        protected override bool SaveAllowed
        {
            get
            {
                _ErrorProvider.SetError(_DepartmentTextBox, string.Empty);
                // Before activation no controls hold values, so the stored department attribute is
                // checked instead.
                if (!Activated)
                {
                    ObjectHolder.ReSetFetchedAttributes(new[] { _DepartmentAttributeName, _PositionAttributeName });

                    IObjectPropertyHolder departmentHolder = ObjectHolder[_DepartmentAttributeName];
                    if (departmentHolder == null || !departmentHolder.Exists)
                    {
                        _ShowErrorProviderInDepartmentControl();
                        throw new Exception(Resources.EmployeeManagementDepartmentMustSpecified);
                    }
                }
                else
                {
                    // Called directly with null arguments, so a Cancel answer cannot cancel any
                    // event here.
                    _PositionComboBox_Validating(null, null);
                    // If the user refused to create the typed position, the text reverts to the
                    // Unspecified placeholder.
                    if (!(_PositionComboBox.SelectedItem is IObjectHolder) && _NoOrCanselClick)
                    {
                        _PositionComboBox.Text = Resources.Unspecified;
                    }

                    if (_DepartmentTextBox.Tag == null)
                    {
                        _ShowErrorProviderInDepartmentControl();
                        throw new Exception(Resources.EmployeeManagementDepartmentMustSpecified);
                    }

                    // After a refusal the position stays dirty; otherwise the current text becomes
                    // the new baseline.
                    if (_NoOrCanselClick)
                    {
                        _DirtyPosition = true;
                    }
                    else
                    {
                        _DirtyPosition = false;
                        _CurrenPosition = _PositionComboBox.Text;
                    }
                }
                // The refusal flag is consumed here so it applies to one save attempt only.
                _NoOrCanselClick = false;
                return true;
            }
        }

	    /// <summary>
	    /// Shows the department-required error; the negative padding draws the icon over the text
	    /// box's edge.
	    /// </summary>
	    private void _ShowErrorProviderInDepartmentControl()
	    {
	        if (_ErrorProvider == null)
	            _ErrorProvider = new ErrorProvider();

            _ErrorProvider.SetError(_DepartmentTextBox, Resources.EmployeeManagementDepartmentMustSpecified);
	        _ErrorProvider.SetIconPadding(_DepartmentTextBox, -20);
	        
        }

	    /// <summary>
	    /// Empties the three dictionary-backed combo boxes.
	    /// </summary>
	    protected override void Clear()
		{
            ClearComboBox(_ManagerComboBox);
            ClearComboBox(_StateComboBox);
            ClearComboBox(_PositionComboBox);
        }

        /// <summary>
        /// Rebuilds the manager list. The previous text is saved and restored, so the visible
        /// choice survives the refill.
        /// </summary>
        private void FillManagerComboBox()
        {
            string cText = _ManagerComboBox.Text;
            ClearComboBox(_ManagerComboBox);

            ComboBox.ObjectCollection items = _ManagerComboBox.Items;
            // The Unspecified string always sits at index 0; _ManagerComboBox_SelectedIndexChanged
            // treats index 0 as removing the manager.
            items.Add(Resources.Unspecified);

            using (IObjectHolder actorsDictionaryHolder = ObjectHolder.Session.OpenObject(AccessControlObjects.ActorsDictionaryOID))
            {
                IterateContainer(actorsDictionaryHolder[_HierarchyAttributeName],
                                 delegate(IObjectHolder objectHolder)
                                     {
                                         // Entries that are not employees, and the employee being
                                         // edited (so no one can be their own manager), are
                                         // disposed and skipped; each kept holder becomes a list
                                         // item.
                                         if (!objectHolder.Category.IsOrInheritedFrom(_EmployeeCategoryName) ||
                                             ConvertersOID.Equals(objectHolder.Id, ObjectHolder.Id))
                                         {
                                             objectHolder.Dispose();
                                             return;
                                         }
                                         items.Add(objectHolder);
                                     },
                                 _DisplayNameAttributeName);
            }
            _ManagerComboBox.Text = cText;
        }

        /// <summary>
        /// The list is rebuilt every time it drops down, so it reflects the current set of
        /// employees.
        /// </summary>
        private void _ManagerComboBox_DropDown(object sender, EventArgs e)
        {
            if (ObjectHolder == null)
            {
                return;
            }

            FillManagerComboBox();
        }

        /// <summary>
        /// Index -1 is ignored. Index 0 deletes the manager, and any other index reports a change
        /// from the stored manager OID (or unspecified) to the selected holder's id.
        /// </summary>
        private void _ManagerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IObjectPropertyHolder managerPropertyHolder = ObjectHolder[_ManagerAttributeName];
            if (_ManagerComboBox.SelectedIndex == -1)
            {
                return;
            }
            if (_ManagerComboBox.SelectedIndex != 0)
            {
                ProcessValueChanged(_ManagerAttributeName, (managerPropertyHolder != null && managerPropertyHolder.Exists) ? managerPropertyHolder.OID : Objects.UnspecifiedObjectOID, ((IObjectHolder)_ManagerComboBox.SelectedItem).Id);
            }
            else
            {
                ProcessValueDeleted(Manager.Tag);
            }
        }

        /// <summary>
        /// Position text counts as dirty only when it differs from the baseline and neither side is
        /// the Unspecified placeholder. Example: baseline "Engineer", typed "Engine" gives dirty;
        /// typing "Engineer" again gives clean; clearing to Unspecified also gives clean.
        /// </summary>
        private void _PositionComboBox_TextChanged(object sender, EventArgs e)
        {
            if (!Activated) return;

            bool oldDirty = Dirty;

            if (_CurrenPosition.Equals(_PositionComboBox.Text) ||
                _CurrenPosition.Equals(Resources.Unspecified) ||
                _PositionComboBox.Text.Equals(Resources.Unspecified))
                _DirtyPosition = false;
            else
                _DirtyPosition = true;

            RaiseDirtyChanged(oldDirty);
        }

        /// <summary>
        /// Refills the position list when it opens, except when there is no object or no position
        /// dictionary.
        /// </summary>
        private void _PositionComboBox_DropDown(object sender, EventArgs e)
        {
            if (ObjectHolder == null || ConvertersOID.IsUnspecified(_PositionDictionaryOID))
            {
                return;
            }

            FillComboBox(_PositionComboBox, ObjectHolder.Session, _PositionDictionaryOID, _PositionHierarchyAttributeName, false);
        }

        /// <summary>
        /// The deletion is reported only when a previously set position becomes empty; every other
        /// case, including empty to empty, is reported as a change.
        /// </summary>
        private void _PositionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IObjectPropertyHolder positionPropertyHolder = ObjectHolder[_PositionAttributeName];
            OID newOID = (_PositionComboBox.SelectedIndex != -1) ? ((IObjectHolder)_PositionComboBox.SelectedItem).Id : Objects.UnspecifiedObjectOID;
            OID oldOID = (positionPropertyHolder.Exists) ? positionPropertyHolder.OID : Objects.UnspecifiedObjectOID;

            if (ConvertersOID.IsEmptyOrUnspecified(newOID) && !ConvertersOID.IsEmptyOrUnspecified(oldOID))
            {
                ProcessValueDeleted(_PositionAttributeName);
            }
            else
            {
                ProcessValueChanged(_PositionAttributeName, oldOID, newOID);
            }
        }

        /// <summary>
        /// Clears the Unspecified placeholder on entry so typing starts from an empty box;
        /// _PositionComboBox_Leave puts it back if the box is left empty.
        /// </summary>
        private void _PositionComboBox_Enter(object sender, EventArgs e)
        {
            if (!_PositionComboBox.Text.Equals(Resources.Unspecified))
                return;

            _PositionComboBox.Text = string.Empty;
        }

        /// <summary>
        /// Any key other than Return marks the text as typed. Return validates at once and then
        /// clears the mark.
        /// </summary>
        private void _PositionComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                _PositionUpdatedByKB = true;
                return;
            }

            _PositionComboBox_Validating(null, null);
            _PositionUpdatedByKB = false;
        }
        /// <summary>
        /// Set by keystrokes and consumed by _PositionComboBox_Validating to decide whether an
        /// emptied text must still be reported.
        /// </summary>
        private bool _PositionUpdatedByKB;

        /// <summary>
        /// Resolves typed position text to a dictionary item, creating one if the user agrees. It
        /// is called as the Validating event, and directly with null arguments from KeyDown and
        /// SaveAllowed.
        /// </summary>
        private void _PositionComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (ObjectHolder == null)
            {
                return;
            }

            string txt = _PositionComboBox.Text;
            bool needRaiseSelectedIndexChanged = _PositionUpdatedByKB;
            _PositionUpdatedByKB = false;
            // Empty or placeholder text needs no lookup; if it was typed, the selection handler is
            // run so a cleared position is reported as deleted.
            if (string.IsNullOrEmpty(txt) || txt == Resources.Unspecified)
            {
                if (needRaiseSelectedIndexChanged)
                {
                    _PositionComboBox_SelectedIndexChanged(null, EventArgs.Empty);
                }
                return;
            }

            // Case-insensitive, trimmed match on each item's string form; for example, " engineer
            // " matches the item "Engineer".
            if (_PositionComboBox.SelectedIndex == -1)
            {
                string str = txt.Trim().ToLower();
                for (int i = 0; i < _PositionComboBox.Items.Count; i++)
                {
                    if (_PositionComboBox.Items[i].ToString().Trim().ToLower() == str)
                    {
                        _PositionComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            // No match: the user chooses Yes to create the position, No to keep the text
            // unresolved, or Cancel to also keep focus in the box when called as an event.
            if (_PositionComboBox.SelectedIndex == -1)
            {
                DialogResult dr = MessageBox.Show(string.Format(Resources.EmployeeManagementCreatePositionQuestion, txt), Resources.EmployeeManagementMessageBoxCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                {
                    _NoOrCanselClick = true;
                    return;
                }
                else if (dr == DialogResult.Cancel)
                {
                    // e is null when called directly, so there is no event to cancel.
                    _NoOrCanselClick = true;
                    if (e != null)
                        e.Cancel = true;
                    return;
                }

                using (IObjectHolder dictionaryOH = ObjectHolder.Session.OpenObject(_PositionDictionaryOID))
                {
                    // The code relies on the result holding the dictionary category at index 0 and
                    // the position category at index 1.
                    Data.ICategoryDescriptionHolder[] catHs = ObjectHolder.Session.CategoriesManager.FindCategories(
                        _PositionDictionaryCategoryName, _PositionCategoryName);
                    IObjectHolder newOH = dictionaryOH.CreateObject(catHs[0][_PositionHierarchyAttributeName], catHs[1]);
                    newOH[PropertyTags.DisplayName].StringValue = txt;
                    // The new position is saved right away, separately from the employee's own
                    // save.
                    newOH.SaveChanges();
                    _PositionComboBox.Items.Add(newOH);
                    // Selecting the added item raises SelectedIndexChanged, which reports the new
                    // position OID.
                    _PositionComboBox.SelectedIndex = _PositionComboBox.Items.Count - 1;
                    _NoOrCanselClick = false;
                }
            }

        }

	    /// <summary>
	    /// Set when the user answers No or Cancel to creating a position; read and cleared by
	    /// SaveAllowed.
	    /// </summary>
	    private bool _NoOrCanselClick; 

        /// <summary>
        /// An empty box shows the Unspecified placeholder again.
        /// </summary>
        private void _PositionComboBox_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_PositionComboBox.Text))
            {
                _PositionComboBox.Text = Resources.Unspecified;
            }
        }

        private void _StateComboBox_DropDown(object sender, EventArgs e)
        {
            if (ObjectHolder == null || ConvertersOID.IsUnspecified(_StateDictionaryOID))
            {
                return;
            }

            FillComboBox(_StateComboBox, ObjectHolder.Session, _StateDictionaryOID, _StateHierarchyAttributeName, false);
        }

        /// <summary>
        /// Reports the state through ProcessValueChanged in every case, never as a deletion.
        /// </summary>
        private void _StateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IObjectPropertyHolder statePropertyHolder = ObjectHolder[_StateAttributeName];
            // A string item such as the Unspecified entry maps to the unspecified OID.
            OID newStateOID = (_StateComboBox.SelectedIndex != -1 && !(_StateComboBox.SelectedItem is string)) ? ((IObjectHolder)_StateComboBox.SelectedItem).Id : Objects.UnspecifiedObjectOID;
            ProcessValueChanged(_StateAttributeName, (statePropertyHolder != null && statePropertyHolder.Exists) ? statePropertyHolder.OID : Objects.UnspecifiedObjectOID, newStateOID);
        }

        /// <summary>
        /// Adds an Unspecified string each time the list closes, and selects it when nothing is
        /// selected.
        /// </summary>
        private void _StateComboBox_DropDownClosed(object sender, EventArgs e)
        {
            _StateComboBox.Items.Add(Resources.Unspecified);
            if (_StateComboBox.SelectedIndex == -1)
            {
                _StateComboBox.SelectedIndex = _StateComboBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// The text is compared with the first stored value, or empty if none is stored. A match
        /// removes the pending change; otherwise a one-element array is stored, because the
        /// attribute holds multiple strings.
        /// </summary>
        private void _LocalTelephoneNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            bool oldDirty = Dirty;
            IObjectPropertyHolder oph = ObjectHolder[_LocalTelephoneNumberAttributeName];
            if ((oph.Exists ? oph.StringValues[0] : string.Empty) == _LocalTelephoneNumberTextBox.Text)
            {
                ModifiedProperties.Remove(_LocalTelephoneNumberAttributeName);
            }
            else
            {
                ModifiedProperties[_LocalTelephoneNumberAttributeName] = new [] { _LocalTelephoneNumberTextBox.Text };
            }
            RaiseDirtyChanged(oldDirty);
        }

        private void _OfficeTextBox_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_OfficeTextBox, _OfficeAttributeName);
        }

        /// <summary>
        /// The holder is owned by this control and is disposed by the DepartmentOID setter and by
        /// Shutdown.
        /// </summary>
        internal IObjectHolder DepartmentHolder
        {
            get
            {
                return (_DepartmentTextBox.Tag as IObjectHolder);
            }
        }

        private void _ChooseDepartmentButton_Click(object sender, EventArgs e)
        {
            _ChooseDepartment();
        }

	    /// <summary>
	    /// Lets the user pick a department in a modal dialog, preselecting the current one. Only
	    /// members of the administrators or human resources group get the dialog's create, OK and
	    /// extra buttons enabled.
	    /// </summary>
	    private void _ChooseDepartment()
	    {
	        if (ViewSite == null)
	        {
                return;
	        }
            // The wait cursor covers the creation and display of the dialog, and both are disposed
            // together.
            using (new SystemWaitCursor())
            using (var selectDepartmentDialog = ViewSite.BusinessLogic.CreateSelectDepartmentDialog(ObjectHolder.Session))
            {
                bool[] isUserInGroups = ObjectHolder.Session.IsUserInGroups(new[] { AccessControlObjects.AdministratorsGroupOID, HumanResourcesDepartment.OID });

                bool res = false;
                if (isUserInGroups != null && isUserInGroups.Length == 2)
                    res = isUserInGroups[0] || isUserInGroups[1];

                selectDepartmentDialog.EnableButton = res;

                selectDepartmentDialog.Form.StartPosition = FormStartPosition.CenterParent;

                if (_DepartmentTextBox.Tag != null)
                {
                    selectDepartmentDialog.SelectedDepartment = (IObjectHolder)_DepartmentTextBox.Tag;
                }

                bool[] isUserInGroupIObjectHolders = ObjectHolder.Session.IsUserInGroups(new[] { AccessControlObjects.AdministratorsGroupOID, HumanResourcesDepartment.OID });

                bool res1 = false;
                if (isUserInGroupIObjectHolders != null && isUserInGroupIObjectHolders.Length == 2)
                    res1 = isUserInGroupIObjectHolders[0] || isUserInGroupIObjectHolders[1];

                selectDepartmentDialog.ButtonCreateNew.Enabled = selectDepartmentDialog.ButtonOK.Enabled = res1;

                // Cancel or an empty selection leaves the department unchanged.
                if (selectDepartmentDialog.ShowModal(this) != DialogResult.OK || selectDepartmentDialog.SelectedDepartment == null)
                {
                    return;
                }

                DepartmentOID = selectDepartmentDialog.SelectedDepartment.Id;

                // Removes any department-required error left by a failed save.
                _ErrorProvider.SetError(_DepartmentTextBox, string.Empty);
            }
        }

	    private void _EmployeeNumberTextBox_TextChanged(object sender, EventArgs e)
	    {
	        ProcessStringValueChanged(_EmployeeNumberTextBox, _NumberAttributeName);
	    }

	    /// <summary>
	    /// Adds the position flag because typed position text is tracked outside the base class's
	    /// modified properties.
	    /// </summary>
	    public override bool Dirty
        {
            get
            {
                return base.Dirty || _DirtyPosition;
            }
        }
        /// <summary>
        /// Set by _PositionComboBox_TextChanged and SaveAllowed; reset at activation.
        /// </summary>
        private bool _DirtyPosition;

        /// <summary>
        /// Set in activation for a new employee with a preset department; consumed by the next
        /// DepartmentOID change made outside activation.
        /// </summary>
        private bool _ForceValidationDepartmentFolders;
        
        /// <summary>
        /// After the base shutdown it unhooks the geo handler and disposes the department holder;
        /// none of this runs if the control was never activated.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

			if(!Activated) 
				return;

            _GeoControl.OnValueChanged -= _GeoControl_OnValueChanged;

            IObjectHolder departmentHolder = _DepartmentTextBox.Tag as IObjectHolder;
            if (departmentHolder != null)
            {
                departmentHolder.Dispose();
                _DepartmentTextBox.Tag = null;
            }
        }

        /// <summary>
        /// The getter returns Unspecified when no holder is stored.
        /// </summary>
        public OID DepartmentOID
        {
            get
            {
                IObjectHolder departmentHolder = _DepartmentTextBox.Tag as IObjectHolder;
                if (departmentHolder == null)
                {
                    return ConvertersOID.Unspecified;
                }

                return departmentHolder.Id;
            }
            // Setting the id that is already stored does nothing. Otherwise the old holder is
            // disposed, and a new holder is opened and kept in Tag, or the box is cleared.
            set
            {
                IObjectHolder departmentHolder = _DepartmentTextBox.Tag as IObjectHolder;
                if (departmentHolder != null)
                {
                    if (ConvertersOID.Equals(departmentHolder.Id, value))
                    {
                        return;
                    }
                    departmentHolder.Dispose();
                    departmentHolder = null;
                    _DepartmentTextBox.Tag = null;
                    _DepartmentTextBox.Text = string.Empty;
                }
                // Clearing the department tells the role control that no department is selected.
                if (ConvertersOID.Equals(value, ConvertersOID.Unspecified))
                {
                    _DepartmentTextBox.Tag = null;
                    _DepartmentTextBox.Text = string.Empty;
                    if (_RolePropertyControl != null)
                        _RolePropertyControl.DepartmentIsSelect = false;
                }
                else
                {
                    // The opened holder belongs to the Tag until it is replaced or the control
                    // shuts down.
                    departmentHolder = ObjectHolder.Session.OpenObject(value);
                    _DepartmentTextBox.Tag = departmentHolder;
                    _DepartmentTextBox.Text = departmentHolder.DisplayName;
                    if (_RolePropertyControl != null)
                        _RolePropertyControl.DepartmentIsSelect = true;
                }
                _FillOrganizationTextBox();

                // During activation the loaded department is not reported as an edit.
                if (!_Activating)
                {
                    ProcessOIDValueChanged(_DepartmentTextBox, _DepartmentAttributeName);
                }

                if (_RolePropertyControl != null)
                {
                    _RolePropertyControl.DepartmentHolder = DepartmentHolder;
                    _RolePropertyControl.RenewDepartmentFolders(null, false);
                }

                // Folder validation is forced once after a preset department; otherwise it is
                // requested only when the department attribute has a pending change.
                if (!_Activating)
                {
                    if (_ForceValidationDepartmentFolders)
                    {
                        if (_RolePropertyControl != null)
                            _RolePropertyControl.NeedValidateDepartmentFolders = true;
                        _ForceValidationDepartmentFolders = false;
                    }
                    else
                    {
                        if (_RolePropertyControl != null)
                            _RolePropertyControl.NeedValidateDepartmentFolders = ModifiedProperties.ContainsKey(_DepartmentAttributeName);
                    }
                }
            }
        }

        public TextBox DepartmentTextBox
        {
            get
            {
                return _DepartmentTextBox;
            }
        }

        public ComboBox JobPositionComboBox
        {
            get
            {
                return _PositionComboBox;
            }
        }

        public TextBox OrganizationTextBox
        {
            get
            {
                return _CompanyTextBox;
            }
        }

        public TextBox RoomTextBox
        {
            get { return _OfficeTextBox; }
        }

        /// <summary>
        /// After a save, the last entered geo OID becomes the stored one, so the next change is
        /// reported against it.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _GeoLocationOID = _GeoLocationOIDLastEntered;
        }

        private void _DepartmentLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _ChooseDepartment();
        }

        /// <summary>
        /// Hides the delete action for employees on this form.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return (new [] { StandardActionNames.ActionDeleteObject });
            }
        }
	}
}
