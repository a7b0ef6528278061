/*
 * Edits a mail-user object in a WinForms property panel: personal and job details, four phone
 * numbers, up to three e-mail address slots and a display name picked from generated variants.
 * ActivateRoutine refetches the attributes, fills the controls and loads the three address slots,
 * while the _Activating flag keeps the TextChanged handlers from reporting those values as user
 * edits. After activation each handler passes edited values to ProcessStringValueChanged, and the
 * full-name handler splits the text into prefix, given, middle and surname parts and rebuilds the
 * display-name choices. Address slots are kept as a working copy plus a snapshot; SaveRoutine
 * compares the two, and the address helper writes the slots only from the AfterSave event of a
 * successful server save, after which SaveCompleted detaches the handler.
 */
using OID = DS.OID;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailUser {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using DS;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;
	using Dravodor.FUIS.Controls.AdditionalInformation;
	using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using OID = DS.OID;

	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public class MailUser : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl {
		public MailUser() {
			this.InitializeComponent();

			FontApplier.ApplyFont(this);
		}

		protected override string CreationFormText {
			get {
				return Resource.CreationName;
			}
		}

		protected override string FormUniqueName {
			get {
				return MailUser.UniqueName;
			}
		}

		/// <summary>
		/// Access is checked only for saved objects, with a single id, so index 0 of the result is
		/// this object; a null or empty result leaves the controls as they are. Denied modify
		/// rights disable the display combo and full-name button, make every text box read-only and
		/// call HideAllButMe, while the address slot selector stays enabled.
		/// </summary>
		private void _ApplyRoleAppiarance(IObjectHolder loadedObject) {
			if (loadedObject.IsNew) {
				return;
			}

			var canIModify = ((ISessionHolder)loadedObject).Session.ObjectDataManager.AccessControlManager.CanIModifyObjects(new OID[] { loadedObject.Id });

			if (canIModify == null || canIModify.Length == 0) {
				return;
			}

			_DisplayComboBox.Enabled = _FullName.Enabled = canIModify[0];

			_MobileTelephoneTextBox.ReadOnly =
				_TextBox_ShortName.ReadOnly =
				_BuisnesTelephoneTextBox.ReadOnly =
				_FaxTextBox.ReadOnly =
				_HomeTelephoneTextBox.ReadOnly =
				_TextBox_Email.ReadOnly =
				_TitleTextBox.ReadOnly =
				_CompanyTextBox.ReadOnly =
				_DepartmentTextBox.ReadOnly =
				_NicknameTextBox.ReadOnly =
				_FullNameTextBox.ReadOnly =
				!canIModify[0];

			if (!canIModify[0]) {
				this.HideAllButMe();
			}
		}

		/// <summary>
		/// Permissions are applied before the base class loads the object; Init takes the same
		/// route, so either entry point sets the read-only state.
		/// </summary>
		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
			this._ApplyRoleAppiarance(loadedObject);

			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation) {
			this._ApplyRoleAppiarance(objectHolder);

			base.Init(objectHolder, objectSite, creation);
		}

		/// <summary>
		/// True while ActivateRoutine fills the controls, so handlers that check it do not record
		/// those assignments as edits.
		/// </summary>
		private bool _Activating = false;

		/// <summary>
		/// Created on first activation and reused afterwards; shows a warning when the shown
		/// address has no resolved type.
		/// </summary>
		private AdditionalInformationControlHelper _WarningHelper;

		protected override void ActivateRoutine() {
			this._Activating = true;

			try {
				if (this._WarningHelper == null) {
					this._WarningHelper = new AdditionalInformationControlHelper(this);

					FontApplier.ApplyFont(
						this._WarningHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning)
					);

					this._WarningHelper.DefaultMessage = Resource.AddressNotResolved;
				}

				base.ActivateRoutine();

				// Only these attributes are refetched; the reads below depend on the list.
				_attributeName = new string[] { 
					"PR_DISPLAY_NAME_PREFIX", // Префикс
					"PR_GIVEN_NAME", //Имя = Names[1]
					"PR_SURNAME", // Фамилия = Names[3]
					"PR_MIDDLE_NAME", // Отчество = Names[2]
					"PR_TITLE", // Должность (заголовок)
					"PR_COMPANY_NAME", // Компания, для которой работает пользователь
					"PR_OFFICE_TELEPHONE_NUMBER", // Рабочий телефон
					"PR_HOME_TELEPHONE_NUMBER", // Домашний телефон
					"PR_BUSINESS_FAX_NUMBER", // Факс
					"PR_COMPANY_NAME", // Название компании
					"PR_MOBILE_TELEPHONE_NUMBER", // Мобильный телефон
					"PR_NICKNAME", // Краткое имя пользователя
					"PR_DEPARTMENT_NAME" // Отдел, в котором работает пользователь
				};

				// Refetching first makes the values read below reflect the current object rather
				// than earlier cached data.
				this.ObjectHolder.ReSetFetchedAttributes(_attributeName);

				this._NicknameTextBox.Text = this._GetStringValue("PR_NICKNAME");
				this._CompanyTextBox.Text = this._GetStringValue("PR_COMPANY_NAME");
				this._DepartmentTextBox.Text = this._GetStringValue("PR_DEPARTMENT_NAME");
				this._TitleTextBox.Text = this._GetStringValue("PR_TITLE");
				this._BuisnesTelephoneTextBox.Text = this._GetStringValue("PR_OFFICE_TELEPHONE_NUMBER");
				this._HomeTelephoneTextBox.Text = this._GetStringValue("PR_HOME_TELEPHONE_NUMBER");
				this._FaxTextBox.Text = this._GetStringValue("PR_BUSINESS_FAX_NUMBER");
				this._MobileTelephoneTextBox.Text = this._GetStringValue("PR_MOBILE_TELEPHONE_NUMBER");

				// Returns the first filled slot in the order 0, 1, 2 and selects it, so the
				// control shows that address.
				AddressDescription addressDescription = this._InitEmailAddresses();

				this._FillEmailAddress(addressDescription);

				// Index layout is 0 prefix, 1 given name, 2 middle name, 3 surname; missing parts
				// are empty strings. For example, given "G", surname "S" and no prefix or middle
				// name join to " G  S", which trims to "G  S" with the inner double space kept.
				// The full-name handler ignores this assignment because _Activating is set.
				string[] names = new string[4];

				names[1] = this._GetStringValue("PR_GIVEN_NAME");
				names[3] = this._GetStringValue("PR_SURNAME");
				names[2] = this._GetStringValue("PR_MIDDLE_NAME");
				names[0] = this._GetStringValue("PR_DISPLAY_NAME_PREFIX");

				string fullName = string.Join(" ", names).Trim();

				this._FullNameTextBox.Text = fullName;

				// With given "G", middle "M" and surname "S", the two items are "G M S" and "S, G
				// M".
				this._DisplayComboBox.Items.Add(string.Format("{0} {1} {2}", names[1], names[2], names[3])); //befor variant
				this._DisplayComboBox.Items.Add(string.Format("{0}, {1} {2}", names[3], names[1], names[2])); //after variant

				// A stored display name becomes a third item and is selected; the combo is a
				// DropDownList, so its Text is that item.
				string displayName = this._GetStringValue("Display name");

				if (!string.IsNullOrWhiteSpace(displayName)) {
					int i = this._DisplayComboBox.Items.Add(displayName);

					_DisplayComboBox.SelectedIndex = i;
				}
				this._UpdateWarningState(addressDescription.Type);
			}
			finally {
				// Cleared in finally so a failed load does not leave every handler suppressed.
				this._Activating = false;
			}

			// A preset EmailAddress overrides the loaded address after the flag is cleared, so
			// these assignments run the handlers and are recorded as edits; it is then set to null
			// so it applies once.
			if (this.EmailAddress != null) {
				this._FullNameTextBox.Text = this.EmailAddress.Name;
				this._FillEmailAddress(this.EmailAddress);
				this.EmailAddress = null;
			}
		}

		/// <summary>
		/// New objects and an empty address box get no warning change. A null type falls back to
		/// the object's PR_ADDR_TYPE attribute, but an empty string does not, so type "" shows the
		/// warning while type null with a stored "SMTP" hides it.
		/// </summary>
		private void _UpdateWarningState(string type) {
			if (this.IsNew || string.IsNullOrEmpty(this._TextBox_Email.Text)) {
				return;
			}

			if (string.IsNullOrEmpty(type != null ? type : GetStringValue(this.ObjectHolder[Schema.Address.PR_ADDR_TYPE]))) {
				this._WarningHelper.Show(AdditionalInformationImageType.Warning);
			}
			else {
				this._WarningHelper.Hide();
			}
		}

		/// <summary>
		/// ActivateRoutine only appends combo items, so without this clear the list would keep
		/// entries from an earlier load.
		/// </summary>
		protected override void Clear() {
			base.Clear();
			this._DisplayComboBox.Items.Clear();
		}

		/// <summary>
		/// A missing attribute, or one whose Exists is false, yields string.Empty instead of a
		/// value.
		/// </summary>
		private string _GetStringValue(string attributeName) {
			if (this.ObjectHolder[attributeName] != null && this.ObjectHolder[attributeName].Exists) {
				return this.ObjectHolder[attributeName].StringValue;
			}
			else {
				return string.Empty;
			}
		}

		/// <summary>
		/// Cancelling the dialog or returning an empty name leaves the text box unchanged. The
		/// assignment is made with the handler suppressed and the handler is then called directly,
		/// so the new name is parsed once after it is in place.
		/// </summary>
		private void _fullName_Click(object sender, EventArgs e) {
			FullNameForm f = new FullNameForm();

			f.FullName = this._FullNameTextBox.Text;

			if (f.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (string.IsNullOrEmpty(f.FullName)) {
				return;
			}

			this._AutomaticFullNameUpdating = true;
			this._FullNameTextBox.Text = f.FullName;
			this._AutomaticFullNameUpdating = false;

			this._fullNameTextBox_TextChanged(null, null);
		}

		/// <summary>
		/// The address helper is prepared only when the primary address attribute was modified or a
		/// slot differs from its snapshot; of the three slots, only slot 0 is also written into the
		/// object's own PR_EMAIL_ADDRESS and PR_ADDR_TYPE.
		/// </summary>
		protected override void SaveRoutine() {
			if (this.ModifiedProperties.ContainsKey(this.TagToName(Schema.Address.PR_EMAIL_ADDRESS)) ||
				this._EmailAddressesIsDirty(0) || this._EmailAddressesIsDirty(1) || this._EmailAddressesIsDirty(2)) {
				// Detached again in SaveCompleted; the helper itself writes only once the object
				// save succeeds.
				this.ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);

				_MailAddressesHelper = new MailAddressesHelper(((ISessionHolder)this.ObjectHolder).Session.Session);

				// The helper is set up for one entry; index 0 of each address array and the single
				// id passed to Save later both refer to this object.
				_MailAddressesHelper.Initialize(1);

				_MailAddressesHelper.Address0[0] = new AddressDescription2(_EmailAddresses[0]);
				_MailAddressesHelper.Address1[0] = new AddressDescription2(_EmailAddresses[1]);
				_MailAddressesHelper.Address2[0] = new AddressDescription2(_EmailAddresses[2]);

				if (this._EmailAddressesIsDirty(0)) {
					this.ObjectHolder[Schema.Address.PR_EMAIL_ADDRESS].StringValue = _EmailAddresses[0].Address;
					this.ObjectHolder[Schema.Address.PR_ADDR_TYPE].StringValue = _EmailAddresses[0].Type;
				}
			}

			// The snapshot is retaken whether or not an address changed, so later dirty checks
			// compare against the values being saved. It requires slots 0 to 2 to exist in
			// _EmailAddresses.
			this._SaveInitializedEmailAddresses();

			var attribute = this.ObjectHolder[Schema.Object.Attributes.PR_OBJECT_TYPE.Tag];

			if (attribute != null) {
				attribute.Value = 5;
			}

			this.ProcessStringValueChanged(Schema.MailUser.MessageClass, Schema.Message.PR_MESSAGE_CLASS);

			base.SaveRoutine();
		}

		/// <summary>
		/// A display name edited but not yet saved takes precedence over the base value; the entry
		/// must hold a string for the cast.
		/// </summary>
		protected override string DisplayName {
			get {
				object tmpObj = null;

				if (this.ModifiedProperties.TryGetValue("Display name", out tmpObj)) {
					return (string)tmpObj;
				}

				return base.DisplayName;
			}
		}

		/// <summary>
		/// Addresses are written only when the save went to the server and succeeded, and only if
		/// SaveRoutine created the helper.
		/// </summary>
		private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e) {
			if (e.SavingToServer && e.Succeeded && _MailAddressesHelper != null) {
				_MailAddressesHelper.Save(new OID[] { this.ObjectHolder.Id });
			}
		}

		/// <summary>
		/// Removing a new delegate instance works because delegates compare equal by target and
		/// method, so this detaches the handler added in SaveRoutine.
		/// </summary>
		public override void SaveCompleted() {
			this._EmailAddressesDirty = new bool[3];
			this._EmailAddressesNamesDirty = new bool[3];

			this.ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
			this._MailAddressesHelper = null;

			this._UpdateWarningState(this._EmailAddresses[_SelectedAddress].Type);

			base.SaveCompleted();
		}

		/// <summary>
		/// The base state is checked first; the slot comparison runs only when the base reports no
		/// change.
		/// </summary>
		public override bool Dirty {
			get {
				bool dirty = base.Dirty;

				if (!dirty) {
					dirty = this._EmailAddressesIsDirty(0) || this._EmailAddressesIsDirty(1) || this._EmailAddressesIsDirty(2);
				}

				return dirty;
			}
		}

		/// <summary>
		/// Snapshot of the three slots taken at load and at save; _EmailAddresses below is the
		/// working copy the controls edit. Both are keyed by slot index 0 to 2.
		/// </summary>
		private Dictionary<int, AddressDescription> _InitializedEmailAddresses = new Dictionary<int, AddressDescription>();
		private Dictionary<int, AddressDescription> _EmailAddresses = new Dictionary<int, AddressDescription>();
		/// <summary>
		/// -1 means no slot is selected; CurrentAddressDescription then returns an unstored empty
		/// description.
		/// </summary>
		private int _SelectedAddress = -1;
		private bool[] _EmailAddressesDirty = new bool[3];
		private bool[] _EmailAddressesNamesDirty = new bool[3];

		/// <summary>
		/// Compares address, type and name, so a slot counts as changed once any of its values
		/// differs from the snapshot.
		/// </summary>
		private bool _EmailAddressesIsDirty(int index) {
			// A slot missing from either dictionary counts as unchanged, so every slot reads clean
			// until _InitEmailAddresses fills both maps.
			return this._EmailAddresses.ContainsKey(index) && this._InitializedEmailAddresses.ContainsKey(index) &&
				(!string.Equals(this._EmailAddresses[index].Address, this._InitializedEmailAddresses[index].Address) ||
				!string.Equals(this._EmailAddresses[index].Type, this._InitializedEmailAddresses[index].Type) ||
				!string.Equals(this._EmailAddresses[index].Name, this._InitializedEmailAddresses[index].Name));
		}

		/// <summary>
		/// Set while the full-name dialog result is assigned, so the TextChanged event from that
		/// assignment is ignored.
		/// </summary>
		private bool _AutomaticFullNameUpdating = false;

		/// <summary>
		/// Display-combo index remembered when the list shrinks from three items to one, and
		/// restored when it grows back to three.
		/// </summary>
		private int _buff;

		private void _fullNameTextBox_TextChanged(object sender, EventArgs e) {
			if (this._AutomaticFullNameUpdating || this._Activating) {
				return;
			}

			// Selection and item count are captured before the clear, which resets both.
			int selected = this._DisplayComboBox.SelectedIndex;
			int count = this._DisplayComboBox.Items.Count;

			this._DisplayComboBox.Items.Clear();

			// Splitting on single spaces and dropping empty tokens makes runs of spaces count as
			// one separator.
			string[] names = this._FullNameTextBox.Text.Trim().Split(' ');
			List<string> tmpList = new List<string>();

			for (int i = 0; i < names.Length; i++) {
				string t = names[i].Trim();

				if (!string.IsNullOrEmpty(t)) {
					tmpList.Add(t);
				}
			}

			names = tmpList.ToArray();

			// Word counts map to parts as follows: one word is the given name; two are given and
			// middle name with no surname; three are given, middle and surname; four add a leading
			// prefix; five or more use the first three as prefix, given and middle and join the
			// rest as surname, so "P G M S1 S2" gives surname "S1 S2". Zero words return after the
			// clear with no attribute changes.
			switch (names.Length) {
				case 0: {
						return;
					}

				case 1: {
						names = new string[] { null, names[0], null, null };
						this._DisplayComboBox.Items.Add(names[1]);
						this._AddInDisplayComboBoxAttributeUniqueNames();

						break;
					}

				case 2: {
						names = new string[] { null, names[0], names[1], null };
						this._DisplayComboBox.Items.Add(string.Format("{0} {1}", names[1], names[2]));
						this._AddInDisplayComboBoxAttributeUniqueNames();

						break;
					}

				case 3: {
						names = new string[] { null, names[0], names[1], names[2] };
						this._DisplayComboBox.Items.Add(string.Format("{0} {1} {2}", names[1], names[2], names[3])); //befor variant
						this._DisplayComboBox.Items.Add(string.Format("{0}, {1} {2}", names[3], names[1], names[2])); //after variant
						this._AddInDisplayComboBoxAttributeUniqueNames();

						break;
					}

				case 4: {
						names = new string[] { names[0], names[1], names[2], names[3] };
						this._DisplayComboBox.Items.Add(string.Format("{0} {1} {2}", names[1], names[2], names[3])); //befor variant
						this._DisplayComboBox.Items.Add(string.Format("{0}, {1} {2}", names[3], names[1], names[2])); //after variant
						this._AddInDisplayComboBoxAttributeUniqueNames();

						break;
					}

				default: {
						names = new string[] { names[0], names[1], names[2], string.Join(" ", names, 3, names.Length - 3) };
						this._DisplayComboBox.Items.Add(string.Format("{0} {1} {2}", names[1], names[2], names[3])); //befor variant
						this._DisplayComboBox.Items.Add(string.Format("{0}, {1} {2}", names[3], names[1], names[2])); //after variant
						this._AddInDisplayComboBoxAttributeUniqueNames();

						break;
					}
			}

			// Three items occur only for three or more words plus a stored display name. Example:
			// three items with index 1 selected, then a one-word name with no stored display name
			// leaves one item, so 1 goes to _buff and index 0 is selected; returning to three
			// words restores index 1.
			if (this._DisplayComboBox.Items.Count == 3) {
				if (selected == -1) {
					selected = 0;
				}

				if (count == 1 && _DisplayComboBox.Items.Count == 3) {
					selected = this._buff;
				}
			}
			else {
				if (count == 3 && _DisplayComboBox.Items.Count == 1) {
					this._buff = selected;
				}

				selected = 0;
			}

			// This overrides the selection made by _AddInDisplayComboBoxAttributeUniqueNames and
			// raises the display combo's TextChanged, which records the chosen display name.
			this._DisplayComboBox.SelectedIndex = selected;

			this.ProcessStringValueChanged(names[0], "PR_DISPLAY_NAME_PREFIX");
			this.ProcessStringValueChanged(names[1], "PR_GIVEN_NAME");
			this.ProcessStringValueChanged(names[2], "PR_MIDDLE_NAME");
			this.ProcessStringValueChanged(names[3], "PR_SURNAME");

			// A short name the user has entered is kept; only an empty one is regenerated.
			if (string.IsNullOrEmpty(this._TextBox_ShortName.Text)) {
				this._GenerateNewShortName(this.CurrentAddressDescription.Address);
			}
		}

		/// <summary>
		/// Appends a stored display name as an extra choice and selects it; the caller may change
		/// the selection afterwards.
		/// </summary>
		private void _AddInDisplayComboBoxAttributeUniqueNames() {
			string displayName = this._GetStringValue("Display name");

			if (!string.IsNullOrWhiteSpace(displayName)) {
				int i = this._DisplayComboBox.Items.Add(displayName);

				_DisplayComboBox.SelectedIndex = i;
			}
		}

		/// <summary>
		/// Shared guard for the simple text boxes, so values assigned during activation are not
		/// reported as edits.
		/// </summary>
		private void _InternalProcessStringValueChanged(string value, string propertyName) {
			if (_Activating) {
				return;
			}

			this.ProcessStringValueChanged(value, propertyName);
		}

		private void _nicknameTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._NicknameTextBox.Text.Trim(), "PR_NICKNAME");
		}

		private void _departmentTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._DepartmentTextBox.Text.Trim(), "PR_DEPARTMENT_NAME");
		}

		private void _titleTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._TitleTextBox.Text.Trim(), "PR_TITLE");
		}

		private void _buisnesTelephoneTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._BuisnesTelephoneTextBox.Text.Trim(), "PR_OFFICE_TELEPHONE_NUMBER");
		}

		private void _homeTelephoneTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._HomeTelephoneTextBox.Text.Trim(), "PR_HOME_TELEPHONE_NUMBER");
		}

		private void _faxTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._FaxTextBox.Text.Trim(), "PR_BUSINESS_FAX_NUMBER");
		}

		private void _mobiletelephoneTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._MobileTelephoneTextBox.Text.Trim(), "PR_MOBILE_TELEPHONE_NUMBER");
		}

		/// <summary>
		/// Ignored during activation and while switching slots, because both assign box text from
		/// stored data. An unchanged trimmed address returns early. Otherwise the current slot gets
		/// the address and a regenerated short name, and its type is set from the address book or
		/// to null when the name does not resolve.
		/// </summary>
		private void _TextBox_Email_TextChanged(object sender, EventArgs e) {
			if (this._Activating || this._ChangingSelectesAddress) {
				return;
			}

			string address = this._TextBox_Email.Text.Trim();

			if (string.Equals(this.CurrentAddressDescription.Address, address)) {
				return;
			}

			this.CurrentAddressDescription.Address = address;
			this._GenerateNewShortName(address);

			AddressDescription addressDescription = null;

			if (((ISessionHolder)this.ObjectHolder).Session.MessagingManager.AddressBook.ResolveName(address, out addressDescription)) {
				this.CurrentAddressDescription.Type = addressDescription.Type;
			}
			else {
				this.CurrentAddressDescription.Type = null;
			}

			string propertyName = string.Empty;

			// Slot 0, 1 or 2 maps to the matching property; any other index, including -1, falls
			// back to the first one.
			switch (this._SelectedAddress) {
				case 0: {
						propertyName = "Email1EmailAddress";
						break;
					}

				case 1: {
						propertyName = "Email2EmailAddress";
						break;
					}

				case 2: {
						propertyName = "Email3EmailAddress";
						break;
					}

				default: {
						propertyName = "Email1EmailAddress";
						break;
					}
			}

			this.ProcessStringValueChanged(address, propertyName);
		}

		private void _companyTextBox_TextChanged(object sender, EventArgs e) {
			this._InternalProcessStringValueChanged(this._CompanyTextBox.Text.Trim(), "PR_COMPANY_NAME");
		}

		/// <summary>
		/// The file-under tag is looked up on first use with MAPI_CREATE and cached in _TFileUnder;
		/// if the lookup returns nothing, the tag stays empty and is looked up again on the next
		/// change. The trimmed display name goes to the display name, the file-under attribute when
		/// the holder returns one, and both subject properties.
		/// </summary>
		private void _displayComboBox_TextChanged(object sender, EventArgs e) {
			if (this._Activating) {
				return;
			}

			if (PropertyTag.IsEmpty(this._TFileUnder)) {
				TPropertyTag[] tTmps = ((ISessionHolder)this.ObjectHolder).Session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, new MAPINameID[] { Schema.MailUser.NamedProperties.PidLidFileUnder.MAPIName });

				if (tTmps != null && tTmps.Length != 0) {
					this._TFileUnder = tTmps[0];
					this._TFileUnder.Type = Schema.MailUser.NamedProperties.PidLidFileUnder.Type;
				}
			}

			string displayName = this._DisplayComboBox.Text.Trim();

			this.ProcessStringValueChanged(displayName, "Display name");

			var attributePatt = this.ObjectHolder[this._TFileUnder];

			if (attributePatt != null) {
				attributePatt.Value = displayName;
			}

			this.ProcessStringValueChanged(displayName, Schema.Message.PR_NORMALIZED_SUBJECT);
			this.ProcessStringValueChanged(displayName, Schema.Message.PR_SUBJECT);

			if (string.IsNullOrEmpty(this._TextBox_ShortName.Text)) {
				this._GenerateNewShortName(this.CurrentAddressDescription.Address);
			}
		}

		private bool _ChangingSelectesAddress = false;

		/// <summary>
		/// The flag stops the address and short-name handlers from treating the refill as edits.
		/// Items without an int Tag select -1.
		/// </summary>
		private void _FiledToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			this._ChangingSelectesAddress = true;

			try {
				this._FiledToolStripDropDownButton.Text = e.ClickedItem.Text;

				if (e.ClickedItem.Tag is int) {
					this._SelectedAddress = (int)e.ClickedItem.Tag;
				}
				else {
					this._SelectedAddress = -1;
				}

				this._RefreshCurrentAddresses();
			}
			finally {
				this._ChangingSelectesAddress = false;
			}
		}

		/// <summary>
		/// Writes through this property are kept only when _SelectedAddress is a key of
		/// _EmailAddresses; otherwise each read returns a new unstored instance.
		/// </summary>
		private AddressDescription CurrentAddressDescription {
			get {
				AddressDescription addressDescription;

				if (!this._EmailAddresses.TryGetValue(this._SelectedAddress, out addressDescription)) {
					addressDescription = new AddressDescription();
				}

				return addressDescription;
			}
		}

		private void _RefreshCurrentAddresses() {
			this._FillEmailAddress(this.CurrentAddressDescription);
		}

		/// <summary>
		/// A pending EmailAddress keeps the short-name box from being overwritten with the slot's
		/// stored name; an empty short name is generated from the address.
		/// </summary>
		private void _FillEmailAddress(AddressDescription addressDescription) {
			this._TextBox_Email.Text = addressDescription.Address;

			if (this.EmailAddress == null) {
				this._TextBox_ShortName.Text = addressDescription.Name;
			}

			if (string.IsNullOrEmpty(this._TextBox_ShortName.Text)) {
				this._GenerateNewShortName(addressDescription.Address);
			}
		}

		/// <summary>
		/// Display "G M S" and address "a@b" give "G M S (a@b)". Setting the box raises its
		/// TextChanged before Name is assigned here, so the handler stores the name and reports it
		/// as a display-name property change. An empty address leaves the short name untouched.
		/// </summary>
		private void _GenerateNewShortName(string address) {
			if (string.IsNullOrEmpty(address)) {
				return;
			}

			this._TextBox_ShortName.Text = string.Format("{0} ({1})", this._DisplayComboBox.Text.Trim(), address);
			this.CurrentAddressDescription.Name = this._TextBox_ShortName.Text;
		}

		private MailAddressesHelper _MailAddressesHelper;

		/// <summary>
		/// Tags the three dropdown items 0 to 2, then fills every slot, using a blank description
		/// for empty ones, so keys 0 to 2 exist afterwards. If slot 0 is empty but slots 1 and 2
		/// are filled, slot 1 is selected and returned; if all are empty, slot 0 stays selected and
		/// a blank description is returned.
		/// </summary>
		private AddressDescription _InitEmailAddresses() {
			AddressDescription addressDescription = null;

			MailAddressesHelper addressesHelper = new MailAddressesHelper(((ISessionHolder)this.ObjectHolder).Session.Session);

			addressesHelper.Load(new OID[] { this.ObjectHolder.Id });

			this._FiledToolStripDropDownButton.Text = Resource.Email1;

			this._FiledToolStripDropDownButton.DropDownItems[0].Tag = 0;
			this._FiledToolStripDropDownButton.DropDownItems[1].Tag = 1;
			this._FiledToolStripDropDownButton.DropDownItems[2].Tag = 2;
			this._SelectedAddress = 0;

			if (addressesHelper.Address0[0] != null) {
				addressDescription = addressesHelper.Address0[0];

				this._EmailAddresses[0] = addressesHelper.Address0[0];
			}
			else {
				this._EmailAddresses[0] = new AddressDescription();
			}

			if (addressesHelper.Address1[0] != null) {
				if (addressDescription == null) {
					addressDescription = addressesHelper.Address1[0];
					this._SelectedAddress = 1;
				}

				this._EmailAddresses[1] = addressesHelper.Address1[0];
			}
			else {
				this._EmailAddresses[1] = new AddressDescription();
			}

			if (addressesHelper.Address2[0] != null) {
				if (addressDescription == null) {
					addressDescription = addressesHelper.Address2[0];
					this._SelectedAddress = 2;
				}

				this._EmailAddresses[2] = addressesHelper.Address2[0];
			}
			else {
				this._EmailAddresses[2] = new AddressDescription();
			}

			// The button keeps the Email1 caption unless a later slot was chosen.
			if (this._SelectedAddress != 0) {
				this._FiledToolStripDropDownButton.Text = this._FiledToolStripDropDownButton.DropDownItems[this._SelectedAddress].Text;
			}

			this._SaveInitializedEmailAddresses();

			if (addressDescription == null) {
				addressDescription = new AddressDescription();
			}

			return addressDescription;
		}

		/// <summary>
		/// Copies the strings into new instances, so later edits to the working entries do not
		/// alter the snapshot.
		/// </summary>
		private void _SaveInitializedEmailAddresses() {
			this._InitializedEmailAddresses[0] = new AddressDescription(_EmailAddresses[0].Address, _EmailAddresses[0].Type, _EmailAddresses[0].Name);
			this._InitializedEmailAddresses[1] = new AddressDescription(_EmailAddresses[1].Address, _EmailAddresses[1].Type, _EmailAddresses[1].Name);
			this._InitializedEmailAddresses[2] = new AddressDescription(_EmailAddresses[2].Address, _EmailAddresses[2].Type, _EmailAddresses[2].Name);
		}

		/// <summary>
		/// Mirrors the address handler: the untrimmed text is compared and kept as the slot name,
		/// while the trimmed text is reported to the slot's display-name property.
		/// </summary>
		private void _TextBox_ShortName_TextChanged(object sender, EventArgs e) {
			if (this._Activating || this._ChangingSelectesAddress) {
				return;
			}

			if (string.Equals(this.CurrentAddressDescription.Name, this._TextBox_ShortName.Text)) {
				return;
			}

			this.CurrentAddressDescription.Name = this._TextBox_ShortName.Text;

			string propertyName = string.Empty;

			switch (this._SelectedAddress) {
				case 0: {
						propertyName = "Email1DisplayName";
						break;
					}

				case 1: {
						propertyName = "Email2DisplayName";
						break;
					}

				case 2: {
						propertyName = "Email3DisplayName";
						break;
					}

				default: {
						propertyName = "Email1DisplayName";
						break;
					}
			}

			this.ProcessStringValueChanged(this._TextBox_ShortName.Text.Trim(), propertyName);
		}

		/// <summary>
		/// Returned by FormUniqueName.
		/// </summary>
		public static readonly string UniqueName = typeof(MailUser).FullName;

		public TextBox CompanyTextBox {
			get {
				return this._CompanyTextBox;
			}
		}

		public TextBox TitleTextBox {
			get {
				return this._TitleTextBox;
			}
		}

		/// <summary>
		/// Set before activation to preload an address; ActivateRoutine applies it and sets it back
		/// to null.
		/// </summary>
		public AddressDescription EmailAddress { get; set; }

		public override void ActionPerform(string actionUniqueName) {
			base.ActionPerform(actionUniqueName);
		}

		#region Fields
		private string[] _attributeName;

		/// <summary>
		/// Empty until the display combo first changes and the named property is looked up.
		/// </summary>
		private DS.TPropertyTag _TFileUnder = PropertyTag.Empty;
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;

		private Panel panel1;
		private TableLayoutPanel tableLayoutPanel1;
		private GroupBox groupBox2;
		private ComboBox _DisplayComboBox;
		private TextBox _NicknameTextBox;
		private Button _FullName;
		private Label label9;
		private TextBox _FullNameTextBox;
		private Label label4;
		private Label label13;
		private TextBox _DepartmentTextBox;
		private Label label3;
		private Label label2;
		private TextBox _TitleTextBox;
		private GroupBox groupBox3;
		private Label label1;
		private TextBox _TextBox_Email;
		private GroupBox groupBox1;
		private Label label5;
		private TextBox _HomeTelephoneTextBox;
		private TextBox _FaxTextBox;
		private TextBox _BuisnesTelephoneTextBox;
		private TextBox _MobileTelephoneTextBox;
		private Label label6;
		private Label label8;
		private Label label7;
		private ToolStrip _FieldToolStrip;
		private ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
		private Panel _FieldPanel;
		private TextBox _TextBox_ShortName;
		private ToolStripMenuItem email2ToolStripMenuItem;
		private ToolStripMenuItem email3ToolStripMenuItem;
		private ToolStripMenuItem emailToolStripMenuItem;
		protected TextBox _CompanyTextBox;
		protected GroupBox groupBox4;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout from resources and wires every TextChanged handler; the display combo
		/// is a DropDownList, so its text comes only from the items the code adds.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailUser));
			this.panel1 = new Panel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.groupBox2 = new GroupBox();
			this._DisplayComboBox = new ComboBox();
			this._NicknameTextBox = new TextBox();
			this._FullName = new Button();
			this.label9 = new Label();
			this._FullNameTextBox = new TextBox();
			this.label4 = new Label();
			this.groupBox4 = new GroupBox();
			this.label13 = new Label();
			this._DepartmentTextBox = new TextBox();
			this.label3 = new Label();
			this._CompanyTextBox = new TextBox();
			this.label2 = new Label();
			this._TitleTextBox = new TextBox();
			this.groupBox3 = new GroupBox();
			this.label1 = new Label();
			this._FieldPanel = new Panel();
			this._FieldToolStrip = new ToolStrip();
			this._FiledToolStripDropDownButton = new ToolStripTreeDropDownButton();
			this.emailToolStripMenuItem = new ToolStripMenuItem();
			this.email2ToolStripMenuItem = new ToolStripMenuItem();
			this.email3ToolStripMenuItem = new ToolStripMenuItem();
			this._TextBox_ShortName = new TextBox();
			this._TextBox_Email = new TextBox();
			this.groupBox1 = new GroupBox();
			this.label5 = new Label();
			this._HomeTelephoneTextBox = new TextBox();
			this._FaxTextBox = new TextBox();
			this._BuisnesTelephoneTextBox = new TextBox();
			this._MobileTelephoneTextBox = new TextBox();
			this.label6 = new Label();
			this.label8 = new Label();
			this.label7 = new Label();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this._FieldPanel.SuspendLayout();
			this._FieldToolStrip.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Name = "panel1";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox4, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this._DisplayComboBox);
			this.groupBox2.Controls.Add(this._NicknameTextBox);
			this.groupBox2.Controls.Add(this._FullName);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this._FullNameTextBox);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// _DisplayComboBox
			// 
			resources.ApplyResources(this._DisplayComboBox, "_DisplayComboBox");
			this._DisplayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._DisplayComboBox.FormattingEnabled = true;
			this._DisplayComboBox.Name = "_DisplayComboBox";
			this._DisplayComboBox.TextChanged += new EventHandler(this._displayComboBox_TextChanged);
			// 
			// _NicknameTextBox
			// 
			resources.ApplyResources(this._NicknameTextBox, "_NicknameTextBox");
			this._NicknameTextBox.Name = "_NicknameTextBox";
			this._NicknameTextBox.TextChanged += new EventHandler(this._nicknameTextBox_TextChanged);
			// 
			// _FullName
			// 
			resources.ApplyResources(this._FullName, "_FullName");
			this._FullName.Name = "_FullName";
			this._FullName.UseVisualStyleBackColor = true;
			this._FullName.Click += new EventHandler(this._fullName_Click);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// _FullNameTextBox
			// 
			resources.ApplyResources(this._FullNameTextBox, "_FullNameTextBox");
			this._FullNameTextBox.Name = "_FullNameTextBox";
			this._FullNameTextBox.TextChanged += new EventHandler(this._fullNameTextBox_TextChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// groupBox4
			// 
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this._DepartmentTextBox);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this._CompanyTextBox);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this._TitleTextBox);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// _DepartmentTextBox
			// 
			resources.ApplyResources(this._DepartmentTextBox, "_DepartmentTextBox");
			this._DepartmentTextBox.Name = "_DepartmentTextBox";
			this._DepartmentTextBox.TextChanged += new EventHandler(this._departmentTextBox_TextChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// _CompanyTextBox
			// 
			resources.ApplyResources(this._CompanyTextBox, "_CompanyTextBox");
			this._CompanyTextBox.Name = "_CompanyTextBox";
			this._CompanyTextBox.TextChanged += new EventHandler(this._companyTextBox_TextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _TitleTextBox
			// 
			resources.ApplyResources(this._TitleTextBox, "_TitleTextBox");
			this._TitleTextBox.Name = "_TitleTextBox";
			this._TitleTextBox.TextChanged += new EventHandler(this._titleTextBox_TextChanged);
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this._FieldPanel);
			this.groupBox3.Controls.Add(this._TextBox_ShortName);
			this.groupBox3.Controls.Add(this._TextBox_Email);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _FieldPanel
			// 
			this._FieldPanel.Controls.Add(this._FieldToolStrip);
			resources.ApplyResources(this._FieldPanel, "_FieldPanel");
			this._FieldPanel.Name = "_FieldPanel";
			// 
			// _FieldToolStrip
			// 
			resources.ApplyResources(this._FieldToolStrip, "_FieldToolStrip");
			this._FieldToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this._FieldToolStrip.Items.AddRange(new ToolStripItem[] {
				this._FiledToolStripDropDownButton});
			this._FieldToolStrip.Name = "_FieldToolStrip";
			this._FieldToolStrip.RenderMode = ToolStripRenderMode.System;
			// 
			// _FiledToolStripDropDownButton
			// 
			this._FiledToolStripDropDownButton.AutoToolTip = false;
			this._FiledToolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this._FiledToolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
				this.emailToolStripMenuItem,
				this.email2ToolStripMenuItem,
				this.email3ToolStripMenuItem});
			resources.ApplyResources(this._FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
			this._FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
			this._FiledToolStripDropDownButton.DropDownItemClicked += new ToolStripItemClickedEventHandler(this._FiledToolStripDropDownButton_DropDownItemClicked);
			// 
			// emailToolStripMenuItem
			// 
			this.emailToolStripMenuItem.Name = "emailToolStripMenuItem";
			resources.ApplyResources(this.emailToolStripMenuItem, "emailToolStripMenuItem");
			// 
			// email2ToolStripMenuItem
			// 
			this.email2ToolStripMenuItem.Name = "email2ToolStripMenuItem";
			resources.ApplyResources(this.email2ToolStripMenuItem, "email2ToolStripMenuItem");
			// 
			// email3ToolStripMenuItem
			// 
			this.email3ToolStripMenuItem.Name = "email3ToolStripMenuItem";
			resources.ApplyResources(this.email3ToolStripMenuItem, "email3ToolStripMenuItem");
			// 
			// _TextBox_ShortName
			// 
			resources.ApplyResources(this._TextBox_ShortName, "_TextBox_ShortName");
			this._TextBox_ShortName.Name = "_TextBox_ShortName";
			this._TextBox_ShortName.TextChanged += new EventHandler(this._TextBox_ShortName_TextChanged);
			// 
			// _TextBox_Email
			// 
			resources.ApplyResources(this._TextBox_Email, "_TextBox_Email");
			this._TextBox_Email.Name = "_TextBox_Email";
			this._TextBox_Email.TextChanged += new EventHandler(this._TextBox_Email_TextChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this._HomeTelephoneTextBox);
			this.groupBox1.Controls.Add(this._FaxTextBox);
			this.groupBox1.Controls.Add(this._BuisnesTelephoneTextBox);
			this.groupBox1.Controls.Add(this._MobileTelephoneTextBox);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// _HomeTelephoneTextBox
			// 
			resources.ApplyResources(this._HomeTelephoneTextBox, "_HomeTelephoneTextBox");
			this._HomeTelephoneTextBox.Name = "_HomeTelephoneTextBox";
			this._HomeTelephoneTextBox.TextChanged += new EventHandler(this._homeTelephoneTextBox_TextChanged);
			// 
			// _FaxTextBox
			// 
			resources.ApplyResources(this._FaxTextBox, "_FaxTextBox");
			this._FaxTextBox.Name = "_FaxTextBox";
			this._FaxTextBox.TextChanged += new EventHandler(this._faxTextBox_TextChanged);
			// 
			// _BuisnesTelephoneTextBox
			// 
			resources.ApplyResources(this._BuisnesTelephoneTextBox, "_BuisnesTelephoneTextBox");
			this._BuisnesTelephoneTextBox.Name = "_BuisnesTelephoneTextBox";
			this._BuisnesTelephoneTextBox.TextChanged += new EventHandler(this._buisnesTelephoneTextBox_TextChanged);
			// 
			// _MobileTelephoneTextBox
			// 
			resources.ApplyResources(this._MobileTelephoneTextBox, "_MobileTelephoneTextBox");
			this._MobileTelephoneTextBox.Name = "_MobileTelephoneTextBox";
			this._MobileTelephoneTextBox.TextChanged += new EventHandler(this._mobiletelephoneTextBox_TextChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// MailUser
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.MinimumSize = new System.Drawing.Size(0, 351);
			this.Name = "MailUser";
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this._FieldPanel.ResumeLayout(false);
			this._FieldPanel.PerformLayout();
			this._FieldToolStrip.ResumeLayout(false);
			this._FieldToolStrip.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
