/*
 * Property page that ties the edited object (a user, employee or department) to an account of a
 * GalviNor account manager, shows the account's hierarchical address built from a prefix plus the
 * account name, and can add a linked SMTP gateway address. ActivateRoutine builds a
 * GalviNorAccountHelper, fills the prefix and address controls while _UpdateState is suspended,
 * then runs one _UpdateState pass that sets icons, messages and enabled states. Event handlers
 * change the shared fields (_SubAddress, the prefix text, the account name) and then call
 * _UpdateState or RaiseDirtyChanged. Dirty compares the controls against the values loaded at
 * activation, CanSave checks that the box name and address are not taken, SaveRoutine writes
 * addresses and hands the account to deferred savers, and SaveCompleted reloads the loaded values
 * as the new baseline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DS;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.GalviNor.Provider;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Mail;
using Dravodor.JalmeZo.VelveLin.Address.Converters;
using Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using FMSchema = Dravodor.JalmeZo.VelveLin.FMSchema;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AdditionalInformationControlHelper = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControlHelper;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Object = System.Object;
using Dravodor.JalmeZo.GalviNor.Plugin.SmoothRepresentation.FriendlyBlob;

namespace Dravodor.JalmeZo.GalviNor.Plugin
{
	[ToolboxItem(false), Browsable(false)]
	public class GalviNorAccountPropertyControl : BasePropertiesControl
	{
		#region Constants

		public const string UniqueName = "{03FE1BD1-0369-47f3-AF5C-9FAC749AE69C}";

		#endregion

		#region Fields

		/// <summary>
		/// Set by ActivateRoutine only when the helper's schema lacks the address category or
		/// attribute. While it is non-null, _UpdateState shows it as an error, marks the page dirty
		/// and, for existing departments, keeps the account checkbox disabled.
		/// </summary>
		private string _ActivationErrorDescription;
		private DS.OID[] _ExistingAddressOIDs;
		private string _ExistingAccountNameFromAddress;
		/// <summary>
		/// Prefix value loaded at activation (or after the last save). Dirty and SaveRoutine
		/// compare PrefixAddress with it to decide whether the prefix changed, and _GetPrefix
		/// returns it first whenever it is non-empty.
		/// </summary>
		private string _InitializePrefixAddressValue;
		/// <summary>
		/// Address part that goes in front of the account name. _ReloadAddress joins it with the
		/// name to fill the full address box. It is fed from the prefix box, from the host address,
		/// or from the last level of an existing account's address.
		/// </summary>
		private string _SubAddress;
		private string _PrefixLoacationString;
		private string _AddressLocationString;
		private GalviNorAccountHelper _GalviNorAccountHelper;
		private ContextMenu _PrefixContextMenu;
		/// <summary>
		/// Context menu item currently shown checked. itemPrefix_Click unchecks it before checking
		/// the clicked item, so at most one prefix level appears selected.
		/// </summary>
		private MenuItem _LastCheckedMenuItem;
		private AdditionalInformationControlHelper _WarningControlHelper;
		private IDepartmentPropertyControl _DepartmentPropertyControl;
		private IInplaceFormView _DepartmentPropertyControlView;
		private ICommonPropertyControl _CommonPropertyControl;
		private IInplaceFormView _CommonPropertyControlView;
		private IUserPropertiesControl _UserPropertiesControl;
		private IInplaceFormView _UserPropertiesControlView;
		private IContactsPropertyControl _ContactsPropertyControl;
		private IInplaceFormView _ContactsPropertyControlView;
		private IEmployeePropertiesControl _EmployeePropertiesControl;
		private IInplaceFormView _EmployeePropertiesControlView;
		private IAddressPropertiesControl _AddressPropertiesControl;
		private IInplaceFormView _AddressPropertiesControlView;
		private IActingActors _ActingActorsControl;
		private IInplaceFormView _ActingActorsControlView;
		private IInplaceFormView _MyFormView;
		/// <summary>
		/// True while the account checkbox is checked and _IsNew found the name unknown on the
		/// server. Activate then refreshes the proposed name, and the checkbox handler clears the
		/// combo text each time it runs.
		/// </summary>
		private bool _MakingNew;
		/// <summary>
		/// Guard for _HandleError so that an error raised while showing an earlier error is
		/// rethrown instead of handled again. It also stops _UpdateState from calling ResetBlobby,
		/// which would wipe the error text.
		/// </summary>
		private bool _InErrorHandling;
		/// <summary>
		/// Re-entrancy guard: a nested _UpdateState call, for example one caused by a control event
		/// during the pass, returns at once instead of recomputing.
		/// </summary>
		private bool _InUpdateState;
		/// <summary>
		/// Set by the "create" action of the warning shown for an unknown account and cleared by
		/// cancel or by _ResetGalviNorAccountAssociatedState. Within this file it only changes
		/// which message and icon _UpdateState shows.
		/// </summary>
		private bool _DoCreateNotExistingGalviNorAccount;
		/// <summary>
		/// Nesting depth of _SuspendUpdateState calls. While it is above zero, _UpdateState only
		/// records a pending update, and the matching _ResumeUpdateState runs that update once when
		/// the depth returns to zero.
		/// </summary>
		private int _UpdateStateSuspensionCounter;
		private bool _SuspendedStateUpdatePending;
		private string _FullAddress;
		/// <summary>
		/// Set by the "unlock" action for a locked account. It counts as a change in Dirty, and
		/// SaveRoutine unlocks the account on the server and then clears it.
		/// </summary>
		private bool _DoUnlockGalviNorAccount;
		private string _ProposedAccountName;
		private string _UserLogin;
		/// <summary>
		/// Cached account names from the account manager. It is loaded lazily by
		/// _EnsureAccountNamesAreRetreived and set back to null on clear, drop-down and save
		/// completion, so the next lookup fetches a fresh list.
		/// </summary>
		private string[] _AccountNames;
		/// <summary>
		/// Mirrors whether an activation error exists (see _SetDirty calls in _UpdateState). It is
		/// OR-ed into Dirty and reset to false after a save.
		/// </summary>
		private bool _Dirty;
		private List<char> _InvalidFileNameChars;
		/// <summary>
		/// Set only when the user agrees to change the prefix for sub-departments and employees as
		/// well. SaveRoutine then rewrites the prefix on every object found by
		/// _GetObjectsWithGalviNorAddressOIDs rather than on this object alone.
		/// </summary>
		private bool _AddressPrefixMustChangingForSubObjects;
		/// <summary>
		/// Once true, _UpdateDepartmentAddressPrefix stops recomputing a department's prefix from
		/// stored data, so a user choice is not overwritten on reactivation. It is cleared after
		/// save and on shutdown.
		/// </summary>
		private bool _AddressPrefixChangedByUser;
		/// <summary>
		/// Becomes true the first time the full-address box is unlocked for editing. SaveRoutine
		/// then asks the account manager for the location string of the edited address.
		/// </summary>
		private bool _IsAddressChanged;

		#endregion

		#region Controls

		private IContainer components;
		private ErrorProvider _ErrorProviderInformation;
		private CheckBox _UseGalviNorForAccountCheckBox;
		private ComboBox _GalviNorAccountComboBox;
		private PictureBox _GalviNorPictureBox;
		private PictureBox _AccountPictureBox;
		private SmoothRepresentation.FriendlyBlob.FriendlyBlob _FriendlyBlob;
		private CheckBox _UseSMTPGatewayAddress;
		private PictureBox pictureBox1;
		private Button _ButtonImportData;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.InfoErrorProvider.InfoProvider _ErrorProviderFotOtherForms;
		private CheckBox _CheckBox_UsePrefix;
		private GalviNorAddress.GalviNorAddressEditor _TextBox_FullAddress;
		private Button _Button_EditAddress;
		private ToolTip _ToolTip1;
		private TextBox _TextBox_Email;
		private ErrorProvider _ErrorProvider;
		private Button _PrefixButton;
		private GalviNorAddress.GalviNorAddressEditor _TextBox_FullAddressDepartment;
		private Button _ButtonCopyToClipboard;
		private CheckBox _DoNotReceiveAndDeliverMailCheckBox;

		private ControlMarker _ControlMarker = new ControlMarker();
		#endregion

		#region Constructor

		public GalviNorAccountPropertyControl()
		{
			this.InitializeComponent();
			FontApplier.ApplyFont(this);
			// Padding of 3 pixels between the combo box and the information error icon.
			// Designer-loaded padding for the same control is replaced here.
			this._ErrorProviderInformation.SetIconPadding(this._GalviNorAccountComboBox, 3);
		}

		#endregion

		/// <summary>
		/// Account picture states used by FMAdeptState. ВсёПофигу has no case of its own in the
		/// setter and shows the default picture.
		/// </summary>
		private enum TFMAdeptState
		{
			ВсёПофигу = 0,
			НовыйЧувак = 1,
			Проблема = 2,
			Выключенный = 3,
			СамыйМодный = 4,
		}

		/// <summary>
		/// Write-only: it maps the state to one of the Resource pictures and shows it in
		/// _AccountPictureBox. Any value without a case, including ВсёПофигу, gets FMAdeptMisterX.
		/// </summary>
		private TFMAdeptState FMAdeptState
		{
			set
			{
				Image image;
				switch (value)
				{
					case TFMAdeptState.НовыйЧувак:
						image = Resource.FMAdeptBigSmile;
						break;
					case TFMAdeptState.Проблема:
						image = Resource.FMAdeptSurprise;
						break;
					case TFMAdeptState.Выключенный:
						image = Resource.FMAdeptSad;
						break;
					case TFMAdeptState.СамыйМодный:
						image = Resource.FMAdeptSmile;
						break;
					default:
						image = Resource.FMAdeptMisterX;
						break;
				}
				this._AccountPictureBox.Image = image;
			}
		}

		protected override string MessageBoxCaption
		{
			get { return Resource.MessageBoxCaption; }
		}

		protected override string FormText
		{
			get { return Resource.FormText; }
		}

		public override Icon FormIcon
		{
			get { return Resource.galvinor; }
			set { }
		}

		internal string AccountName
		{
			get { return _ExistingAccountNameFromAddress; }
		}

		/// <summary>
		/// Teardown order matters: controls are cleared while handlers are still attached, then
		/// handlers are detached (including the one on the sibling postal-address checkbox), and
		/// only then are the sibling references dropped and the helper disposed. This lets a later
		/// ActivateRoutine start from a fresh helper.
		/// </summary>
		public override void Shutdown()
		{
			_DisableAllControlsAndClearData();
			_UnadviseOnControlsEvents();
			if(_AddressPropertiesControl != null)
			{
				_AddressPropertiesControl.PostalAdressCheckBox.CheckedChanged -= new EventHandler(PostalAdressCheckBox_CheckedChanged);
			}

			_AddressPrefixMustChangingForSubObjects = false;
			_AddressPrefixChangedByUser = false;
			_ControlMarker.RemoveAll();
			_Dirty = false;

			_ExistingAccountNameFromAddress = null;

			_WarningControlHelper = null;
			_CommonPropertyControl = null;
			_UserPropertiesControl = null;
			_DepartmentPropertyControl = null;
			_ContactsPropertyControl = null;
			_EmployeePropertiesControl = null;
			_AddressPropertiesControl = null;
			_AddressPropertiesControlView = null;

			Disposable.TryDisposeAndClear(ref this._GalviNorAccountHelper);
			_IsAddressChanged = false;

			_ErrorProvider.Clear();
			base.Shutdown();
		}

		/// <summary>
		/// A helper kept from an earlier activation is pointed at the new object holder instead of
		/// being rebuilt. The sibling controls found in InstallInContainerComplete are then marked.
		/// </summary>
		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);

			if(this._GalviNorAccountHelper != null)
			{
				this._GalviNorAccountHelper.ObjectHolder = this.ObjectHolder;
			}

			_MarkControls();
		}


		/// <summary>
		/// The prefix is not stored in a field of its own: it is the Address of the department
		/// address editor, so any code that writes the editor also changes the prefix, and
		/// TextChanged on it reloads the full address.
		/// </summary>
		private string PrefixAddress
		{
			get { return _TextBox_FullAddressDepartment.Address; }
			set { this._TextBox_FullAddressDepartment.Address = value; }
		}

		/// <summary>
		/// An empty account name empties the full address. For a new account the current
		/// _SubAddress is joined with the typed name. For an existing account the name part is
		/// instead taken from the last route level of _FullAddress, so the server's spelling of the
		/// name is shown.
		/// </summary>
		private void _ReloadAddress()
		{
			if (string.IsNullOrEmpty(_GalviNorAccountComboBox.Text))
			{
				_TextBox_FullAddress.Address = string.Empty;
				return;
			}

			if (_IsNew())
			{
				_TextBox_FullAddress.Address = GalviNorAddressBuilder.Combaine(_SubAddress, _GalviNorAccountComboBox.Text);
			}
			else
			{
				GalviNorAddressBuilder addressBuilder = new GalviNorAddressBuilder(_FullAddress);
				_TextBox_FullAddress.Address = GalviNorAddressBuilder.Combaine(_SubAddress, addressBuilder.LastRoutLevelValue);
			}
		}


		/// <summary>
		/// Only departments are affected: the account checkbox is usable only while the prefix
		/// checkbox is checked. Unchecking the prefix also unchecks the account checkbox, refreshes
		/// the SMTP gateway checkbox and locks the prefix box and its level button.
		/// </summary>
		private void _UpdateControlState()
		{
			if (!this.IsGalviNorAccountHelperValid)
			{
				return;
			}
			if (!_GalviNorAccountHelper.IsDepartment)
			{
				return;
			}
			_UseGalviNorForAccountCheckBox.Enabled = _CheckBox_UsePrefix.Checked;
			_TextBox_FullAddressDepartment.ReadOnly = false;
			_PrefixButton.Enabled = true;

			if (!_CheckBox_UsePrefix.Checked)
			{
				this._UseGalviNorForAccountCheckBox.Checked = false;
				this._UpdateSMTPGateWayCkeckBoxState();
				_TextBox_FullAddressDepartment.ReadOnly = true;
				_PrefixButton.Enabled = false;
			}
		}

		private bool IsGalviNorAccountHelperValid
		{
			get
			{
				return this._GalviNorAccountHelper != null && this._GalviNorAccountHelper.InterfacesRetrieved;
			}
		}

		/// <summary>
		/// Returns the FM-category addresses in the object's address hierarchy. The result stays
		/// null when the hierarchy property is missing or the property query returns null.
		/// Otherwise it is an array, possibly empty.
		/// </summary>
		internal static void GetAddresses(IObjectHolder hObject, out FMAILAddressDescription[] addresses)
		{
			addresses = null;

            // Cached values are reset first, for the hierarchy and then for each address, so the
            // query below reads current server values rather than stale cached ones.
            hObject.Session.CacheManager.ResetProperties(hObject.Id,
                            new TPropertyTag[] { 
                                ObjectWithAddresses.AddressHierarchyTag });

            IObjectPropertyHolder addressHolder = hObject[ObjectWithAddresses.AddressHierarchyTag];
			
			if (addressHolder == null || !addressHolder.Exists)
			{
				return;
			}
			
			DS.OID[] addressOIDs = addressHolder.OIDs;

            for (Int32 i = 0; i < addressOIDs.Length; i++)
            {
                hObject.Session.CacheManager.ResetProperties(addressOIDs[i],
                        new TPropertyTag[]{
                                FMSchema.Address.Attributes.BoxName.Tag,
                                Address.PR_DISPLAY_NAME,
                                Address.PR_ADDR_TYPE,
                                Address.PR_EMAIL_ADDRESS,
						FMSchema.Address.Attributes.LocationString.Tag,
						FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag,
		});
            }
            
			// Column indices used below follow this tag order: 0 category, 1 box name, 2 display
			// name, 3 address type, 4 email address, 5 location string, 6 the linked-address OID,
			// 7 the do-not-deliver flag. Adding or reordering tags shifts every index in the loop.
			IPropertyValueHolder[][] addressesProperties = hObject.Session.GetObjectsProperties(
						addressOIDs,
						new TPropertyTag[]{ PropertyTags.ObjectCategoryOID,
								FMSchema.Address.Attributes.BoxName.Tag,
								Address.PR_DISPLAY_NAME,
								Address.PR_ADDR_TYPE,
								Address.PR_EMAIL_ADDRESS,
								FMSchema.Address.Attributes.LocationString.Tag,
								Address.EmailAddressLinkedToGalviNorAddress,						   
								FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag
		});
			if (addressesProperties == null)
			{
				return;
			}

			List<FMAILAddressDescription> tmpAddresses = new List<FMAILAddressDescription>();

			// Rows that are null, have no category, belong to another category or have no email
			// address (column 4) are skipped. Only the remaining rows produce a description.
			for (Int32 i = 0; i < addressesProperties.Length; i++)
			{
				if (addressesProperties[i] == null || !addressesProperties[i][0].Exists)
				{
					continue;
				}
				if (OID.Equals(FMSchema.Address.Category.OID, addressesProperties[i][0].Property.GetoidVal()))
				{
					if (!addressesProperties[i][4].Exists)
					{
						continue;
					}
					// Going by the column indices, emailAddressLower holds the address type
					// (column 3), pRADDRTYPE the display name (column 2) and pRDISPLAYNAME the
					// email address (column 4). All three and the box name are trimmed and
					// upper-cased; the location string is not.
					string emailAddressLower = GetStringValue(addressesProperties[i][3]).Trim().ToUpper();
					string pRADDRTYPE = GetStringValue(addressesProperties[i][2]).Trim().ToUpper();
					string pRDISPLAYNAME = GetStringValue(addressesProperties[i][4]).Trim().ToUpper();
					string pBOXNAME = GetStringValue(addressesProperties[i][1]).Trim().ToUpper();
					string locationString = GetStringValue(addressesProperties[i][5]);
					Boolean doNotReceiveAndDeliverMail = GetBoolValue(addressesProperties[i][7]);

					String emailAddress = string.Empty;

					if (addressesProperties[i][6].Exists)
					{
						DS.OID emailObjectOID = addressesProperties[i][6].Property.GetoidVal();
						IPropertyValueHolder[][] emailAddressProps = hObject.Session.GetObjectsProperties(new[] { emailObjectOID }, new[] { Address.PR_EMAIL_ADDRESS });
						if (emailAddressProps != null && emailAddressProps[0][0].Exists)
						{
							emailAddress = GetStringValue(emailAddressProps[0][0]);
						}
					}
					tmpAddresses.Add(new FMAILAddressDescription(pBOXNAME, locationString, pRDISPLAYNAME, emailAddressLower, pRADDRTYPE, addressOIDs[i], doNotReceiveAndDeliverMail));
				}
			}
			addresses = tmpAddresses.ToArray();
		}

		#region Process control

		#region Activation / Deactivation

		/// <summary>
		/// The department prefix is refreshed first, so that the proposed name and the comparison
		/// below use it. For non-departments the inherited prefix is re-read on each activation;
		/// when it differs from the box, the location string is cleared, the prefix checkbox
		/// follows whether a prefix exists, and the state is recomputed.
		/// </summary>
		public override void Activate()
		{
			base.Activate();

			this._UpdateDepartmentAddressPrefix();

			if (this._UseGalviNorForAccountCheckBox.Checked && _MakingNew)
			{
				this._UpdateProposedAccountName();
			}
			if (_GalviNorAccountHelper != null && !_GalviNorAccountHelper.IsDepartment)
			{
				string curPrefix = _GetPrefix(true);
				if (this.PrefixAddress != curPrefix)
				{
					this.PrefixAddress = curPrefix;
					this._PrefixLoacationString = string.Empty;
					this._CheckBox_UsePrefix.Checked = !string.IsNullOrEmpty(this.PrefixAddress);
					this._UpdateState();
				}
			}
		}

		/// <summary>
		/// Subscribes every handler that _UnadviseOnControlsEvents removes. The two lists must stay
		/// in step, or a handler stays attached after Shutdown or gets attached twice on the next
		/// activation.
		/// </summary>
		private void _AdviseOnControlsEvents()
		{
			this._Button_EditAddress.Click += _Button_EditAddress_Click;
			((Control)this._TextBox_FullAddress).TextChanged += this._TextBox_FullAddress_TextChanged;
			this._CheckBox_UsePrefix.CheckedChanged += this._CheckBox_UsePrefix_CheckedChanged;
			this._UseGalviNorForAccountCheckBox.CheckedChanged += this._UseGalviNorForAccountCheckBox_CheckedChanged;
			this._GalviNorAccountComboBox.SelectionChangeCommitted += this._GalviNorAccountComboBox_SelectionChangeCommitted;
			this._GalviNorAccountComboBox.KeyDown += this._GalviNorAccountComboBox_KeyDown;
			this._GalviNorAccountComboBox.DropDown += this._GalviNorAccountComboBox_DropDown;
			this._GalviNorAccountComboBox.TextChanged += this._GalviNorAccountComboBox_TextChanged;
			this._UseSMTPGatewayAddress.CheckedChanged += new EventHandler(_UseSMTPGatewayAddress_CheckedChanged);
			this._ButtonImportData.Click += new EventHandler(_ButtonImportData_Click);
			((Control)this._TextBox_FullAddressDepartment).TextChanged += new EventHandler(this._TextBox_FullAddressDepartment_TextChanged);
			this._ButtonCopyToClipboard.Click += this._ButtonCopyToClipboard_Click;
			this._DoNotReceiveAndDeliverMailCheckBox.CheckedChanged += _DoNotReceiveAndDeliverMailCheckBox_CheckedChanged;
		}

		private void _DoNotReceiveAndDeliverMailCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			RaiseDirtyChanged(EventArgs.Empty);
		}

		private void _UnadviseOnControlsEvents()
		{
			this._Button_EditAddress.Click -= _Button_EditAddress_Click;
			((Control)this._TextBox_FullAddress).TextChanged -= this._TextBox_FullAddress_TextChanged;
			this._CheckBox_UsePrefix.CheckedChanged -= this._CheckBox_UsePrefix_CheckedChanged;
			this._UseGalviNorForAccountCheckBox.CheckedChanged -= this._UseGalviNorForAccountCheckBox_CheckedChanged;
			this._GalviNorAccountComboBox.SelectionChangeCommitted -= this._GalviNorAccountComboBox_SelectionChangeCommitted;
			this._GalviNorAccountComboBox.KeyDown -= this._GalviNorAccountComboBox_KeyDown;
			this._GalviNorAccountComboBox.DropDown -= this._GalviNorAccountComboBox_DropDown;
			this._GalviNorAccountComboBox.TextChanged -= this._GalviNorAccountComboBox_TextChanged;
			this._UseSMTPGatewayAddress.CheckedChanged -= new EventHandler(_UseSMTPGatewayAddress_CheckedChanged);
			this._ButtonImportData.Click -= new EventHandler(_ButtonImportData_Click);
			((Control)this._TextBox_FullAddressDepartment).TextChanged -= new EventHandler(this._TextBox_FullAddressDepartment_TextChanged);
			this._ButtonCopyToClipboard.Click -= this._ButtonCopyToClipboard_Click;
			this._DoNotReceiveAndDeliverMailCheckBox.CheckedChanged -= _DoNotReceiveAndDeliverMailCheckBox_CheckedChanged;
		}

		/// <summary>
		/// Early returns inside the inner try still run its finally, so states, context menu and
		/// suspension count are always restored. The control is enabled and the warning hidden only
		/// when every check passes. An ExternalModulesException shows a warning and disables the
		/// whole page.
		/// </summary>
		protected override void ActivateRoutine()
		{
			this._WarningControlHelper = new AdditionalInformationControlHelper(this.Parent);

			FontApplier.ApplyFont(this._WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));

			try
			{
				_AdviseOnControlsEvents();

				if (this._GalviNorAccountHelper == null)
				{
					this._GalviNorAccountHelper = new GalviNorAccountHelper(this.ObjectHolder);
				}

				// State updates are suspended while the controls are filled, so the many
				// CheckedChanged and TextChanged events raised meanwhile result in one
				// _UpdateState pass when the resume below reaches depth zero.
				_SuspendUpdateState();
				try
				{
					_DisableAllControlsAndClearData();
					if (!this.IsGalviNorAccountHelperValid)
					{
						return;
					}

					// A schema without the address category or attribute does not throw. The error
					// text is kept and shown by the _UpdateState call in the finally block.
					if (this._GalviNorAccountHelper.AddressCategory == null || this._GalviNorAccountHelper.AddressAttribute == null)
					{
						this._ActivationErrorDescription = Resource.ErrBadSchema;
						return;
					}

					_InintalizeComponentStates();
					// Import is possible only for a stored object whose address already names an
					// account. _PrepareImport then enables the import button when that name exists
					// on the server.
					if (!this.ObjectHolder.IsNew && !string.IsNullOrEmpty(_ExistingAccountNameFromAddress))
					{
						_PrepareImport();
					}

					// Objects of the department-account category are shown with a warning and the
					// page disabled. Returning here also skips the enabling and warning-hiding
					// after the finally block.
					if (this.ObjectHolder.CategoryId.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentAccount.Category.OID))
					{
						this._WarningControlHelper.Show(Resource.DepartmentAccountInformationMessage, AdditionalInformationImageType.Warning);
						this.Enabled = false;

						return;
					}
				}
				finally
				{
					// _UpdateState is called here while suspension is still active, so it only
					// sets the pending flag. The real pass runs inside _ResumeUpdateState.
					_UpdateControlState();
					this._UpdateState();
					_ResumeUpdateState();
					_CreateContextMenuItem();
				}

				this.Enabled = true;
				this._WarningControlHelper.Hide();
			}
			catch (Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModulesException ex)
			{
				this._WarningControlHelper.Show(ex.Message, AdditionalInformationImageType.Warning);
				this.Enabled = false;
			}
		}
		#region Создание пункта контекстного меню

		/// <summary>
		/// Создание пункта контекстного меню
		/// </summary>
		private void _CreateContextMenuItem()
		{
			// The level to check is taken from the last part of the loaded prefix, or of the
			// current prefix when nothing was loaded. With neither, initNewOrg makes the last
			// item, OU, the checked one. A new menu replaces the previous one on each call.
			bool initNewOrg = false;
			string currentItem = string.Empty;
			if (string.IsNullOrEmpty(this._InitializePrefixAddressValue))
			{
				if (String.IsNullOrEmpty(PrefixAddress))
				{
					initNewOrg = true;
				}
				else
				{
					Dictionary<string, string> dicAddr = this._ParseAddress(PrefixAddress);
					if (dicAddr != null && dicAddr.Count > 0)
					{
						currentItem = dicAddr.Keys.Last();
					}
				}
			}
			else
			{
				Dictionary<string, string> dicAddr = this._ParseAddress(this._InitializePrefixAddressValue);
				if (dicAddr != null && dicAddr.Count > 0)
				{
					currentItem = dicAddr.Keys.Last();
				}
			}

			_PrefixContextMenu = new ContextMenu();
			MenuItem item;

			//Страна
			item = new MenuItem("C");
			item.Click += this.itemPrefix_Click;
			_PrefixContextMenu.MenuItems.Add(item);
			if (currentItem == "C")
			{
				item.Checked = true;
				_LastCheckedMenuItem = item;
			}

			//Администратор региона
			item = new MenuItem("ADMD");
			item.Click += this.itemPrefix_Click;
			_PrefixContextMenu.MenuItems.Add(item);
			if (currentItem == "ADMD")
			{
				item.Checked = true;
				_LastCheckedMenuItem = item;
			}

			//Поставщик сетевых услуг
			item = new MenuItem("PRMD");
			item.Click += this.itemPrefix_Click;
			_PrefixContextMenu.MenuItems.Add(item);
			if (currentItem == "PRMD")
			{
				item.Checked = true;
				_LastCheckedMenuItem = item;
			}

			//Организация
			item = new MenuItem("ORG");
			item.Click += this.itemPrefix_Click;
			_PrefixContextMenu.MenuItems.Add(item);
			if (currentItem == "ORG")
			{
				item.Checked = true;
				_LastCheckedMenuItem = item;
			}

			//Подразделение
			item = new MenuItem("OU");
			item.Click += this.itemPrefix_Click;
			_PrefixContextMenu.MenuItems.Add(item);
			if (currentItem == "OU")
			{
				item.Checked = true;
				_LastCheckedMenuItem = item;
			}
			// item still refers to the last created item (OU) here, so a missing prefix checks OU.
			if (initNewOrg)
			{
				item.Checked = true;
				_LastCheckedMenuItem = item;
			}
		}

		/// <summary>
		/// Парсим адрес
		/// </summary>
		/// <param name="addr"></param>
		/// <returns></returns>
		private Dictionary<string, string> _ParseAddress(string addr)
		{
			// Splits on '/' and then on ':', keeping only parts with exactly one colon and a
			// non-empty key. For example "C:AA/ADMD:BB/OU:CC" gives C, ADMD and OU, and "X" or
			// "A:B:C" parts are dropped. A repeated key keeps its first position and the last
			// value.
			Dictionary<string, string> result = new Dictionary<string, string>();
			string[] addrArr = addr.Split('/');
			foreach (string addrPart in addrArr)
			{
				string[] dataPart = addrPart.Split(':');
				if (dataPart.Length == 2)
				{
					if (!string.IsNullOrEmpty(dataPart[0]))
					{
						result[dataPart[0]] = dataPart[1];
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Выбор уровня префикса адреса
		/// </summary>
		/// <param name="sender">Пункт меню</param>
		/// <param name="e">Параметры события</param>
		private void itemPrefix_Click(object sender, EventArgs e)
		{
			// Clicking the already-checked item does nothing. Otherwise the check mark moves and
			// the prefix is cut or extended to the chosen level.
			var item = sender as MenuItem;
			if (item == null)
			{
				return;
			}
			if (item == this._LastCheckedMenuItem)
			{
				return;
			}
			this._LastCheckedMenuItem.Checked = false;
			item.Checked = true;
			this._LastCheckedMenuItem = item;

			string pItemMenu = item.Text;
			// Placeholder used only if the item text matches none of the five cases. All five menu
			// items created above do match.
			RouteLevel routeLevel = (RouteLevel)(-1);
			switch (pItemMenu)
			{
				case "C":
					routeLevel = RouteLevel.C;
					break;
				case "ADMD":
					routeLevel = RouteLevel.ADMD;
					break;
				case "PRMD":
					routeLevel = RouteLevel.PRMD;
					break;
				case "ORG":
					routeLevel = RouteLevel.ORG;
					break;
				case "OU":
					routeLevel = RouteLevel.OU;
					break;
			}

			string resultLevel = PrefixAddress;
			// Lazy match from the start up to "<level>:" and the alphanumeric value after it,
			// ignoring case. For "C:AA/ADMD:BB/ORG:CC/OU:DD" and ORG it yields
			// "C:AA/ADMD:BB/ORG:CC", so choosing a level already present truncates the prefix
			// there.
			string patternSearh = String.Format(".*?{0}:[0-9a-zA-Z]*", pItemMenu);
			var test = Regex.Matches(resultLevel, patternSearh, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
			if (test.Count == 0)
			{
				// The chosen level is missing from the current prefix. The source is then the
				// parent department's stored prefix, or, without one, an address built from the
				// helper's parent address and the cleaned department name up to the chosen level.
				string sDepartmentName = string.Empty;
				sDepartmentName = this._GetDepartmentPrefix();
				if (string.IsNullOrWhiteSpace(sDepartmentName))
				{
					string name = this._GetDepartmentName();
					if (name != null)
					{
						name = this._GalviNorAccountHelper.AccountManager.MakeValidGalviNorAccountName(name);
					}
					sDepartmentName = GalviNorAddressBuilder.CombaineMaxLevel(this._GalviNorAccountHelper.AccountAddress.ParentAddress, name, routeLevel);
				}
				// If that source has the chosen level, it is cut there as above. Otherwise the
				// address is extended below its last level.
				var searchData = Regex.Matches(sDepartmentName, patternSearh, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
				if (searchData.Count != 0)
				{
					PrefixAddress = searchData[0].Value;
				}
				else
				{
					string name = this._GetDepartmentName();
					if (name != null)
					{
						name = this._GalviNorAccountHelper.AccountManager.MakeValidGalviNorAccountName(name);
					}
					GalviNorAddressBuilder addressBuilder = new GalviNorAddressBuilder(sDepartmentName);
					// Arguments go in the order C, ADMD, PRMD, ORG, OU. Levels between the
					// existing last level and the chosen one are filled with "_" and the chosen
					// level gets the department name. For example, last level C and choice ORG
					// gives (C, "_", "_", name). After ORG the name always goes in as OU; other
					// combinations leave the source unchanged.
					switch (addressBuilder.LastRoutLevel)
					{
						case RouteLevel.C:
							switch (routeLevel)
							{
								case RouteLevel.ADMD:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, name, string.Empty, string.Empty, string.Empty, string.Empty);
									break;
								case RouteLevel.PRMD:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, "_", name, string.Empty, string.Empty, string.Empty);
									break;
								case RouteLevel.ORG:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, "_", "_", name, string.Empty, string.Empty);
									break;
								case RouteLevel.OU:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, "_", "_", "_", name, string.Empty);
									break;
							}
							break;
						case RouteLevel.ADMD:
							switch (routeLevel)
							{
								case RouteLevel.PRMD:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, addressBuilder.ADMD, name, string.Empty, string.Empty, string.Empty);
									break;
								case RouteLevel.ORG:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, addressBuilder.ADMD, "_", name, string.Empty, string.Empty);
									break;
								case RouteLevel.OU:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, addressBuilder.ADMD, "_", "_", name, string.Empty);
									break;
							}
							break;
						case RouteLevel.PRMD:
							switch (routeLevel)
							{
								case RouteLevel.ORG:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, addressBuilder.ADMD, addressBuilder.PRMD, name, string.Empty, string.Empty);
									break;
								case RouteLevel.OU:
									sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, addressBuilder.ADMD, addressBuilder.PRMD, "_", name, string.Empty);
									break;
							}
							break;
						case RouteLevel.ORG:
							sDepartmentName = GalviNorAddressBuilder.GeneratorAddress(addressBuilder.C, addressBuilder.ADMD, addressBuilder.PRMD, addressBuilder.ORG, name, string.Empty);
							break;
					}
					PrefixAddress = sDepartmentName;
				}
			}
			else
			{
				PrefixAddress = test[0].Value;
			}
			// The full address follows the new prefix at once, and the change is reported through
			// RaiseDirtyChanged, which lets the container re-read Dirty.
			this._SubAddress = PrefixAddress;
			this._ReloadAddress();
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Вызов контекстного меню для кнопки пункта
		/// </summary>
		/// <param name="sender">Объект кнопки</param>
		/// <param name="e">Параметры события</param>
		private void _PrefixButton_Click(object sender, EventArgs e)
		{
			// The menu opens at the mouse position converted to the button's client coordinates.
			_PrefixContextMenu.Show(_PrefixButton, this._PrefixButton.PointToClient(Control.MousePosition));
		}
		#endregion
		/// <summary>
		/// Отключение всех контролов
		/// </summary>
		private void _DisableAllControlsAndClearData()
		{
			// Resets every input to empty and disabled. Setting the combo text and checkboxes here
			// raises their change events, which is why ActivateRoutine calls this only inside a
			// suspended block and Shutdown calls it before detaching the handlers.
			this._ExistingAddressOIDs = null;

			this._UseGalviNorForAccountCheckBox.Checked = false;
			this._UseGalviNorForAccountCheckBox.Enabled = false;
			this._ExistingAccountNameFromAddress = null;
			this._GalviNorAccountComboBox.Text = null;
			this._InvalidateRetreivedAccountNames();

			this._ResetGalviNorAccountAssociatedState();

			this._UseSMTPGatewayAddress.Checked = false;
			this._UseSMTPGatewayAddress.Enabled = false;

			this._CheckBox_UsePrefix.Checked = false;
			this._CheckBox_UsePrefix.Enabled = false;

			this._TextBox_Email.Enabled = false;
			this._InitializePrefixAddressValue = string.Empty;
			this.PrefixAddress = string.Empty;
			this._PrefixLoacationString = string.Empty;

			this._ButtonImportData.Enabled = false;
			this._Button_EditAddress.Enabled = false;
			this._DoNotReceiveAndDeliverMailCheckBox.Enabled = false;
		}

		/// <summary>
		/// Инициализация начальных состояний контролов по значениям
		/// </summary>
		private void _InintalizeComponentStates()
		{
			// Prefix controls come first because _InitializeAddressComponents copies
			// _InitializePrefixAddressValue into _SubAddress.
			if (!this.IsGalviNorAccountHelperValid)
			{
				return;
			}

			this._InitializePrefixComponents();
			this._InitializeAddressComponents();
		}

		private void _InitializeAddressComponents()
		{
			// For non-departments the account checkbox is enabled here. For departments,
			// _UpdateControlState and _UpdateState decide from the prefix checkbox.
			if (!_GalviNorAccountHelper.IsDepartment)
			{
				this._UseGalviNorForAccountCheckBox.Enabled = true;
			}

			if (IsNew)
			{
				return;
			}

			// For a stored object the stored address supplies the location string, the account
			// name and, through the prefix, the sub-address. A non-empty account name checks the
			// account checkbox and puts the name into the combo box. The gateway checkbox is
			// checked when the stored address has an email address.
			_AddressLocationString = this._GalviNorAccountHelper.AccountAddress.SelectionLocationString;
			_ExistingAccountNameFromAddress = this._GalviNorAccountHelper.AccountAddress.AccountName;
			_SubAddress = _InitializePrefixAddressValue;
			if (!String.IsNullOrEmpty(_ExistingAccountNameFromAddress))
			{
				_UseGalviNorForAccountCheckBox.Checked = true;
				_SetGalviNorAccountComboBoxText(_ExistingAccountNameFromAddress);
			}
			this._UpdateSMTPGateWayCkeckBoxState();
			this._UseSMTPGatewayAddress.Checked = !string.IsNullOrEmpty(this._GalviNorAccountHelper.AccountAddress.EmailAddress);
			this._ReloadEmailAddress();
		}

		private void _RefreshChoiceFullAddressButtonState()
		{
			// Unchecking the account checkbox also locks the full-address box and shows the red
			// pen icon. Checking it enables the edit button but leaves the box read-only until
			// that button is clicked.
			_Button_EditAddress.Enabled = this._UseGalviNorForAccountCheckBox.Checked;
			if (!_Button_EditAddress.Enabled)
			{
				_TextBox_FullAddress.ReadOnly = true;
				_Button_EditAddress.Image = Resource.pen_red_16x16;
			}
		}

		private void _InitializePrefixComponents()
		{
			// A new department starts with no prefix and an enabled, unchecked prefix checkbox.
			// Every other case loads the inherited or stored prefix through _GetPrefix.
			if (IsNew && _GalviNorAccountHelper.IsDepartment)
			{
				_CheckBox_UsePrefix.Enabled = true;
				_CheckBox_UsePrefix.Checked = false;
				_InitializePrefixAddressValue = string.Empty;
				this.PrefixAddress = string.Empty;
				return;
			}
			/* Грузим значения префикса адреса */
			_InitializePrefixAddressValue = this._GetPrefix(true);
			this.PrefixAddress = _InitializePrefixAddressValue;

			_UpdateUsePrefixCheckBoxState();
		}

		private void _UpdateUsePrefixCheckBoxState()
		{
			// Departments can always toggle the prefix checkbox. For other objects it is read-only
			// and only shows whether an inherited prefix exists (checked when non-empty).
			if (String.IsNullOrEmpty(_InitializePrefixAddressValue))
			{
				if (_GalviNorAccountHelper.IsDepartment)
				{
					this._CheckBox_UsePrefix.Enabled = true;
					this._CheckBox_UsePrefix.Checked = false;
				}
				else
				{
					this._CheckBox_UsePrefix.Enabled = false;
					this._CheckBox_UsePrefix.Checked = false;
				}
			}
			else
			{
				if (_GalviNorAccountHelper.IsDepartment)
				{
					this._CheckBox_UsePrefix.Enabled = true;
					this._CheckBox_UsePrefix.Checked = true;
				}
				else
				{
					this._CheckBox_UsePrefix.Enabled = false;
					this._CheckBox_UsePrefix.Checked = true;
				}
			}
		}

		private string _GetDepartmentPrefix()
		{
			// Returns the prefix attribute of the direct parent when that parent is or inherits
			// from a department, otherwise an empty string.
			string sDepartmentAddressPrefix = string.Empty;
			IObjectHolder hParent = this.ObjectHolder.Parent;
			if (this.ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(
				hParent.CategoryId,
				Department.Category.OID))
			{
				IObjectPropertyHolder pPrefix = hParent[ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag];
				if (pPrefix != null && pPrefix.Exists)
				{
					sDepartmentAddressPrefix = pPrefix.StringValue;
				}
			}
			return sDepartmentAddressPrefix;
		}

		private string _GetPrefix(Boolean isLoad)
		{
			// Если префикс в контроле был изменён в процессе, то возвращаем Это значение даже если не сохранять данные в БД
			if (!string.IsNullOrEmpty(_InitializePrefixAddressValue))
			{
				return this._InitializePrefixAddressValue;
			}

			// Lookup order: the loaded prefix, then the object's own non-blank prefix attribute,
			// then a category-specific rule. With isLoad false, a department with no address gets
			// its parent's prefix, or an address generated at OU level from the parent address and
			// the cleaned department name.
			if (!this.IsGalviNorAccountHelperValid)
			{
				return string.Empty;
			}
			if (_GalviNorAccountHelper.ObjectHolder[ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].Exists &&
				!String.IsNullOrWhiteSpace(_GalviNorAccountHelper.ObjectHolder[ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].StringValue))
			{
				return _GalviNorAccountHelper.ObjectHolder[ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].StringValue;
			}
			else
			{
				// НАСТОЯЩИЙ ЖИТЕЛЬ ДЕПАРТАМЕНТА

				if (_GalviNorAccountHelper.IsDepartment)
				{
					if (!isLoad && String.IsNullOrEmpty(_GalviNorAccountHelper.AccountAddress.Address))
					{
						string sDepartmentAddressPrefix = this._GetDepartmentPrefix();
						if(!string.IsNullOrWhiteSpace(sDepartmentAddressPrefix))
						{
							return sDepartmentAddressPrefix;
						}
						else
						{
							string name = this._GetDepartmentName();
							if (name != null)
							{
								name = this._GalviNorAccountHelper.AccountManager.MakeValidGalviNorAccountName(name);
							}
							return GalviNorAddressBuilder.CombaineMaxLevel(this._GalviNorAccountHelper.AccountAddress.ParentAddress, name, RouteLevel.OU);
						}
					}
					return _GalviNorAccountHelper.AccountAddress.Address;
				}
				else
				{
					/* НЕ ДЕПАРТАМЕНТ */
					DS.OID targetObjectOID = OID.Unspecified;

					if (_EmployeePropertiesControl != null)
					{
						targetObjectOID = _EmployeePropertiesControl.DepartmentOID;
					}

					if (OID.IsEmptyOrUnspecified(targetObjectOID))
					{
						IObjectPropertyHolder departmentProperty = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag];
						if (departmentProperty.Exists)
						{
							targetObjectOID = departmentProperty.OID;
						}
					}

					if (!OID.IsEmptyOrUnspecified(targetObjectOID))
					{
						// Walks up through department ACL parents, at most 11 objects, returning
						// the first prefix attribute found. It stops at the first parent that is
						// not a department.
						for (Int32 i = 0; i <= 10; i++)
						{
							using (IObjectHolder departmentObjectHolder = this.ObjectHolder.Session.OpenObject(targetObjectOID))
							{
								if (departmentObjectHolder[ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].Exists)
								{
									return departmentObjectHolder[ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag].StringValue;
								}
								if (departmentObjectHolder.ACLParent.Category.IsOrInheritedFrom(Department.Category.OID))
								{
									targetObjectOID = departmentObjectHolder.ACLParent.Id;
								}
								else
								{
									break;
								}
							}
						}
					}
				}
			}
			return string.Empty;
		}

		#endregion

		#endregion

		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);
			// Sibling forms are looked up by fixed unique names. Any of them may be missing, which
			// is why every later use of these fields checks for null first.
			this._MyFormView = inplaceFormView;
			this._UserPropertiesControl = base.FindInplaceForm<IUserPropertiesControl>("{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}", out this._UserPropertiesControlView);
			this._DepartmentPropertyControl = base.FindInplaceForm<IDepartmentPropertyControl>("{D2810844-EA19-4398-B2DB-F435A13786DE}", out this._DepartmentPropertyControlView);
			this._CommonPropertyControl = base.FindInplaceForm<ICommonPropertyControl>(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human.Forms.Common.UniqueName, out this._CommonPropertyControlView);
			this._ContactsPropertyControl = base.FindInplaceForm<IContactsPropertyControl>(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human.Forms.Contacts.UniqueName, out this._ContactsPropertyControlView);
			this._EmployeePropertiesControl = base.FindInplaceForm<IEmployeePropertiesControl>(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Forms.Employee.UniqueName, out this._EmployeePropertiesControlView);
			this._AddressPropertiesControl = base.FindInplaceForm<IAddressPropertiesControl>(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address.AddressPropertiesControl.UniqueName, out this._AddressPropertiesControlView);
			this._ActingActorsControl = base.FindInplaceForm<IActingActors>(ActingActors.UniqueName, out this._ActingActorsControlView);

			if (this._AddressPropertiesControl != null)
			{
                this._AddressPropertiesControl.PostalAdressCheckBox.CheckedChanged += new EventHandler(PostalAdressCheckBox_CheckedChanged);
			}
		}

		/// <summary>
		/// Mirrors the postal-address checkbox of the address page: when checked, its five address
		/// fields are marked with the SyncInfo text; when unchecked the marks are removed. Import
		/// checks the box before filling the fields.
		/// </summary>
		private void PostalAdressCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (this._AddressPropertiesControl.PostalAdressCheckBox.Checked)
			{
				this._ControlMarker.AddControl(this._AddressPropertiesControl.LocalityTextBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._AddressPropertiesControl.CountryComboBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._AddressPropertiesControl.PostalCodeTextBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._AddressPropertiesControl.RegionTextBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._AddressPropertiesControl.StreetTextBox, Resource.SyncInfo);
			}
			else
			{
				this._ControlMarker.RemoveControl(this._AddressPropertiesControl.LocalityTextBox);
				this._ControlMarker.RemoveControl(this._AddressPropertiesControl.CountryComboBox);
				this._ControlMarker.RemoveControl(this._AddressPropertiesControl.PostalCodeTextBox);
				this._ControlMarker.RemoveControl(this._AddressPropertiesControl.RegionTextBox);
				this._ControlMarker.RemoveControl(this._AddressPropertiesControl.StreetTextBox);
			}
		}

		/// <summary>
		/// Marks the sibling fields that import fills (names, phone, department, job, organization
		/// and room) with the SyncInfo text. Only forms found in InstallInContainerComplete are
		/// marked.
		/// </summary>
		private void _MarkControls()
		{
			if (this._UserPropertiesControl != null)
			{
				this._ControlMarker.AddControl(this._UserPropertiesControl.DisplayNameTextBox, Resource.SyncInfo);
			}
			if (this._CommonPropertyControl != null)
			{
				this._ControlMarker.AddControl(this._CommonPropertyControl.FirstNameTextBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._CommonPropertyControl.LastNameTextBox, Resource.SyncInfo);
			}
			if (this._ContactsPropertyControl != null)
			{
				this._ControlMarker.AddControl(this._ContactsPropertyControl.WorkPhoneTextBox, Resource.SyncInfo);
			}
			if (this._EmployeePropertiesControl != null)
			{
				this._ControlMarker.AddControl(this._EmployeePropertiesControl.DepartmentTextBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._EmployeePropertiesControl.JobPositionComboBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._EmployeePropertiesControl.OrganizationTextBox, Resource.SyncInfo);
				this._ControlMarker.AddControl(this._EmployeePropertiesControl.RoomTextBox, Resource.SyncInfo);
			}
		}

		/// <summary>
		/// Если text - новое имя, то добавляет его в GalviNorAccountComboBox.Items
		/// </summary>
		private void _SetGalviNorAccountComboBoxText(string text)
		{
			// An empty or null text is not added to the list but is still assigned, which clears
			// the box. The Equals check is a plain case-sensitive string comparison, so "Box" and
			// "box" become two items.
			if (!string.IsNullOrEmpty(text))
			{
				bool exists = false;
				foreach (object item in _GalviNorAccountComboBox.Items)
				{
					if (item != null && item.Equals(text))
					{
						exists = true;
						break;
					}
				}

				if (!exists)
				{
					_GalviNorAccountComboBox.Items.Add(text);
				}
			}

			_GalviNorAccountComboBox.Text = text;
		}

		/// <summary>
		/// Decides whether saving would create a new account. It answers "not new" when existing
		/// address OIDs are known or the account checkbox is disabled or unchecked. Otherwise the
		/// typed name is new unless the server lists it, so an empty name also counts as new.
		/// </summary>
		private bool _IsNew()
		{
			/* не новая, если учётка уже есть */
			if (
					(_ExistingAddressOIDs != null && _ExistingAddressOIDs.Length != 0)
					||
					(!_UseGalviNorForAccountCheckBox.Enabled || !_UseGalviNorForAccountCheckBox.Checked)
				)
			{
				return false;
			}
			/* если учётка работает в контейнере -- но её ещё нету == новая */
			string accountName = _GalviNorAccountComboBox.Text;
			return !_DoesGalviNorAccountExist(accountName);
		}

		/// <summary>
		/// Comparison ignores case using invariant culture. The name list is fetched once and
		/// reused until it is invalidated.
		/// </summary>
		private bool _DoesGalviNorAccountExist(string accountName)
		{
			this._EnsureAccountNamesAreRetreived();

			foreach (string name in _AccountNames)
			{
				if (String.Equals(name, accountName, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		private void _SuspendUpdateState()
		{
			_UpdateStateSuspensionCounter++;
		}

		/// <summary>
		/// Each resume must match exactly one suspend. At depth zero a pending update runs once and
		/// the flag is cleared.
		/// </summary>
		private void _ResumeUpdateState()
		{
			_UpdateStateSuspensionCounter--;

			if (_UpdateStateSuspensionCounter == 0 && _SuspendedStateUpdatePending)
			{
				_UpdateState();
				_SuspendedStateUpdatePending = false;
			}
		}

		/// <summary>
		/// An inactive page never blocks saving. An active page with the account checkbox checked
		/// and a blank name throws instead of returning false, so the caller receives the
		/// InvalidBoxName message.
		/// </summary>
		protected override Boolean SaveAllowed
		{
			get
			{
				if (!Activated)
				{
					return true;
				}
				if (_UseGalviNorForAccountCheckBox.Checked && string.IsNullOrEmpty(_GalviNorAccountComboBox.Text.Trim()))
				{
					throw new Exception(Resource.InvalidBoxName);
				}
				return base.SaveAllowed;
			}
		}

		private void _UpdateState()
		{
			// While suspended, only the request is recorded and RaiseDirtyChanged at the end is
			// skipped as well.
			if (_UpdateStateSuspensionCounter != 0)
			{
				_SuspendedStateUpdatePending = true;
				return;
			}
			if (_InUpdateState)
			{
				return;
			}

			_InUpdateState = true;
			try
			{
				// An activation error does not stop the pass; it only decides the final icon and
				// message below.
				bool invalidGalviNorAccountHelper = this._ActivationErrorDescription != null;

				if (_GalviNorAccountHelper.IsDepartment)
				{
					if (IsNew)
					{
						this._UseGalviNorForAccountCheckBox.Enabled = this._CheckBox_UsePrefix.Checked;
					}
					else
					{
						this._UseGalviNorForAccountCheckBox.Enabled = this._CheckBox_UsePrefix.Checked && !invalidGalviNorAccountHelper;
					}
				}

				string accountName = _GalviNorAccountComboBox.Text;

				// The account is handled only when its checkbox is both enabled and checked. This
				// single value drives the combo box, the do-not-deliver checkbox, the copy button
				// and the icon below.
				bool doProcessGalviNorAccount = _UseGalviNorForAccountCheckBox.Enabled && _UseGalviNorForAccountCheckBox.Checked;

				// Sub-address priority: the current prefix, then for non-departments the host
				// address minus its last level, then for an existing server account the address
				// that account reports.
				if (!string.IsNullOrEmpty(PrefixAddress))
				{
					_SubAddress = PrefixAddress;
				}
				if (string.IsNullOrEmpty(_SubAddress) && !this._GalviNorAccountHelper.IsDepartment)
				{
					_SubAddress = GalviNorAddressBuilder.AddressSubLastLevel(this._GalviNorAccountHelper.AccountManager.HostAddress);
				}

				// For an account that exists, the server address is read. An empty server address
				// is rebuilt from the host sub-address and the typed name; otherwise the
				// sub-address is the server address minus its last level.
				if (doProcessGalviNorAccount && !String.IsNullOrEmpty(accountName) && _DoesGalviNorAccountExist(accountName))
				{
					AccountInformation[] accounts = this._GalviNorAccountHelper.AccountManager.GetAccountInformation(new string[] { accountName }, AccountInformation.Fields.Address);
					if (accounts != null && accounts.Length != 0)
					{
						AccountInformation acc = accounts[0];
						if ((object)acc != null)
						{
							_FullAddress = acc.Address;
							if (string.IsNullOrEmpty(_FullAddress))
							{
								_SubAddress = GalviNorAddressBuilder.AddressSubLastLevel(this._GalviNorAccountHelper.AccountManager.HostAddress);
								_FullAddress = GalviNorAddressBuilder.Combaine(_SubAddress, this._GalviNorAccountComboBox.Text);
							}
							else
							{
								_SubAddress = GalviNorAddressBuilder.AddressSubLastLevel(this._FullAddress);
							}
						}
					}
				}

				// The address is reloaded before the messages below, so they describe what the
				// full address box now shows.
				this._ReloadAddress();

				this._DoNotReceiveAndDeliverMailCheckBox.Enabled = doProcessGalviNorAccount;

				if (doProcessGalviNorAccount)
				{
					FMAdeptState = TFMAdeptState.СамыйМодный;
					this._ButtonCopyToClipboard.Enabled = true;
					this._DoNotReceiveAndDeliverMailCheckBox.Checked = this._GalviNorAccountHelper.AccountAddress.DoNotReceiveAndDeliverMail;
				}
				else
				{
					FMAdeptState = TFMAdeptState.Выключенный;
					this._ButtonCopyToClipboard.Enabled = false;
				}

				// Message priority: an activation error, then a new account (empty-name hint or
				// "will be created"), then for an existing one an unknown name, then a locked
				// account. Each of the last two shows an action button that flips its flag and
				// re-runs this method.
				if (invalidGalviNorAccountHelper)
				{
					FMAdeptState = TFMAdeptState.Проблема;
					_FriendlyBlob.SetError(_ActivationErrorDescription);
				}
				else if (_IsNew())
				{
					FMAdeptState = TFMAdeptState.НовыйЧувак;
					if (string.IsNullOrEmpty(accountName))
					{
						_FriendlyBlob.SetInformation(Resource.EmptyBoxName);
					}
					else
					{
						_FriendlyBlob.SetInformation(string.Format(Resource.NewFMAccountWillBeCreatedDuringSaving, accountName));
					}
				}
				else
				{
					// The name is unknown although _IsNew said "not new", for example because
					// stored address OIDs exist. Without the create flag this is shown as a
					// problem with a create action; with it, as information with a cancel action.
					if (doProcessGalviNorAccount && (String.IsNullOrEmpty(accountName) || !_DoesGalviNorAccountExist(accountName)))
					{
						Blobby blobby = null;
						if (!this._DoCreateNotExistingGalviNorAccount)
						{
							FMAdeptState = TFMAdeptState.Проблема;
							if (string.IsNullOrEmpty(accountName))
							{
								_FriendlyBlob.ResetBlobby();
								_FriendlyBlob.SetInformation(Resource.EmptyBoxName);
							}
							else
							{
								blobby = new Blobby();
								blobby.Text = String.Format(Resource.FMAccountNotExist, accountName);
								blobby.ActionName = Resource.Create;
								blobby.Action = _CreateNonExistentGalviNorAccount;
								blobby.Category = BlobbyCategory.Warning;
							}
						}
						else
						{
							blobby = new Blobby();
							FMAdeptState = TFMAdeptState.СамыйМодный;
							blobby.Text = String.Format(Resource.FMAccountWillBeRecreatedDuringSaving, accountName);
							blobby.Category = BlobbyCategory.Information;
							blobby.ActionName = Resource.CancelCreation;
							blobby.Action = _CancelNonExistentGalviNorAccountCreation;
						}

						if (blobby != null)
						{
							_FriendlyBlob.CurrentBlobby = blobby;
						}
					}
					else if (doProcessGalviNorAccount && this._GalviNorAccountHelper.AccountManager.IsAccountLocked(accountName))
					{
						// A locked account shows an unlock action. After unlocking it shows an
						// informational message with a cancel action, because the unlock itself
						// happens only in SaveRoutine.
						Blobby blobby = new Blobby();
						if (!this._DoUnlockGalviNorAccount)
						{
							FMAdeptState = TFMAdeptState.Проблема;
							blobby.Text = String.Format(Resource.FMAccountIsLocked, accountName);
							blobby.Category = BlobbyCategory.Warning;
							blobby.ActionName = Resource.Unlock;
							blobby.Action = _UnlockGalviNorAccount;
						}
						else
						{
							FMAdeptState = TFMAdeptState.СамыйМодный;
							blobby.Text = String.Format(Resource.FMAccountWillBeUnlockedDuringSaving, accountName);
							blobby.Category = BlobbyCategory.Information;
							blobby.ActionName = Resource.CancelUnlocking;
							blobby.Action = _CancelGalviNorAccountUnlock;
						}
						_FriendlyBlob.CurrentBlobby = blobby;
					}
					else if (!_InErrorHandling)
					{
						// With no special case the message area is cleared, except while an error
						// is being shown.
						_FriendlyBlob.ResetBlobby();
					}
				}
				_GalviNorAccountComboBox.Enabled = doProcessGalviNorAccount;
				// Dirty state follows the activation error: true while one exists, false
				// otherwise.
				_SetDirty(invalidGalviNorAccountHelper);
			}
			catch (Exception e)
			{
				// A handled error is shown in the message area; an error that _HandleError refuses
				// (one raised during error handling) propagates.
				if (!_HandleError(e))
				{
					throw;
				}
			}
			finally
			{
				_InUpdateState = false;
			}
			// Runs after every pass that was not suspended, including one that handled an error,
			// so the container re-reads Dirty.
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// These four methods are the blobby actions set in _UpdateState. Each flips one flag and
		/// re-runs _UpdateState to swap the message.
		/// </summary>
		private void _CreateNonExistentGalviNorAccount()
		{
			_DoCreateNotExistingGalviNorAccount = true;
			_UpdateState();
		}

		private void _CancelNonExistentGalviNorAccountCreation()
		{
			_DoCreateNotExistingGalviNorAccount = false;
			_UpdateState();
		}

		private void _ResetGalviNorAccountAssociatedState()
		{
			_DoCreateNotExistingGalviNorAccount = false;
			_DoUnlockGalviNorAccount = false;
		}

		private void _UnlockGalviNorAccount()
		{
			_DoUnlockGalviNorAccount = true;
			_UpdateState();
		}

		private void _CancelGalviNorAccountUnlock()
		{
			_DoUnlockGalviNorAccount = false;
			_UpdateState();
		}

		/// <summary>
		/// Returns false only when already handling an error, which makes the caller rethrow.
		/// </summary>
		private bool _HandleError(Exception e)
		{
			if (_InErrorHandling)
			{
				return false;
			}
			_InErrorHandling = true;
			try
			{
				FMAdeptState = TFMAdeptState.Проблема;
				_FriendlyBlob.SetError(Resource.ErrorOccuredPrefix + Environment.NewLine + e.Message);
				// When called from _UpdateState's catch, _InUpdateState is still true, so this
				// inner call returns at once. From event handlers it re-runs the state with
				// _InErrorHandling set, so ResetBlobby does not erase the error. Failures of this
				// second pass are ignored.
				try
				{
					_UpdateState();
				}
				catch
				{
				}
			}
			finally
			{
				_InErrorHandling = false;
			}
			return true;
		}

		/// <summary>
		/// Deliberately empty override; state is kept until Shutdown.
		/// </summary>
		public override void Deactivate()
		{
		}

		/// <summary>
		/// The login typed on the user page wins over the stored login. The result is null when
		/// neither exists.
		/// </summary>
		private string _GetUserLogin()
		{
			string userLogin = null;
			if (this._UserPropertiesControl != null)
			{
				userLogin = this._UserPropertiesControl.LoginTextBox.Text;
			}
			if (String.IsNullOrEmpty(userLogin))
			{
				userLogin = this._TryGetProperty(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin);
			}

			return userLogin;
		}

		/// <summary>
		/// The department page's name is used only if that page has been activated. Otherwise, or
		/// when it is empty, the stored display name is used (null if absent).
		/// </summary>
		private string _GetDepartmentName()
		{
			string nameText = string.Empty;
			if (this._DepartmentPropertyControl != null && this._DepartmentPropertyControlView.WasActivated)
			{
				nameText = this._DepartmentPropertyControl.DisplayNameTextBox.Text;
			}
			if (string.IsNullOrEmpty(nameText))
			{
				nameText = this._TryGetProperty(PropertyTags.DisplayName);
			}

			return nameText;
		}

		/// <summary>
		/// Departments are proposed their name and everyone else their login. Either is passed
		/// through MakeValidGalviNorAccountName, except null, which is returned unchanged.
		/// </summary>
		private string _GetProposedGalviNorAccountNameForUser()
		{
			string userName = string.Empty;
			if (!this.IsGalviNorAccountHelperValid)
			{
				return userName;
			}
			if (this._GalviNorAccountHelper.IsDepartment)
			{
				userName = this._GetDepartmentName();
			}
			else
			{
				userName = this._GetUserLogin();
			}
			if (userName!=null)
			{
				userName = this._GalviNorAccountHelper.AccountManager.MakeValidGalviNorAccountName(userName);
			}
			
			return userName;
		}

		private string _GetUserDisplayName()
		{
			string userName = null;
			if (this._UserPropertiesControl != null)
			{
				userName = this._UserPropertiesControl.DisplayNameTextBox.Text;
			}
			if (String.IsNullOrEmpty(userName))
			{
				userName = this._TryGetProperty(PropertyTags.DisplayName);
			}
			if (String.IsNullOrEmpty(userName))
			{
				userName = _GetUserLogin();
			}

			return userName;
		}

		private string _GetUserDescription()
		{
			string userDescription = null;
			if (this._UserPropertiesControl != null)
			{
				userDescription = this._UserPropertiesControl.DescriptionTextBox.Text;
			}
			if (String.IsNullOrEmpty(userDescription))
			{
				userDescription = this._TryGetProperty(PropertyTags.Description);
			}
			return userDescription;
		}

		/// <summary>
		/// Returns null when the property does not exist, so callers can fall back with
		/// IsNullOrEmpty.
		/// </summary>
		private string _TryGetProperty(TPropertyTag tag)
		{
			IObjectPropertyHolder p = this.ObjectHolder[tag];
			if (!p.Exists)
			{
				return null;
			}
			return p.StringValue;
		}

		private void _UseGalviNorForAccountCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// _MakingNew still holds the previous state here, so the text proposed for a new
				// account is cleared on every toggle.
				if (_MakingNew)
				{
					_GalviNorAccountComboBox.Text = null;
				}

				_DoNotReceiveAndDeliverMailCheckBox.Enabled = _UseGalviNorForAccountCheckBox.Checked;

				if (this._UseGalviNorForAccountCheckBox.Checked)
				{
					if (this._ActingActorsControl != null && !this._ActingActorsControl.IsLinkedEmployeeExists)
					{
						this._ActingActorsControl.PrepareExternalModulesInterfaces();
					}
					// Checking the box recomputes whether the account is new and, if so, fills in
					// a proposed name.
					_MakingNew = _IsNew();
					if (_MakingNew)
					{
						_UpdateProposedAccountName();
					}
				}
				else
				{
					_MakingNew = false;
					// Unchecking also clears the gateway and do-not-deliver checkboxes, so no
					// gateway address or flag is saved for an account that is no longer used.
					_ProposedAccountName = null;
					/* В этом случае обязательно выключаем ипользование гейта для того чтобы не было потом запроса на сохранение учётки */
					this._UseSMTPGatewayAddress.Checked = false;
					this._DoNotReceiveAndDeliverMailCheckBox.Checked = false;
				}

				// A pending unlock is cancelled when the account is switched off.
				if (!this._UseGalviNorForAccountCheckBox.Checked && this._DoUnlockGalviNorAccount)
				{
					this._CancelGalviNorAccountUnlock();
				}

				// Order: edit button and address box first, then the prefix-dependent enabling,
				// then the message pass, and last the gateway checkbox, which reads the account
				// checkbox's final state.
				this._RefreshChoiceFullAddressButtonState();
				this._UpdateControlState();
				this._UpdateState();
				this._UpdateSMTPGateWayCkeckBoxState();
			}
			catch (Exception exc)
			{
				if (!this._HandleError(exc))
				{
					throw;
				}
			}
		}

		private void _UpdateProposedAccountName()
		{
			// An existing account name is never replaced with a proposal.
			if (_DoesGalviNorAccountExist(_GalviNorAccountComboBox.Text))
			{
				return;
			}
			string userLogin = this._GetUserLogin();
			// Unchanged login with text already present means the user may have edited the
			// proposal, so it is kept. Otherwise the proposal is rebuilt from the current login or
			// department name.
			if (userLogin == _UserLogin && !string.IsNullOrEmpty(_GalviNorAccountComboBox.Text))
			{
				return;
			}
			_UserLogin = userLogin;
			_ProposedAccountName = this._GetProposedGalviNorAccountNameForUser();
			_SetGalviNorAccountComboBoxText(_ProposedAccountName);
			// A proposal that matches an existing account is shown but not remembered, so the
			// drop-down does not add it as an extra entry.
			if (_DoesGalviNorAccountExist(_ProposedAccountName))
			{
				_ProposedAccountName = null;
			}
		}

		private void _EnsureAccountNamesAreRetreived()
		{
			if (this._AccountNames == null)
			{
				this._AccountNames = this._GalviNorAccountHelper.AccountManager.AccountNames;
			}
		}

		private void _InvalidateRetreivedAccountNames()
		{
			_AccountNames = null;
		}

		/// <summary>
		/// Each opening reloads account names from the server. The list is built as the union of
		/// the proposed name, the stored name and the server names, without duplicates, sorted, and
		/// the text typed before the reload is put back.
		/// </summary>
		private void _GalviNorAccountComboBox_DropDown(object sender, EventArgs e)
		{
			Cursor oldCurs = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				string currentComboBoxText = this._GalviNorAccountComboBox.Text;
				this._GalviNorAccountComboBox.BeginUpdate();
				try
				{
					this._GalviNorAccountComboBox.Items.Clear();
					this._InvalidateRetreivedAccountNames();
					this._EnsureAccountNamesAreRetreived();
					Dictionary<string, Object> boxNames = new Dictionary<string, object>();
					if (!String.IsNullOrEmpty(_ProposedAccountName))
					{
						boxNames[_ProposedAccountName] = null;
					}
					if (!String.IsNullOrEmpty(_ExistingAccountNameFromAddress))
					{
						boxNames[_ExistingAccountNameFromAddress] = null;
					}
					foreach (string accountName in this._AccountNames)
					{
						boxNames[accountName] = null;
					}
					string[] accountNames = Sets.GetKeyArray(boxNames);
					Array.Sort(accountNames);
					this._GalviNorAccountComboBox.Items.AddRange(accountNames);

					this._GalviNorAccountComboBox.Text = currentComboBoxText;
				}
				catch (Exception ex)
				{
					if (!this._HandleError(ex))
					{
						throw;
					}
				}
				finally
				{
					this._GalviNorAccountComboBox.EndUpdate();
				}
			}
			finally
			{
				this.Cursor = oldCurs;
			}
		}

		/* 
		 Если поменяли текст в выпадающем списке имён FM-ящиков, то менять параметры ящика и его представление ввиде адреса
		*/
		private void _UpdateBox()
		{
			// A changed name drops any pending create or unlock choice before the state is
			// recomputed, so a choice made for one account never carries over to another.
			_ResetGalviNorAccountAssociatedState();
			_UpdateState();
		}

		private void _GalviNorAccountComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
		}


		public override Boolean Dirty
		{
			get
			{
				if (!this.IsGalviNorAccountHelperValid)
				{
					return false;
				}

				if (!Activated)
				{
					return false;
				}
				if (!Enabled)
				{
					return false;
				}
				// Changed when any of these holds: the activation-error flag, a pending unlock, a
				// prefix different from the loaded one, a full address different from the stored
				// one (ignoring case), a different gateway email, or a different do-not-deliver
				// flag. Inactive, disabled or helper-less pages always report clean.
				return this._Dirty ||
                    _DoUnlockGalviNorAccount
                    ||
                    this.PrefixAddress != this._InitializePrefixAddressValue
                    || StringComparer.CurrentCultureIgnoreCase.Compare(this._TextBox_FullAddress.Address, this._GalviNorAccountHelper.AccountAddress.Address) != 0
                    || this._TextBox_Email.Text != this._GalviNorAccountHelper.AccountAddress.EmailAddress
                    || StringComparer.CurrentCultureIgnoreCase.Compare(this._TextBox_FullAddressDepartment.Address, this._InitializePrefixAddressValue) != 0
                    || this._DoNotReceiveAndDeliverMailCheckBox.Checked != this._GalviNorAccountHelper.AccountAddress.DoNotReceiveAndDeliverMail;
			}
		}

		/// <summary>
		/// Raises DirtyChanged only on an actual change of the flag.
		/// </summary>
		private void _SetDirty(bool dirty)
		{
			if (_Dirty == dirty)
			{
				return;
			}
			_Dirty = dirty;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Nothing is written unless Dirty reports a change and the helper is usable. Each step
		/// below uses hObject's session, and hObject.SaveChanges is called at the end.
		/// </summary>
		protected override void SaveRoutine()
		{
			if (!Dirty)
			{
				return;
			}
			if (!IsGalviNorAccountHelperValid)
			{
				return;
			}

            IObjectHolder hObject = ObjectHolder;
			// Using an account without a linked employee asks the acting-actors page to create one
			// during its own save.
			if (_UseGalviNorForAccountCheckBox.Checked && this._ActingActorsControl != null && !this._ActingActorsControl.IsLinkedEmployeeExists)
			{
				this._ActingActorsControl.NeedToCreateLinkedEmployee = true;
			}
			IObjectPropertyHolder pholderAddresses = hObject[ObjectWithAddresses.AddressHierarchyTag];
            DS.OID linkedAddress = OID.Unspecified;
            DS.OID holderWithLinkedAddress = OID.Unspecified;
			if (pholderAddresses != null && pholderAddresses.Exists)
			{
				DS.OID[] addressesOIDs = pholderAddresses.OIDs;

				// For each FM-category address: it becomes the holder, and its linked SMTP
				// address, if any, is recorded. The loop stops at the first FM address without a
				// link.
				for (int i = 0; i < addressesOIDs.Length; i++)
				{
					if (hObject.Session.CategoriesManager.IsObjectBelongToCategory(addressesOIDs[i], FMSchema.Address.Category.OID))
					{
						IPropertyValueHolder[][] nssEMAIL = hObject.Session.GetObjectsProperties(	
							new DS.OID[] { addressesOIDs[i] },
							new TPropertyTag[] { 
								Address.EmailAddressLinkedToGalviNorAddress
							}
							);
                        holderWithLinkedAddress = addressesOIDs[i];
						if(nssEMAIL == null || !nssEMAIL[0][0].Exists)
						{
							break;
						}
                        linkedAddress = nssEMAIL[0][0].Property.GetoidVal();
					}
				}
				if (_UseSMTPGatewayAddress.Checked)
				{
                    // With the gateway checked and no link, a new SMTP address object is created
                    // under the object's address hierarchy and linked from the FM address. With an
                    // existing link, only its email text is updated.
                    if (OID.IsEmptyOrUnspecified(linkedAddress))
                    {
                        List<ObjectProperty> props = new List<ObjectProperty>();
                        props.Add(ObjectPropertyBuilder.Create(Address.CategoryOID, PropertyTags.ObjectCategoryOID));
                        props.Add(ObjectPropertyBuilder.Create(_TextBox_Email.Text, Address.PR_EMAIL_ADDRESS));
                        props.Add(ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE));
                        linkedAddress = hObject.Session.ObjectDataManager.CreateObject(hObject.Id, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag, props.ToArray());
			            hObject.Session.ObjectDataManager.SetProperties(holderWithLinkedAddress,
				            ObjectPropertyBuilder.Create(linkedAddress, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.EmailAddressLinkedToGalviNorAddress));
                    }
                    else
                    {
			            hObject.Session.ObjectDataManager.SetProperties(linkedAddress,
				            ObjectPropertyBuilder.Create(_TextBox_Email.Text, Address.PR_EMAIL_ADDRESS));
                    }
				}
                else
                {
                    // With the gateway unchecked, an existing link is removed from the FM address
                    // and the SMTP address is removed from the hierarchy.
                    if (!OID.IsEmptyOrUnspecified(linkedAddress))
                    {
                        hObject.Session.ObjectDataManager.RemoveChild(holderWithLinkedAddress,
                        		Address.EmailAddressLinkedToGalviNorAddress, linkedAddress);
                        hObject.Session.ObjectDataManager.RemoveChild(hObject.Id, ObjectWithAddresses.AddressHierarchyTag, linkedAddress);
                    }
                }
			}
			if (_IsAddressChanged)
			{
				_GalviNorAccountHelper.AccountManager2.GetAddressLocationString(GalviNorAddressBuilder.AddressSubLastLevel(_TextBox_FullAddress.Address), true);
			}
			// The saver is not stored; all of its work goes through its constructor and the
			// objects passed to it. The full address is passed upper-cased.
			new GalviNorAccountPropertyControlDeferedSaver(hObject, _ActingActorsControl == null ? null : _ActingActorsControl.DeferredSaver, _GalviNorAccountHelper.AccountManager2, this._GalviNorAccountComboBox.Text, _TextBox_FullAddress.Address.ToUpper(), false, _GalviNorAccountHelper.AccountAddress.EmailAddress, this._TextBox_Email.Text);
			// A changed department prefix goes to a second saver for new departments (empty name,
			// flag true). For stored ones the account manager changes it directly, either on all
			// matching sub-objects or only on this object, using an empty old prefix.
			if (_GalviNorAccountHelper.IsDepartment && this.PrefixAddress != _InitializePrefixAddressValue)
			{
				if (IsNew)
				{
					new GalviNorAccountPropertyControlDeferedSaver(hObject, _ActingActorsControl == null ? null : _ActingActorsControl.DeferredSaver, _GalviNorAccountHelper.AccountManager2, string.Empty, this.PrefixAddress.ToUpper(), true, string.Empty, string.Empty);
				}
				else
				{
					_TextBox_FullAddressDepartment.Address = _TextBox_FullAddressDepartment.Address.ToUpper();
					DS.OID[] objectsWithMarcerZdeckiiMorr = null;
					if (this._AddressPrefixMustChangingForSubObjects)
					{
						objectsWithMarcerZdeckiiMorr = this._GetObjectsWithGalviNorAddressOIDs(this._InitializePrefixAddressValue);
					}
					if (objectsWithMarcerZdeckiiMorr != null && objectsWithMarcerZdeckiiMorr.Length != 0)
					{
						_GalviNorAccountHelper.AccountManager2.ChangeAddressPrefix(this._InitializePrefixAddressValue, this.PrefixAddress, objectsWithMarcerZdeckiiMorr);
					}
					else
					{
						_GalviNorAccountHelper.AccountManager2.ChangeAddressPrefix(string.Empty, this.PrefixAddress, new DS.OID[] { hObject.Id });
					}
				}
			}

			// Unlocking happens only now, after the address work, and the flag is cleared so the
			// next Dirty check does not repeat it.
			if (_DoUnlockGalviNorAccount)
			{
				_GalviNorAccountHelper.AccountManager.SetAccountLock(_GalviNorAccountComboBox.Text, false);
				_DoUnlockGalviNorAccount = false;
			}

			hObject.SaveChanges();
			base.SaveRoutine();
		}

		private DS.OID[] _GetObjectsWithGalviNorAddressOIDs(string prefix)
		{
		    // A dictionary with the OID comparer serves as a set, so OIDs reached both as
		    // sub-department and as this object are counted once.
		    Dictionary<DS.OID, object> allDepartmentsWithChildOIDs = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

            DS.OID[] children = this.ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { this.ObjectHolder.Id }, 
                				new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag }, default(DS.TableRestriction));

            for (Int32 i = 0; i < children.Length; i++)
            {
                allDepartmentsWithChildOIDs[children[i]] = null;
            }
            // Candidates: child departments, this object, and then every object whose department
            // property points at any of them.
            allDepartmentsWithChildOIDs[this.ObjectHolder.Id] = null;

            DS.OID[] parents = this.ObjectHolder.Session.ObjectDataManager.GetParents(Sets.GetKeyArray(allDepartmentsWithChildOIDs), 
                new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag }, default(DS.TableRestriction), true, false);

            for (Int32 i = 0; i < parents.Length; i++)
            {
                allDepartmentsWithChildOIDs[parents[i]] = null;
            }

            DS.OID[] departmentsWithChildOIDs = Sets.GetKeyArray(allDepartmentsWithChildOIDs);

			// Keeps candidates that have an FMAIL-type address whose email text equals the prefix,
			// or whose own prefix attribute equals it. Both text matches use the full-string and
			// ignore-case flags, and the result is a list of indices into
			// departmentsWithChildOIDs.
			Int32[] departmentsWithChildAddShort = this.ObjectHolder.Session.ObjectDataManager.RestrictObjects(departmentsWithChildOIDs,
				new TableRestrictionHelper(
					DS.resOR.ConstVal,
					new SubRestrictionHelper(ObjectWithAddresses.AddressHierarchyTag,
						new TableRestrictionHelper(
							DS.resAND.ConstVal,
							new ContentRestrictionHelper(Address.PR_ADDR_TYPE, "FMAIL", DS.flFullString.ConstVal),
							new ContentRestrictionHelper(Address.PR_EMAIL_ADDRESS, prefix, DS.flFullString.ConstVal + DS.flIgnoreCase.ConstVal)
						)
					),
					new ContentRestrictionHelper(ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag, prefix, DS.flFullString.ConstVal + DS.flIgnoreCase.ConstVal)
				).GetTableRestriction(), default(DS.SortOrderSet)
			);
			List<DS.OID> objects = new List<DS.OID>(departmentsWithChildAddShort.Length);
			for (Int32 i = 0; i < departmentsWithChildAddShort.Length; i++)
			{
				objects.Add(departmentsWithChildOIDs[departmentsWithChildAddShort[i]]);
			}

			return objects.ToArray();
		}

		private void _CreateAddress(string addrType, string addr, string displayName, string boxName)
		{
			if (!IsGalviNorAccountHelperValid)
			{
				return;
			}
			using (IObjectHolder pAddress = this.ObjectHolder.CreateObject(_GalviNorAccountHelper.AddressAttribute,
				_GalviNorAccountHelper.AddressCategory))
			{
				pAddress[FMSchema.Address.Attributes.BoxName.Tag].StringValue = boxName;
				pAddress[Address.PR_ADDR_TYPE].StringValue = addrType;
				pAddress[Address.PR_EMAIL_ADDRESS].StringValue = addr;
				pAddress[PropertyTags.DisplayName].StringValue = displayName;
				pAddress[FMSchema.Address.Attributes.LocationString.Tag].StringValue = this._AddressLocationString;
				pAddress.SaveChanges();
			}
		}


		/// <summary>
		/// After saving, the FM-category address found last in the hierarchy gets the
		/// do-not-deliver flag, but only if the flag changed and the account is in use. The loaded
		/// baseline is then refreshed so Dirty starts clean.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();

			if (!IsGalviNorAccountHelperValid)
			{
				return;
			}

            IObjectHolder hObject = ObjectHolder;

            IObjectPropertyHolder pholderAddresses = hObject[ObjectWithAddresses.AddressHierarchyTag];
            DS.OID linkedAddress = OID.Unspecified;
			if (pholderAddresses != null && pholderAddresses.Exists)
			{
				DS.OID[] addressesOIDs = pholderAddresses.OIDs;

				for (Int32 i = 0; i < addressesOIDs.Length; i++)
				{
					if (ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(addressesOIDs[i], FMSchema.Address.Category.OID))
					{
						IPropertyValueHolder[][] nssEMAIL = ObjectHolder.Session.GetObjectsProperties(	
							new DS.OID[] { addressesOIDs[i] },
							new TPropertyTag[] { 
								Address.EmailAddressLinkedToGalviNorAddress
							}
							);
                        linkedAddress = addressesOIDs[i];
					}
				}
			}
			if (_DoNotReceiveAndDeliverMailCheckBox.Checked != this._GalviNorAccountHelper.AccountAddress.DoNotReceiveAndDeliverMail && !OID.IsEmptyOrUnspecified(linkedAddress) && this._UseGalviNorForAccountCheckBox.Checked)
			{
               ObjectHolder.Session.ObjectDataManager.SetProperties(linkedAddress,
				    ObjectPropertyBuilder.Create(_DoNotReceiveAndDeliverMailCheckBox.Checked, FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag));
			}
			
			// Baseline refresh order: prefix flags, stored addresses, loaded prefix, prefix
			// checkbox, name cache, address controls, then one state pass and the dirty flag
			// cleared last.
			this._AddressPrefixMustChangingForSubObjects = false;
			this._AddressPrefixChangedByUser = false;

			this._GalviNorAccountHelper.AccountAddress.ReloadAddresses();
			_InitializePrefixAddressValue = this.PrefixAddress;
			this._UpdateUsePrefixCheckBoxState();
			this._InvalidateRetreivedAccountNames();
			this._InitializeAddressComponents();
			this._UpdateState();
			this._SetDirty(false);
		}

		private void _GalviNorAccountComboBox_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// A name containing disallowed characters is replaced with its cleaned form. That
		/// assignment raises this handler again, and the second run takes the else branch, which
		/// drops pending create or unlock choices and reloads the email.
		/// </summary>
		private void _GalviNorAccountComboBox_TextChanged(object sender, EventArgs e)
		{
			_PrepareImport();
			string galviNorAccountName;
			if (!_IsCorrectAccountName(_GalviNorAccountComboBox.Text, out galviNorAccountName))
			{
				this._GalviNorAccountComboBox.Text = galviNorAccountName;
				this._ReloadAddress();
			}
			else
			{
				this._UpdateBox();
				this._ReloadEmailAddress();
			}
		}

		/// <summary>
		/// The import button is usable only when the typed name exists on the server.
		/// </summary>
		private void _PrepareImport()
		{
			if (!IsGalviNorAccountHelperValid)
			{
				return;
			}
			bool enabled = _DoesGalviNorAccountExist(_GalviNorAccountComboBox.Text);
			this._ButtonImportData.Enabled = enabled;
		}

		private List<Char> InvalidFileNameChars
		{
			get
			{
				if (_InvalidFileNameChars == null)
				{
					_InvalidFileNameChars = new List<Char>();
					char[] ch = new char[] { ' ', ';', '^', '%', '(', ')', '\"', '\'', '.', '@' };
					this._InvalidFileNameChars.AddRange(ch);
					this._InvalidFileNameChars.AddRange(Path.GetInvalidFileNameChars());

				}

				return this._InvalidFileNameChars;
			}
		}

		private bool _IsCorrectAccountName(string galviNorAccountName, out string validGalviNorAccountName)
		{
			bool status = true;
			validGalviNorAccountName = string.Empty;
			// Each match is a run of letters, digits, '_' or '-' (other characters produce empty
			// matches). Joining all matches therefore removes every other character: "ab c" gives
			// "abc" and "a.b" gives "ab", and the method returns false with that cleaned name.
			string patternSearh = String.Format(".*?[0-9a-zA-Z_-]*");
			var test = Regex.Matches(galviNorAccountName, patternSearh, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
			if (test.Count != 0)
			{
				string curName = string.Empty;
				for (int i = 0; i < test.Count; i++)
				{
					curName += test[i].Value;
				}
				if (galviNorAccountName != curName)
				{
					validGalviNorAccountName = curName;
					status = false;
				}
			}
			else
			{
				status = false;
			}
			return status;
		}

		/// <summary>
		/// While a suspended state update is pending, gateway changes made by the load code do not
		/// regenerate the email.
		/// </summary>
		private void _UseSMTPGatewayAddress_CheckedChanged(object sender, EventArgs e)
		{
			if (this._SuspendedStateUpdatePending)
			{
				return;
			}
			this._ReloadEmailAddress();
		}

		public override bool CanSave
		{
			get
			{
				// Checks run in order and stop at the first failure, each setting an error icon: a
				// valid SMTP address when the gateway is used, then the box name, then the full
				// address. Only when all pass does the base class decide.
				this._ErrorProvider.Clear();
				if (this._UseSMTPGatewayAddress.Checked)
				{
					if (!EmailAddressValidator.IsValidSMTPAddress(this._TextBox_Email.Text))
					{
						_ErrorProvider.SetError(this._TextBox_Email, Resource.EMailAddressIncorrectly);
						_ErrorProvider.SetIconPadding(this._TextBox_Email, -24);
						return false;
					}
				}
				// For a department with a linked employee, the employee's OID counts as "self", so
				// the department's own account is not reported as taken.
				DS.OID currentEmployeeOID = this.CurrentEmployeeOID;

				DS.OID[] usersAndGroups = null;
				// Finds users and groups in the dictionary that already have an address with this
				// box name.
				if (!String.IsNullOrEmpty(_GalviNorAccountComboBox.Text))
				{
                    usersAndGroups = this.ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID},
						new TPropertyTag[]{PropertyTags.ObjectCategoryOID},
						new TableRestrictionHelper(  DS.resOR.ConstVal,
									new SubRestrictionHelper(ObjectWithAddresses.AddressHierarchyTag,
										new TableRestrictionHelper(  DS.resAND.ConstVal,
											new PropertyRestrictionHelper(FMSchema.Address.Attributes.BoxName.Tag, this._GalviNorAccountComboBox.Text,DS.relopEQ.ConstVal)))
									).GetTableRestriction(),true, true);
				}

				if (usersAndGroups != null && usersAndGroups.Length != 0)
				{
					for (Int32 i = 0; i < usersAndGroups.Length; i++)
					{
						if (!OID.Equals(currentEmployeeOID, usersAndGroups[i]))
						{
							// A department with a linked employee that finds itself is also
							// exempt.
							if(OID.Equals(this.ObjectHolder.CategoryId, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID) && this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag].Exists && OID.Equals(this.ObjectHolder.Id,usersAndGroups[i]))
							{
								continue;
							}

							using (IObjectHolder ohCurrent = this.ObjectHolder.Session.OpenObject(usersAndGroups[i]))
							{
								_ErrorProvider.SetError(this._GalviNorAccountComboBox, string.Format(Resource.YouCantSelectThisBox, ohCurrent.DisplayName));
								_ErrorProvider.SetIconPadding(this._GalviNorAccountComboBox, -34);
								return false;
							}
						}
					}
				}

				// Same search by full address, excluding the current employee.
				if (!string.IsNullOrEmpty(this._TextBox_FullAddress.Address))
				{
					usersAndGroups = this.ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID },
						new TPropertyTag[] { PropertyTags.ObjectCategoryOID },
						new TableRestrictionHelper(DS.resOR.ConstVal,
									new SubRestrictionHelper(ObjectWithAddresses.AddressHierarchyTag,
										new TableRestrictionHelper(DS.resAND.ConstVal,
											new PropertyRestrictionHelper(Address.PR_EMAIL_ADDRESS, this._TextBox_FullAddress.Address, DS.relopEQ.ConstVal)))
									).GetTableRestriction(), true, true);
				}

				if (usersAndGroups != null && usersAndGroups.Length != 0)
				{
					for (Int32 i = 0; i < usersAndGroups.Length; i++)
					{
						if (!OID.Equals(currentEmployeeOID, usersAndGroups[i]))
						{
							using (IObjectHolder ohCurrent = this.ObjectHolder.Session.OpenObject(usersAndGroups[i]))
							{
								_ErrorProvider.SetError(this._TextBox_FullAddress, string.Format(Resource.YouCantSelectThisAddress, ohCurrent.DisplayName));
								_ErrorProvider.SetIconPadding(this._TextBox_FullAddress, -20);
								return false;
							}
						}
					}
				}

				return base.CanSave;
			}
		}

		/// <summary>
		/// A department with a linked employee stands for that employee here. Every other object
		/// stands for itself.
		/// </summary>
		public DS.OID CurrentEmployeeOID
		{
			get
			{
				if (this.ObjectHolder.Category.IsOrInheritedFrom(Department.Category.OID) && this.ObjectHolder[Department.Attributes.LinkedEmployee.Tag].Exists)
				{
					return this.ObjectHolder[Department.Attributes.LinkedEmployee.Tag].OID;
				}
				else
				{
					return this.ObjectHolder.Id;
				}
			}
		}

		/// <summary>
		/// With the gateway checked: an empty name clears the email, the stored email is kept when
		/// it belongs to the same account, and otherwise one is generated. A failed generation
		/// unchecks the gateway and shows the SaveFirst message. The box is enabled only while the
		/// gateway stays checked.
		/// </summary>
		private void _ReloadEmailAddress()
		{
			if (this._UseSMTPGatewayAddress.Checked)
			{
				if (string.IsNullOrEmpty(this._GalviNorAccountComboBox.Text))
				{
					this._TextBox_Email.Text = string.Empty;
				}
				else if (!String.IsNullOrEmpty(_GalviNorAccountHelper.AccountAddress.EmailAddress) && _GalviNorAccountHelper.AccountAddress.AccountName == _GalviNorAccountComboBox.Text)
				{
					this._TextBox_Email.Text = _GalviNorAccountHelper.AccountAddress.EmailAddress;
				}
				else
				{
					try
					{
						this._TextBox_Email.Text = _GalviNorAccountHelper.AccountManager2.GenerateEmailAddress(this._GalviNorAccountComboBox.Text);
					}
					catch
					{
						this._UseSMTPGatewayAddress.Checked = false;
						MessageBox.Show(Resource.SaveFirst, Resource.SaveFirstCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				if (this._UseSMTPGatewayAddress.Checked)
				{
					_TextBox_Email.Enabled = true;
				}
				else
				{
					_TextBox_Email.Enabled = false;
				}
			}
			else
			{
				this._TextBox_Email.Text = string.Empty;
				this._TextBox_Email.Enabled = false;
			}
		}

		/// <summary>
		/// Copies server account data into the sibling pages after a yes/no confirmation. Each page
		/// is activated first, and _CompareAndSet never overwrites a field with an empty value. Any
		/// exception is shown in an exception form.
		/// </summary>
		private void _ButtonImportData_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show(Resource.ImportMsg, this.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					return;
				}
				using (new SystemWaitCursor())
				{
					AccountInformation[] accounts = this._GalviNorAccountHelper.AccountManager.GetAccountInformation(new string[] { this._GalviNorAccountComboBox.Text }, AccountInformation.Fields.All);
					if (accounts == null || accounts.Length == 0 || (object)accounts[0] == null)
					{
						return;
					}

					AccountInformation account = accounts[0];

					if (this._CommonPropertyControl != null && this._CommonPropertyControlView != null)
					{
						_EnsureActivation(this._CommonPropertyControlView);
						_CompareAndSet(this._CommonPropertyControl.FirstNameTextBox, account.FirstName);
						_CompareAndSet(this._CommonPropertyControl.LastNameTextBox, account.SurName);
					}
					if (this._UserPropertiesControl != null && this._UserPropertiesControlView != null)
					{
						_EnsureActivation(this._UserPropertiesControlView);
						_CompareAndSet(this._UserPropertiesControl.LoginTextBox, account.Name);
						_CompareAndSet(this._UserPropertiesControl.DisplayNameTextBox, account.DisplayName);
					}
					if (this._ContactsPropertyControl != null && this._ContactsPropertyControlView != null)
					{
						_EnsureActivation(this._ContactsPropertyControlView);
						_CompareAndSet(this._ContactsPropertyControl.WorkPhoneTextBox, account.Phone);
					}
					if (this._EmployeePropertiesControl != null && this._EmployeePropertiesControlView != null)
					{
						_EnsureActivation(this._EmployeePropertiesControlView);
						// The department is matched by display name. A missing or unmatched name
						// sets it to unspecified, which clears the employee's department.
						if (!String.IsNullOrEmpty(account.Department))
						{
							DS.OID departmentOID = this._FindDepartmentByName(account.Department);
							this._EmployeePropertiesControl.DepartmentOID = departmentOID;
						}
						else
						{
							this._EmployeePropertiesControl.DepartmentOID = OID.Unspecified;
						}
						_CompareAndSet(this._EmployeePropertiesControl.JobPositionComboBox, account.Job);
						_CompareAndSet(this._EmployeePropertiesControl.RoomTextBox, account.Room);
					}
					if (this._AddressPropertiesControl != null && this._AddressPropertiesControlView != null)
					{
						_EnsureActivation(this._AddressPropertiesControlView);
						// The postal-address box is checked before filling, so its handler marks
						// the fields that follow.
						this._AddressPropertiesControl.PostalAdressCheckBox.Checked = true;
						this._AddressPropertiesControl.SetCountry(account.Country);
						_CompareAndSet(this._AddressPropertiesControl.LocalityTextBox, account.City);
						_CompareAndSet(this._AddressPropertiesControl.PostalCodeTextBox, account.PostIndex);
						_CompareAndSet(this._AddressPropertiesControl.RegionTextBox, account.Region);
						_CompareAndSet(this._AddressPropertiesControl.StreetTextBox, account.Street);
					}
					// Certificate IDs go into a case-insensitive set, so duplicates differing only
					// in case become one certificate.
					if (account.CertificateIDs != null && account.CertificateIDs.Length != 0)
					{
						Set<string> CertificateIDs = new Set<string>(StringComparer.InvariantCultureIgnoreCase);
						Sets.FillDictionary(CertificateIDs, account.CertificateIDs);
						IObjectPropertyHolder phCertificates = this.ObjectHolder[PropertyTags.Certificates];
						if (phCertificates != null && phCertificates.Attribute != null)//если можно создавать Сертификаты
						{
							//Удаляем имеющиеся сертификаты перед загрузкой указанных
							using (IObjectContainer oc = phCertificates.OpenChildrenObjectsContainer())
							{
								oc.ReSetFetchedAttributes(new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Attributes.ID.Tag });
								IObjectHolder[] objHolders = oc.QueryObjects(0, false);
								if (objHolders != null)
								{
									OIDSet certsForDelition = new OIDSet();
									for (int i = 0; i < objHolders.Length; i++)
									{
										if (objHolders[i].Category != null && objHolders[i].Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Category.OID))
										{
											certsForDelition.Add(objHolders[i].Id);
										}
									}
									if (certsForDelition.Count != 0)
									{
										// Existing certificates are removed before the new ones
										// are added. A new object removes them through its holder,
										// a stored one through the data manager on the server.
										if(this.IsNew)
										{
											this.ObjectHolder.RemoveObjects(phCertificates.Attribute, certsForDelition.ToArray());
										}
										else
										{
											this.ObjectHolder.Session.ObjectDataManager.RemoveChildren(
												this.ObjectHolder.Id,
												Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.Certificates,
												certsForDelition.ToArray()
												);
										}
									}
								}
							}
							// Each ID becomes a new certificate object whose ID and display name
							// are both set to the ID text.
							if (CertificateIDs.Count != 0)
							{
								ICategoryDescriptionHolder[] categories = this.ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Category.OID });
								if (categories != null && categories.Length != 0 && categories[0] != null)
								{
									foreach (KeyValuePair<string, Object> cert in CertificateIDs)
									{
										using (IObjectHolder ohNew = this.ObjectHolder.CreateObject(phCertificates.Attribute, categories[0]))
										{
											IObjectPropertyHolder iphCertIdentefier = ohNew[Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Attributes.ID.Tag];
											if (iphCertIdentefier != null)
											{
												iphCertIdentefier.StringValue = cert.Key;
											}
											iphCertIdentefier = ohNew[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
											if (iphCertIdentefier != null)
											{
												iphCertIdentefier.StringValue = cert.Key;
											}
											ohNew.SaveChanges();
										}
									}
								}
							}
						}

						// The certificates page is reloaded so the replaced list is shown at once.
						IObjectContainerInplaceForm certificatesControl = this.FindInplaceForm<IObjectContainerInplaceForm>("JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.System.Data.Encryption.Object with certificates\\Certificates");
						if (certificatesControl != null)
						{
							certificatesControl.Reload();
							certificatesControl.ObjectContainerView.Reload();
						}
					}
				}
				MessageBox.Show(Resource.ImportSuccess, this.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, this.MessageBoxCaption);
			}
		}

		/// <summary>
		/// Searches only the direct children of the department dictionary and returns the first
		/// display name equal to the given name (case-sensitive, culture-aware compare), or
		/// unspecified when none matches.
		/// </summary>
		private DS.OID _FindDepartmentByName(string name)
		{
			DS.OID[] children = this.ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID }, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.Departments.Tag }, default(DS.TableRestriction));
			if (children == null || children.Length == 0)
			{
				return OID.Unspecified;
			}
			IPropertyValueHolder[][] childrenData = this.ObjectHolder.Session.GetObjectsProperties(children, new TPropertyTag[] { PropertyTags.DisplayName });
			for (Int32 i = 0; i < childrenData.Length; i++)
			{
				if (childrenData[i][0].Exists)
				{
					if (string.Compare(childrenData[i][0].Property.GetstrVal(), name) == 0)
					{
						return children[i];
					}
				}
			}
			return OID.Unspecified;
		}

		/// <summary>
		/// A page that was never activated is activated and deactivated once, so its controls have
		/// gone through activation before import writes into them. This page is reactivated
		/// afterwards even if that fails.
		/// </summary>
		private void _EnsureActivation(IInplaceFormView formView)
		{
			if (formView.WasActivated)
			{
				return;
			}
			try
			{
				formView.InplaceForm.Activate();
				formView.InplaceForm.Deactivate();
			}
			finally
			{
				_MyFormView.InplaceForm.Activate();
			}
		}

		/// <summary>
		/// Empty or null values are skipped, so import never blanks an existing field.
		/// </summary>
		private void _CompareAndSet(Control control, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			control.Text = value;
		}

		private void _Button_ChoicePrefixAddress_Click(object sender, EventArgs e)
		{
			using (new SystemWaitCursor())
			{
				using (GalviNorAddress.SelectGalviNorAddressDialog selectDialog = new GalviNorAddress.SelectGalviNorAddressDialog(this.ObjectHolder.Session))
				{
					selectDialog.DefaultCreateName = this._GetDepartmentName();
					selectDialog.SelectionLocationString = this._PrefixLoacationString;
					if (selectDialog.ShowDialog() == DialogResult.OK)
					{
						GalviNorAddressBuilder before = new GalviNorAddressBuilder(_InitializePrefixAddressValue);
						GalviNorAddressBuilder now = new GalviNorAddressBuilder(selectDialog.Address);
						if (!String.IsNullOrEmpty(_InitializePrefixAddressValue) && before.LastRoutLevel != now.LastRoutLevel)
						{
							MessageBox.Show(Resource.ChangingLevelWarning, selectDialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}

						_AddressPrefixChangedByUser = true;
						bool hasSubDepartments = _GetSubDepartmentsCount() != 0;
						bool hasEmployees = _GetEmployeesInThisDepartmentCount() != 0;
						if (hasSubDepartments && hasEmployees && !String.IsNullOrEmpty(_InitializePrefixAddressValue) &&
							MessageBox.Show(Resource.ChangeAddressForAll, selectDialog.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
						{
							_AddressPrefixMustChangingForSubObjects = true;
						}
						this.PrefixAddress = selectDialog.Address;
						this._PrefixLoacationString = selectDialog.SelectionLocationString;
						_SubAddress = PrefixAddress;
						this._ReloadAddress();
						RaiseDirtyChanged(EventArgs.Empty);
					}
				}
			}
		}

		private int _GetSubDepartmentsCount()
		{
			if (this.IsNew)
			{
				return 0;
			}
			return this.ObjectHolder.Session.ObjectDataManager.GetChildrenCount(this.ObjectHolder.Id, Department.Attributes.Departments.Tag, default(DS.TableRestriction));
		}

		/// <summary>
		/// For a new object no query is made and 0 is returned. Otherwise it counts objects whose
		/// department property points here.
		/// </summary>
		private int _GetEmployeesInThisDepartmentCount()
		{
			if (this.IsNew)
			{
				return 0;
			}
			Int32[] employesCount = this.ObjectHolder.Session.ObjectDataManager.GetParentsCount(new[] { this.ObjectHolder.Id }, new[] { Employee.Attributes.Department.Tag }, true);
			if (employesCount == null || employesCount.Length < 1)
			{
				return 0;
			}
			return employesCount[0];
		}

		/// <summary>
		/// Toggling the prefix recomputes it. For a stored department that is checked, the loaded
		/// prefix is restored, or the computed one is used when none was loaded, together with its
		/// location string. The level menu is then rebuilt to match.
		/// </summary>
		private void _CheckBox_UsePrefix_CheckedChanged(object sender, EventArgs e)
		{
			if (!IsGalviNorAccountHelperValid)
			{
				return;
			}

			// Префикс - выбрана | снята 

			this._UpdateControlState();

			this._UpdateDepartmentAddressPrefix();

			// если существующий департамент 
			if (_CheckBox_UsePrefix.Checked && !this.IsNew)
			{
				if (!String.IsNullOrEmpty(_InitializePrefixAddressValue))
				{
					PrefixAddress = _InitializePrefixAddressValue;
					_PrefixLoacationString = _GalviNorAccountHelper.AccountManager2.GetAddressLocationString(PrefixAddress, false);
				}
				else
				{
					PrefixAddress = this._GetPrefix(false);
					_PrefixLoacationString = _GalviNorAccountHelper.AccountManager2.GetAddressLocationString(GalviNorAddressBuilder.AddressSubLastLevel(this.PrefixAddress), false);
				}
			}

			_CreateContextMenuItem();
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Unchecked means no prefix. For departments, it is recomputed from stored data unless the
		/// user chose one, and its location string is read for the prefix without its last level.
		/// </summary>
		private void _UpdateDepartmentAddressPrefix()
		{
			if (!_CheckBox_UsePrefix.Checked)
			{
				PrefixAddress = string.Empty;
				return;
			}

			if (_GalviNorAccountHelper.IsDepartment)
			{
				if (_AddressPrefixChangedByUser)
				{
					return;
				}
				this.PrefixAddress = this._GetPrefix(false);
				this._PrefixLoacationString = this._GalviNorAccountHelper.AccountManager2.GetAddressLocationString(GalviNorAddressBuilder.AddressSubLastLevel(this.PrefixAddress), false);
			}
		}

		private void _Button_ChoiceFullAddress_Click(object sender, EventArgs e)
		{
			using (new SystemWaitCursor())
			{
				using (GalviNorAddress.SelectGalviNorAddressDialog selectDialog = new GalviNorAddress.SelectGalviNorAddressDialog(this.ObjectHolder.Session))
				{
					selectDialog.SelectionLocationString = this._AddressLocationString;
					if (selectDialog.ShowDialog() == DialogResult.OK)
					{
						this._SubAddress = selectDialog.Address;
						this._AddressLocationString = selectDialog.SelectionLocationString;
					}
				}
			}
			this._ReloadAddress();
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Toggles the full-address box between read-only (red pen) and editable (grey pen).
		/// Unlocking marks the address as changed, and that mark is not cleared when the box is
		/// locked again.
		/// </summary>
		private void _Button_EditAddress_Click(object sender, EventArgs e)
		{
			this._TextBox_FullAddress.ReadOnly = !this._TextBox_FullAddress.ReadOnly;
			if (this._TextBox_FullAddress.ReadOnly)
			{
				_Button_EditAddress.Image = Resource.pen_red_16x16;
			}
			else
			{
				_Button_EditAddress.Image = Resource.pen_grey_16x16;
				this._IsAddressChanged = true;
			}
		}

		private void _TextBox_FullAddress_TextChanged(object sender, EventArgs e)
		{
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		private void _TextBox_Email_TextChanged(object sender, EventArgs e)
		{
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The gateway checkbox, its picture and the email box are shown only when the helper
		/// reports SMTP support. The checkbox is usable only while the account checkbox is checked.
		/// </summary>
		private void _UpdateSMTPGateWayCkeckBoxState()
		{
			this._UseSMTPGatewayAddress.Visible = this.pictureBox1.Visible = this._TextBox_Email.Visible = this._GalviNorAccountHelper.SMTPSupportEnabled;
			this._UseSMTPGatewayAddress.Enabled = this._UseGalviNorForAccountCheckBox.Checked;
		}

		/// <summary>
		/// Any edit of the prefix box becomes the new sub-address and rebuilds the full address.
		/// </summary>
		private void _TextBox_FullAddressDepartment_TextChanged(object sender, EventArgs e)
		{
			this._SubAddress = this.PrefixAddress;
			this._ReloadAddress();
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		protected override string[] StandardActionNamesToHide
		{
			get
			{
				// The standard delete-object action is hidden for this page.
				return new string[] { StandardActionNames.ActionDeleteObject };
			}
		}

		private void _ButtonCopyToClipboard_Click(object sender, EventArgs e)
		{
			try
			{
				// Nothing is copied for a blank address, and any exception from the clipboard call
				// is ignored.
				if (string.IsNullOrWhiteSpace(this._TextBox_FullAddress.Address))
				{
					return;
				}
				Clipboard.SetText(this._TextBox_FullAddress.Address);
			}
			catch (Exception)
			{
			}
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout. _TextBox_Email.TextChanged and _PrefixButton.Click are wired here once
		/// for the control's lifetime, unlike the handlers attached and detached by
		/// _AdviseOnControlsEvents and _UnadviseOnControlsEvents.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalviNorAccountPropertyControl));
			this._ErrorProviderInformation = new System.Windows.Forms.ErrorProvider(this.components);
			this._UseGalviNorForAccountCheckBox = new System.Windows.Forms.CheckBox();
			this._GalviNorAccountComboBox = new System.Windows.Forms.ComboBox();
			this._GalviNorPictureBox = new System.Windows.Forms.PictureBox();
			this._AccountPictureBox = new System.Windows.Forms.PictureBox();
			this._UseSMTPGatewayAddress = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._ButtonImportData = new System.Windows.Forms.Button();
			this._CheckBox_UsePrefix = new System.Windows.Forms.CheckBox();
			this._Button_EditAddress = new System.Windows.Forms.Button();
			this._ButtonCopyToClipboard = new System.Windows.Forms.Button();
			this._TextBox_Email = new System.Windows.Forms.TextBox();
			this._PrefixButton = new System.Windows.Forms.Button();
			this._FriendlyBlob = new SmoothRepresentation.FriendlyBlob.FriendlyBlob();
			this._TextBox_FullAddress = new GalviNorAddress.GalviNorAddressEditor();
			this._TextBox_FullAddressDepartment = new GalviNorAddress.GalviNorAddressEditor();
			this._DoNotReceiveAndDeliverMailCheckBox = new System.Windows.Forms.CheckBox();
			this._ErrorProviderFotOtherForms = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.InfoErrorProvider.InfoProvider(this.components);
			this._ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProviderInformation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._GalviNorPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._AccountPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProviderFotOtherForms)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _ErrorProviderInformation
			// 
			this._ErrorProviderInformation.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._ErrorProviderInformation.ContainerControl = this;
			resources.ApplyResources(this._ErrorProviderInformation, "_ErrorProviderInformation");
			// 
			// _UseGalviNorForAccountCheckBox
			// 
			resources.ApplyResources(this._UseGalviNorForAccountCheckBox, "_UseGalviNorForAccountCheckBox");
			this._UseGalviNorForAccountCheckBox.AutoEllipsis = true;
			this._ErrorProviderInformation.SetError(this._UseGalviNorForAccountCheckBox, resources.GetString("_UseGalviNorForAccountCheckBox.Error"));
			this._ErrorProvider.SetError(this._UseGalviNorForAccountCheckBox, resources.GetString("_UseGalviNorForAccountCheckBox.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._UseGalviNorForAccountCheckBox, resources.GetString("_UseGalviNorForAccountCheckBox.Error2"));
			this._ErrorProvider.SetIconAlignment(this._UseGalviNorForAccountCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseGalviNorForAccountCheckBox.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._UseGalviNorForAccountCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseGalviNorForAccountCheckBox.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._UseGalviNorForAccountCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseGalviNorForAccountCheckBox.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._UseGalviNorForAccountCheckBox, ((int)(resources.GetObject("_UseGalviNorForAccountCheckBox.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._UseGalviNorForAccountCheckBox, ((int)(resources.GetObject("_UseGalviNorForAccountCheckBox.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._UseGalviNorForAccountCheckBox, ((int)(resources.GetObject("_UseGalviNorForAccountCheckBox.IconPadding2"))));
			this._UseGalviNorForAccountCheckBox.Name = "_UseGalviNorForAccountCheckBox";
			this._ToolTip1.SetToolTip(this._UseGalviNorForAccountCheckBox, resources.GetString("_UseGalviNorForAccountCheckBox.ToolTip"));
			this._UseGalviNorForAccountCheckBox.UseVisualStyleBackColor = true;
			// 
			// _GalviNorAccountComboBox
			// 
			resources.ApplyResources(this._GalviNorAccountComboBox, "_GalviNorAccountComboBox");
			this._ErrorProvider.SetError(this._GalviNorAccountComboBox, resources.GetString("_GalviNorAccountComboBox.Error"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._GalviNorAccountComboBox, resources.GetString("_GalviNorAccountComboBox.Error1"));
			this._ErrorProviderInformation.SetError(this._GalviNorAccountComboBox, resources.GetString("_GalviNorAccountComboBox.Error2"));
			this._GalviNorAccountComboBox.FormattingEnabled = true;
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._GalviNorAccountComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GalviNorAccountComboBox.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._GalviNorAccountComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GalviNorAccountComboBox.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this._GalviNorAccountComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GalviNorAccountComboBox.IconAlignment2"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._GalviNorAccountComboBox, ((int)(resources.GetObject("_GalviNorAccountComboBox.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this._GalviNorAccountComboBox, ((int)(resources.GetObject("_GalviNorAccountComboBox.IconPadding1"))));
			this._ErrorProvider.SetIconPadding(this._GalviNorAccountComboBox, ((int)(resources.GetObject("_GalviNorAccountComboBox.IconPadding2"))));
			this._GalviNorAccountComboBox.Name = "_GalviNorAccountComboBox";
			this._ToolTip1.SetToolTip(this._GalviNorAccountComboBox, resources.GetString("_GalviNorAccountComboBox.ToolTip"));
			// 
			// _GalviNorPictureBox
			// 
			resources.ApplyResources(this._GalviNorPictureBox, "_GalviNorPictureBox");
			this._ErrorProvider.SetError(this._GalviNorPictureBox, resources.GetString("_GalviNorPictureBox.Error"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._GalviNorPictureBox, resources.GetString("_GalviNorPictureBox.Error1"));
			this._ErrorProviderInformation.SetError(this._GalviNorPictureBox, resources.GetString("_GalviNorPictureBox.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._GalviNorPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GalviNorPictureBox.IconAlignment"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._GalviNorPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GalviNorPictureBox.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this._GalviNorPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GalviNorPictureBox.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._GalviNorPictureBox, ((int)(resources.GetObject("_GalviNorPictureBox.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this._GalviNorPictureBox, ((int)(resources.GetObject("_GalviNorPictureBox.IconPadding1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._GalviNorPictureBox, ((int)(resources.GetObject("_GalviNorPictureBox.IconPadding2"))));
			this._GalviNorPictureBox.Image = Resource.galvinor_server;
			this._GalviNorPictureBox.Name = "_GalviNorPictureBox";
			this._GalviNorPictureBox.TabStop = false;
			this._ToolTip1.SetToolTip(this._GalviNorPictureBox, resources.GetString("_GalviNorPictureBox.ToolTip"));
			// 
			// _AccountPictureBox
			// 
			resources.ApplyResources(this._AccountPictureBox, "_AccountPictureBox");
			this._ErrorProvider.SetError(this._AccountPictureBox, resources.GetString("_AccountPictureBox.Error"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._AccountPictureBox, resources.GetString("_AccountPictureBox.Error1"));
			this._ErrorProviderInformation.SetError(this._AccountPictureBox, resources.GetString("_AccountPictureBox.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._AccountPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AccountPictureBox.IconAlignment"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._AccountPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AccountPictureBox.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this._AccountPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AccountPictureBox.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._AccountPictureBox, ((int)(resources.GetObject("_AccountPictureBox.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this._AccountPictureBox, ((int)(resources.GetObject("_AccountPictureBox.IconPadding1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._AccountPictureBox, ((int)(resources.GetObject("_AccountPictureBox.IconPadding2"))));
			this._AccountPictureBox.Image = Resource.FMAdeptMisterX;
			this._AccountPictureBox.Name = "_AccountPictureBox";
			this._AccountPictureBox.TabStop = false;
			this._ToolTip1.SetToolTip(this._AccountPictureBox, resources.GetString("_AccountPictureBox.ToolTip"));
			// 
			// _UseSMTPGatewayAddress
			// 
			resources.ApplyResources(this._UseSMTPGatewayAddress, "_UseSMTPGatewayAddress");
			this._ErrorProviderInformation.SetError(this._UseSMTPGatewayAddress, resources.GetString("_UseSMTPGatewayAddress.Error"));
			this._ErrorProvider.SetError(this._UseSMTPGatewayAddress, resources.GetString("_UseSMTPGatewayAddress.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._UseSMTPGatewayAddress, resources.GetString("_UseSMTPGatewayAddress.Error2"));
			this._ErrorProvider.SetIconAlignment(this._UseSMTPGatewayAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseSMTPGatewayAddress.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._UseSMTPGatewayAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseSMTPGatewayAddress.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._UseSMTPGatewayAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_UseSMTPGatewayAddress.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._UseSMTPGatewayAddress, ((int)(resources.GetObject("_UseSMTPGatewayAddress.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._UseSMTPGatewayAddress, ((int)(resources.GetObject("_UseSMTPGatewayAddress.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._UseSMTPGatewayAddress, ((int)(resources.GetObject("_UseSMTPGatewayAddress.IconPadding2"))));
			this._UseSMTPGatewayAddress.Name = "_UseSMTPGatewayAddress";
			this._ToolTip1.SetToolTip(this._UseSMTPGatewayAddress, resources.GetString("_UseSMTPGatewayAddress.ToolTip"));
			this._UseSMTPGatewayAddress.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this._ErrorProvider.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this.pictureBox1, resources.GetString("pictureBox1.Error1"));
			this._ErrorProviderInformation.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding2"))));
			this.pictureBox1.Image = Resource.xfmail;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this._ToolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
			// 
			// _ButtonImportData
			// 
			resources.ApplyResources(this._ButtonImportData, "_ButtonImportData");
			this._ErrorProvider.SetError(this._ButtonImportData, resources.GetString("_ButtonImportData.Error"));
			this._ErrorProviderInformation.SetError(this._ButtonImportData, resources.GetString("_ButtonImportData.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._ButtonImportData, resources.GetString("_ButtonImportData.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._ButtonImportData, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonImportData.IconAlignment"))));
			this._ErrorProvider.SetIconAlignment(this._ButtonImportData, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonImportData.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._ButtonImportData, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonImportData.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._ButtonImportData, ((int)(resources.GetObject("_ButtonImportData.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._ButtonImportData, ((int)(resources.GetObject("_ButtonImportData.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._ButtonImportData, ((int)(resources.GetObject("_ButtonImportData.IconPadding2"))));
			this._ButtonImportData.Name = "_ButtonImportData";
			this._ToolTip1.SetToolTip(this._ButtonImportData, resources.GetString("_ButtonImportData.ToolTip"));
			this._ButtonImportData.UseVisualStyleBackColor = true;
			// 
			// _CheckBox_UsePrefix
			// 
			resources.ApplyResources(this._CheckBox_UsePrefix, "_CheckBox_UsePrefix");
			this._ErrorProviderInformation.SetError(this._CheckBox_UsePrefix, resources.GetString("_CheckBox_UsePrefix.Error"));
			this._ErrorProvider.SetError(this._CheckBox_UsePrefix, resources.GetString("_CheckBox_UsePrefix.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._CheckBox_UsePrefix, resources.GetString("_CheckBox_UsePrefix.Error2"));
			this._ErrorProvider.SetIconAlignment(this._CheckBox_UsePrefix, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox_UsePrefix.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._CheckBox_UsePrefix, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox_UsePrefix.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._CheckBox_UsePrefix, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox_UsePrefix.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._CheckBox_UsePrefix, ((int)(resources.GetObject("_CheckBox_UsePrefix.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._CheckBox_UsePrefix, ((int)(resources.GetObject("_CheckBox_UsePrefix.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._CheckBox_UsePrefix, ((int)(resources.GetObject("_CheckBox_UsePrefix.IconPadding2"))));
			this._CheckBox_UsePrefix.Name = "_CheckBox_UsePrefix";
			this._ToolTip1.SetToolTip(this._CheckBox_UsePrefix, resources.GetString("_CheckBox_UsePrefix.ToolTip"));
			this._CheckBox_UsePrefix.UseVisualStyleBackColor = true;
			// 
			// _Button_EditAddress
			// 
			resources.ApplyResources(this._Button_EditAddress, "_Button_EditAddress");
			this._ErrorProvider.SetError(this._Button_EditAddress, resources.GetString("_Button_EditAddress.Error"));
			this._ErrorProviderInformation.SetError(this._Button_EditAddress, resources.GetString("_Button_EditAddress.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._Button_EditAddress, resources.GetString("_Button_EditAddress.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._Button_EditAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_EditAddress.IconAlignment"))));
			this._ErrorProvider.SetIconAlignment(this._Button_EditAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_EditAddress.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._Button_EditAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Button_EditAddress.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._Button_EditAddress, ((int)(resources.GetObject("_Button_EditAddress.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._Button_EditAddress, ((int)(resources.GetObject("_Button_EditAddress.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._Button_EditAddress, ((int)(resources.GetObject("_Button_EditAddress.IconPadding2"))));
			this._Button_EditAddress.Image = Resource.pen_red_16x16;
			this._Button_EditAddress.Name = "_Button_EditAddress";
			this._ToolTip1.SetToolTip(this._Button_EditAddress, resources.GetString("_Button_EditAddress.ToolTip"));
			this._Button_EditAddress.UseVisualStyleBackColor = true;
			// 
			// _ButtonCopyToClipboard
			// 
			resources.ApplyResources(this._ButtonCopyToClipboard, "_ButtonCopyToClipboard");
			this._ErrorProvider.SetError(this._ButtonCopyToClipboard, resources.GetString("_ButtonCopyToClipboard.Error"));
			this._ErrorProviderInformation.SetError(this._ButtonCopyToClipboard, resources.GetString("_ButtonCopyToClipboard.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._ButtonCopyToClipboard, resources.GetString("_ButtonCopyToClipboard.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._ButtonCopyToClipboard, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonCopyToClipboard.IconAlignment"))));
			this._ErrorProvider.SetIconAlignment(this._ButtonCopyToClipboard, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonCopyToClipboard.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._ButtonCopyToClipboard, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonCopyToClipboard.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._ButtonCopyToClipboard, ((int)(resources.GetObject("_ButtonCopyToClipboard.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._ButtonCopyToClipboard, ((int)(resources.GetObject("_ButtonCopyToClipboard.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._ButtonCopyToClipboard, ((int)(resources.GetObject("_ButtonCopyToClipboard.IconPadding2"))));
			this._ButtonCopyToClipboard.Image = Resource.CopyHS;
			this._ButtonCopyToClipboard.Name = "_ButtonCopyToClipboard";
			this._ToolTip1.SetToolTip(this._ButtonCopyToClipboard, resources.GetString("_ButtonCopyToClipboard.ToolTip"));
			this._ButtonCopyToClipboard.UseVisualStyleBackColor = true;
			// 
			// _TextBox_Email
			// 
			resources.ApplyResources(this._TextBox_Email, "_TextBox_Email");
			this._ErrorProvider.SetError(this._TextBox_Email, resources.GetString("_TextBox_Email.Error"));
			this._ErrorProviderInformation.SetError(this._TextBox_Email, resources.GetString("_TextBox_Email.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._TextBox_Email, resources.GetString("_TextBox_Email.Error2"));
			this._ErrorProvider.SetIconAlignment(this._TextBox_Email, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Email.IconAlignment"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._TextBox_Email, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Email.IconAlignment1"))));
			this._ErrorProviderInformation.SetIconAlignment(this._TextBox_Email, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Email.IconAlignment2"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._TextBox_Email, ((int)(resources.GetObject("_TextBox_Email.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this._TextBox_Email, ((int)(resources.GetObject("_TextBox_Email.IconPadding1"))));
			this._ErrorProvider.SetIconPadding(this._TextBox_Email, ((int)(resources.GetObject("_TextBox_Email.IconPadding2"))));
			this._TextBox_Email.Name = "_TextBox_Email";
			this._ToolTip1.SetToolTip(this._TextBox_Email, resources.GetString("_TextBox_Email.ToolTip"));
			this._TextBox_Email.TextChanged += new System.EventHandler(this._TextBox_Email_TextChanged);
			// 
			// _PrefixButton
			// 
			resources.ApplyResources(this._PrefixButton, "_PrefixButton");
			this._ErrorProvider.SetError(this._PrefixButton, resources.GetString("_PrefixButton.Error"));
			this._ErrorProviderInformation.SetError(this._PrefixButton, resources.GetString("_PrefixButton.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._PrefixButton, resources.GetString("_PrefixButton.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._PrefixButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PrefixButton.IconAlignment"))));
			this._ErrorProvider.SetIconAlignment(this._PrefixButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PrefixButton.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._PrefixButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PrefixButton.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._PrefixButton, ((int)(resources.GetObject("_PrefixButton.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._PrefixButton, ((int)(resources.GetObject("_PrefixButton.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._PrefixButton, ((int)(resources.GetObject("_PrefixButton.IconPadding2"))));
			this._PrefixButton.Name = "_PrefixButton";
			this._ToolTip1.SetToolTip(this._PrefixButton, resources.GetString("_PrefixButton.ToolTip"));
			this._PrefixButton.UseVisualStyleBackColor = true;
			this._PrefixButton.Click += new System.EventHandler(this._PrefixButton_Click);
			// 
			// _FriendlyBlob
			// 
			resources.ApplyResources(this._FriendlyBlob, "_FriendlyBlob");
			this._FriendlyBlob.CurrentBlobby = null;
			this._ErrorProviderInformation.SetError(this._FriendlyBlob, resources.GetString("_FriendlyBlob.Error"));
			this._ErrorProvider.SetError(this._FriendlyBlob, resources.GetString("_FriendlyBlob.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._FriendlyBlob, resources.GetString("_FriendlyBlob.Error2"));
			this._ErrorProviderInformation.SetIconAlignment(this._FriendlyBlob, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FriendlyBlob.IconAlignment"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._FriendlyBlob, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FriendlyBlob.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this._FriendlyBlob, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FriendlyBlob.IconAlignment2"))));
			this._ErrorProviderInformation.SetIconPadding(this._FriendlyBlob, ((int)(resources.GetObject("_FriendlyBlob.IconPadding"))));
			this._ErrorProvider.SetIconPadding(this._FriendlyBlob, ((int)(resources.GetObject("_FriendlyBlob.IconPadding1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._FriendlyBlob, ((int)(resources.GetObject("_FriendlyBlob.IconPadding2"))));
			this._FriendlyBlob.Name = "_FriendlyBlob";
			this._ToolTip1.SetToolTip(this._FriendlyBlob, resources.GetString("_FriendlyBlob.ToolTip"));
			// 
			// _TextBox_FullAddress
			// 
			resources.ApplyResources(this._TextBox_FullAddress, "_TextBox_FullAddress");
			this._TextBox_FullAddress.Address = "";
			((Control)this._TextBox_FullAddress).BackColor = System.Drawing.SystemColors.Control;
			this._ErrorProvider.SetError(this._TextBox_FullAddress, resources.GetString("_TextBox_FullAddress.Error"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._TextBox_FullAddress, resources.GetString("_TextBox_FullAddress.Error1"));
			this._ErrorProviderInformation.SetError(this._TextBox_FullAddress, resources.GetString("_TextBox_FullAddress.Error2"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._TextBox_FullAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_FullAddress.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._TextBox_FullAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_FullAddress.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this._TextBox_FullAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_FullAddress.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._TextBox_FullAddress, ((int)(resources.GetObject("_TextBox_FullAddress.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this._TextBox_FullAddress, ((int)(resources.GetObject("_TextBox_FullAddress.IconPadding1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._TextBox_FullAddress, ((int)(resources.GetObject("_TextBox_FullAddress.IconPadding2"))));
			((Control)this._TextBox_FullAddress).Name = "_TextBox_FullAddress";
			this._TextBox_FullAddress.ReadOnly = true;
			this._ToolTip1.SetToolTip(this._TextBox_FullAddress, resources.GetString("_TextBox_FullAddress.ToolTip"));
			// 
			// _TextBox_FullAddressDepartment
			// 
			resources.ApplyResources(this._TextBox_FullAddressDepartment, "_TextBox_FullAddressDepartment");
			this._TextBox_FullAddressDepartment.Address = "";
			((Control)this._TextBox_FullAddressDepartment).BackColor = System.Drawing.SystemColors.Control;
			this._ErrorProvider.SetError(this._TextBox_FullAddressDepartment, resources.GetString("_TextBox_FullAddressDepartment.Error"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._TextBox_FullAddressDepartment, resources.GetString("_TextBox_FullAddressDepartment.Error1"));
			this._ErrorProviderInformation.SetError(this._TextBox_FullAddressDepartment, resources.GetString("_TextBox_FullAddressDepartment.Error2"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._TextBox_FullAddressDepartment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_FullAddressDepartment.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._TextBox_FullAddressDepartment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_FullAddressDepartment.IconAlignment1"))));
			this._ErrorProvider.SetIconAlignment(this._TextBox_FullAddressDepartment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_FullAddressDepartment.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._TextBox_FullAddressDepartment, ((int)(resources.GetObject("_TextBox_FullAddressDepartment.IconPadding"))));
			this._ErrorProviderInformation.SetIconPadding(this._TextBox_FullAddressDepartment, ((int)(resources.GetObject("_TextBox_FullAddressDepartment.IconPadding1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._TextBox_FullAddressDepartment, ((int)(resources.GetObject("_TextBox_FullAddressDepartment.IconPadding2"))));
			((Control)this._TextBox_FullAddressDepartment).Name = "_TextBox_FullAddressDepartment";
			this._TextBox_FullAddressDepartment.ReadOnly = true;
			this._ToolTip1.SetToolTip(this._TextBox_FullAddressDepartment, resources.GetString("_TextBox_FullAddressDepartment.ToolTip"));
			// 
			// _DoNotReceiveAndDeliverMailCheckBox
			// 
			resources.ApplyResources(this._DoNotReceiveAndDeliverMailCheckBox, "_DoNotReceiveAndDeliverMailCheckBox");
			this._DoNotReceiveAndDeliverMailCheckBox.AutoEllipsis = true;
			this._ErrorProviderInformation.SetError(this._DoNotReceiveAndDeliverMailCheckBox, resources.GetString("_DoNotReceiveAndDeliverMailCheckBox.Error"));
			this._ErrorProvider.SetError(this._DoNotReceiveAndDeliverMailCheckBox, resources.GetString("_DoNotReceiveAndDeliverMailCheckBox.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this._DoNotReceiveAndDeliverMailCheckBox, resources.GetString("_DoNotReceiveAndDeliverMailCheckBox.Error2"));
			this._ErrorProvider.SetIconAlignment(this._DoNotReceiveAndDeliverMailCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DoNotReceiveAndDeliverMailCheckBox.IconAlignment"))));
			this._ErrorProviderInformation.SetIconAlignment(this._DoNotReceiveAndDeliverMailCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DoNotReceiveAndDeliverMailCheckBox.IconAlignment1"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this._DoNotReceiveAndDeliverMailCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DoNotReceiveAndDeliverMailCheckBox.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this._DoNotReceiveAndDeliverMailCheckBox, ((int)(resources.GetObject("_DoNotReceiveAndDeliverMailCheckBox.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this._DoNotReceiveAndDeliverMailCheckBox, ((int)(resources.GetObject("_DoNotReceiveAndDeliverMailCheckBox.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this._DoNotReceiveAndDeliverMailCheckBox, ((int)(resources.GetObject("_DoNotReceiveAndDeliverMailCheckBox.IconPadding2"))));
			this._DoNotReceiveAndDeliverMailCheckBox.Name = "_DoNotReceiveAndDeliverMailCheckBox";
			this._ToolTip1.SetToolTip(this._DoNotReceiveAndDeliverMailCheckBox, resources.GetString("_DoNotReceiveAndDeliverMailCheckBox.ToolTip"));
			this._DoNotReceiveAndDeliverMailCheckBox.UseVisualStyleBackColor = true;
			// 
			// _ErrorProviderFotOtherForms
			// 
			((ErrorProvider)this._ErrorProviderFotOtherForms).BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			((ErrorProvider)this._ErrorProviderFotOtherForms).ContainerControl = this;
			resources.ApplyResources(this._ErrorProviderFotOtherForms, "_ErrorProviderFotOtherForms");
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// GalviNorAccountPropertyControl
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this._DoNotReceiveAndDeliverMailCheckBox);
			this.Controls.Add(this._ButtonCopyToClipboard);
			this.Controls.Add(this._TextBox_FullAddressDepartment);
			this.Controls.Add(this._PrefixButton);
			this.Controls.Add(this._FriendlyBlob);
			this.Controls.Add(this._TextBox_Email);
			this.Controls.Add(this._Button_EditAddress);
			this.Controls.Add(this._CheckBox_UsePrefix);
			this.Controls.Add(this._TextBox_FullAddress);
			this.Controls.Add(this._ButtonImportData);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._UseSMTPGatewayAddress);
			this.Controls.Add(this._AccountPictureBox);
			this.Controls.Add(this._GalviNorPictureBox);
			this.Controls.Add(this._GalviNorAccountComboBox);
			this.Controls.Add(this._UseGalviNorForAccountCheckBox);
			this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
			this._ErrorProviderInformation.SetError(this, resources.GetString("$this.Error1"));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetError(this, resources.GetString("$this.Error2"));
			this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment1"))));
			this._ErrorProviderInformation.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment2"))));
			this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			((ErrorProvider)this._ErrorProviderFotOtherForms).SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding1"))));
			this._ErrorProviderInformation.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding2"))));
			this.Name = "GalviNorAccountPropertyControl";
			this._ToolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((System.ComponentModel.ISupportInitialize)(this._ErrorProviderInformation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._GalviNorPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._AccountPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProviderFotOtherForms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
