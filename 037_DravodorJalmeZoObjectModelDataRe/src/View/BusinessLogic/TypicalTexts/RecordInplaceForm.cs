/*
 * Edits one typical-text record: its text, its replace shortcut and the group it belongs to,
 * picked in a reference combo that also accepts a typed-in new group name. LoadObject and
 * InitNewObject both fill the controls from the object holder through _LoadRecordValues, which
 * also creates the RecordDeferredSaver and subscribes the control events that Shutdown later
 * removes. CanSave checks the fields in a fixed order and reports problems through two error
 * providers. On save, text that does not resolve to an existing group arms the deferred saver with
 * a name. SaveCompleted then moves the group OID it produced into the combo and makes it the new
 * baseline for Dirty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;

using Dravodor.FUIS;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts {
	[ToolboxItem(false)]
	[Browsable(false)]
	public class RecordInplaceForm : BasePropertiesControl {
		public static string UniqueName = typeof (RecordInplaceForm).FullName;
		/// <summary>
		/// Created anew in each _LoadRecordValues call; _FillObjectHolder, SaveCompleted and
		/// DictionaryDirty all dereference it, so a load must come first.
		/// </summary>
		private RecordDeferredSaver _RecordDeferredSaver;
		/// <summary>
		/// Holds the provider's original error icon, because _ValidateDictionaryValue swaps in an
		/// information icon and each error path must put this one back.
		/// </summary>
		private Icon _ErrorIcon;
		/// <summary>
		/// Value read from the deferred saver at load; when it is not blank, the DictionaryName
		/// setter writes it instead of the assigned value.
		/// </summary>
		private string _HiddenValue;
		/// <summary>
		/// Set when the user types into the group combo and cleared on value selection or save;
		/// only typed names are checked for duplicates in CanSave.
		/// </summary>
		private bool _IsHandInput;

		/// <summary>
		/// _ErrorProvider2 serves the two text boxes and _ErrorProvider serves the group combo,
		/// which sits in column 3 of the table beside its label.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources =
				new global::System.ComponentModel.ComponentResourceManager(typeof (RecordInplaceForm));
			this._TextBoxText = new global::System.Windows.Forms.TextBox();
			this._TextBoxTextCode = new global::System.Windows.Forms.TextBox();
			this._LabelTextCode = new global::System.Windows.Forms.Label();
			this._LabelTextGroup = new global::System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
			this._ComboBoxTextGroup = new ObjectReferenceValueEditorControl();
			this._ErrorProvider = new global::System.Windows.Forms.ErrorProvider(this.components);
			this._ErrorProvider2 = new global::System.Windows.Forms.ErrorProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)(this._ErrorProvider2)).BeginInit();
			this.SuspendLayout();
			// 
			// _TextBoxText
			// 
			resources.ApplyResources(this._TextBoxText, "_TextBoxText");
			this._ErrorProvider2.SetIconPadding(this._TextBoxText, ((int)(resources.GetObject("_TextBoxText.IconPadding"))));
			this._TextBoxText.Name = "_TextBoxText";
			// 
			// _TextBoxTextCode
			// 
			resources.ApplyResources(this._TextBoxTextCode, "_TextBoxTextCode");
			this._TextBoxTextCode.Name = "_TextBoxTextCode";
			// 
			// _LabelTextCode
			// 
			resources.ApplyResources(this._LabelTextCode, "_LabelTextCode");
			this._LabelTextCode.Name = "_LabelTextCode";
			// 
			// _LabelTextGroup
			// 
			resources.ApplyResources(this._LabelTextGroup, "_LabelTextGroup");
			this._LabelTextGroup.Name = "_LabelTextGroup";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this._LabelTextCode, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._LabelTextGroup, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this._TextBoxTextCode, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._ComboBoxTextGroup, 3, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// _ComboBoxTextGroup
			// 
			resources.ApplyResources(this._ComboBoxTextGroup, "_ComboBoxTextGroup");
			this._ComboBoxTextGroup.Autocomplete = false;
			this._ComboBoxTextGroup.ButtonImageEdit = ((global::System.Drawing.Image)(resources.GetObject("_ComboBoxTextGroup.ButtonImageEdit")));
			this._ComboBoxTextGroup.ButtonImageOpen = ((global::System.Drawing.Image)(resources.GetObject("_ComboBoxTextGroup.ButtonImageOpen")));
			this._ComboBoxTextGroup.ContentsRestriction = null;
			this._ComboBoxTextGroup.DisableAutoselect = false;
			this._ComboBoxTextGroup.DisplayAttributeTag = null;
			this._ComboBoxTextGroup.EnteredValueMustContainsInContentsList = true;
			this._ComboBoxTextGroup.FormManager = null;
			this._ComboBoxTextGroup.Name = "_ComboBoxTextGroup";
			this._ComboBoxTextGroup.ReadOnly = false;
			this._ComboBoxTextGroup.RecursiveDictionaryQuery = false;
			this._ComboBoxTextGroup.SelectButtonOnly = false;
			this._ComboBoxTextGroup.SelectIfContentMatched = false;
			this._ComboBoxTextGroup.UseObjectModelForm = false;
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _ErrorProvider2
			// 
			this._ErrorProvider2.ContainerControl = this;
			// 
			// RecordInplaceForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this._TextBoxText);
			this.Name = "RecordInplaceForm";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			((global::System.ComponentModel.ISupportInitialize)(this._ErrorProvider2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public RecordInplaceForm() {
			this.InitializeComponent();

			FontApplier.ApplyFont(this);

			_ErrorIcon = this._ErrorProvider.Icon;
		}

		// Default display name for newly created forms
		protected override string CurrentDisplayName {
			get {
				// A record that already has a display name keeps it; a new one without it shows
				// the default form name.
				if (null != ObjectHolder && ObjectHolder[PropertyTags.DisplayName].Exists) {
					return base.CurrentDisplayName;
				}

				return Resource.TypicalTextRecordInplaceDefaultFormName;
			}
		}

		protected override string CreationFormText {
			get { return Resource.TypicalTextRecordInplaceDefaultFormName; }
		}

		protected override string FormUniqueName {
			get { return UniqueName; }
		}

		protected override string MessageBoxCaption {
			get { return Resource.TypicalTextRecordInplaceFormName; }
		}

		public override void LoadObject(
			IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			// Runs after the base call, because it reads ObjectHolder, which the base load has
			// just supplied.
			this._LoadRecordValues();
		}

		public override void InitNewObject(
			IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
			base.InitNewObject(newObject, contextContainerAttribute, objectSite);
			this._LoadRecordValues();
		}

		protected override string[] StandardActionNamesToHide {
			get {
				return new string[] {StandardActionNames.ActionDeleteObject};
			}
		}

		protected override void ActivateRoutine() {
			// A preset group is applied on activation; the InitialTextGroupOID setter covers the
			// case where it is set after activation.
			if(false == Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(this.InitialTextGroupOID)) {
				this._ComboBoxTextGroup.Value = this.InitialTextGroupOID;
			}

			base.ActivateRoutine();
		}

		public override bool CanSave {
			get {
				// An inactive form shows no fields, so nothing is validated.
				if(false == this.Activated) {
					return true;
				}
				// Checks run in order and the first failure returns, so errors for later fields
				// are neither set nor cleared on that pass.
				if(this._TextBoxText.TextLength == 0) {
					this._ErrorProvider2.SetError(this._TextBoxText, Resource.RecordTextCannotBeEmpty);
					return false;
				}

				if(string.IsNullOrWhiteSpace(this.DictionaryName)) {
					this._ErrorProvider.Icon = this._ErrorIcon;
					this._ErrorProvider.SetError(
						this._ComboBoxTextGroup, Resource.DictionaryNameInvalid);
					// The negative padding draws the icon over the right edge of the combo instead
					// of beyond it.
					this._ErrorProvider.SetIconPadding(this._ComboBoxTextGroup, -59);
					return false;
				}

				// A group picked from the list always matches its own name, so only typed names
				// are counted against existing groups.
				if(this._IsHandInput && this._WhereThereSuchName() > 0) {
					this._ErrorProvider.Icon = this._ErrorIcon;
					this._ErrorProvider.SetIconPadding(this._ComboBoxTextGroup, -59);
					this._ErrorProvider.SetError(
						this._ComboBoxTextGroup, string.Format(Resource.ViewAlreadyExist, this.DictionaryName));
					return false;
				}

				this._ErrorProvider2.SetError(this._TextBoxText, string.Empty);

				// The shortcut text and this record's Id are passed to the lookup; a true result
				// blocks the save.
				if(TypicalTextsResolverHelper.IsExsitReplaceShortcut(
					this.ObjectHolder.Session, this._TextBoxTextCode.Text, this.ObjectHolder.Id)) {
					this._ErrorProvider2.SetError(this._TextBoxTextCode, Resource.TextRecordWithSameCodeExists);
					this._ErrorProvider2.SetIconPadding(this._TextBoxTextCode, -20);
					return false;
				}

				this._ErrorProvider2.SetError(this._TextBoxTextCode, string.Empty);
				return base.CanSave;
			}
		}

		/// <summary>
		/// Counts entries under the groups hierarchy of the text groups dictionary whose
		/// DisplayName equals the combo's current text, using a single equality test joined by AND.
		/// </summary>
		private int _WhereThereSuchName() {
			string name = this.DictionaryName;
			var category = this.ObjectHolder.Parent;

			var restriction =
				new TableRestrictionHelper(
					DS.resAND.ConstVal,
					new PropertyRestrictionHelper(
						PropertyTags.DisplayName, name, DS.relopEQ.ConstVal));
			return this.ObjectHolder.Session.ObjectDataManager.GetChildrenCount(
				Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TextGroupsDictionary,
				GroupsDictionary.Attributes.GroupsHierarchy.Tag, restriction.GetTableRestriction());
		}

		protected override void SaveRoutine() {
			// The deferred saver must be armed before the base save runs.
			this._FillObjectHolder();
			base.SaveRoutine();
		}

		public override void SaveCompleted() {
			// A non-empty OID means the saver produced a group during this save; it is moved into
			// the combo and reset to Empty so a later save does not reuse it.
			if (false == this._RecordDeferredSaver.DictionaryGroupOID.IsEmptyOrUnspecified()) {
				this._ComboBoxTextGroup.Value = this._RecordDeferredSaver.DictionaryGroupOID;
				this._RecordDeferredSaver.DictionaryGroupOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Empty;
			}
			if (this._ComboBoxTextGroup.Value != null) {
				// The saved group becomes the baseline that DictionaryDirty and
				// ProcessValueChanged compare against.
				this._ComboBoxTextGroupInitialValueOID = (OID)this._ComboBoxTextGroup.Value;
			}
			
			this._ErrorProvider.SetError(this._ComboBoxTextGroup, string.Empty);
			this._IsHandInput = false;
			base.SaveCompleted();
		}

		/// <summary>
		/// Fallback group name used when the combo text is blank at save time.
		/// </summary>
		public string FieldDisplayName {
			get;
			set;
		}

		private void _FillObjectHolder() {
			// True means the combo text matched an existing group, so no group is deferred.
			if(this._ComboBoxTextGroup.ResolveValue()) {
				return;
			}

			this._RecordDeferredSaver.Deactivate();
			// For example, with a blank combo and FieldDisplayName "Notes", the saver is activated
			// with "Notes".
			string name = string.IsNullOrWhiteSpace(this.DictionaryName) ? this.FieldDisplayName : this.DictionaryName;
			this._RecordDeferredSaver.Activate(name);
		}

		public string DictionaryName {
			get { return this._ComboBoxTextGroup.FormattedValue; }
			set {
				// Once the record has a loaded or saved group OID, assignments are ignored; before
				// that, a non-blank hidden value wins over the assigned one.
				if (false == this._ComboBoxTextGroupInitialValueOID.IsEmptyOrUnspecified()) {
					return;
				}
				this._ComboBoxTextGroup.FormattedValue = string.IsNullOrWhiteSpace(this._HiddenValue) ? value : this._HiddenValue;
			}
		}

		private void _LoadRecordValues() {
			this._ErrorProvider.SetError(this._ComboBoxTextGroup, string.Empty);

			// Binds the combo to the category's Group attribute so its lookups and values refer to
			// text groups.
			this._ComboBoxTextGroup.Attribute =
				this.ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.Group.Tag];
			var propHolder = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.Text.Tag];

			if (null != propHolder && propHolder.Exists) {
				this._TextBoxText.Text = propHolder.NormalizedMultiLineStringValue;
			} else {
				// Missing properties clear the box so text from a previously loaded record does
				// not remain.
				this._TextBoxText.Text = string.Empty;
			}

			propHolder = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.ReplaceShortcut.Tag];
			if (null != propHolder && propHolder.Exists) {
				this._TextBoxTextCode.Text = propHolder.StringValue;
			} else {
				this._TextBoxTextCode.Text = string.Empty;
			}

			propHolder = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.Group.Tag];
			if (null != propHolder && propHolder.Exists) {
				// Sets both the shown value and the baseline that later changes are measured from.
				this._ComboBoxTextGroup.Value = this._ComboBoxTextGroupInitialValueOID = propHolder.OID;
			}

			this._RecordDeferredSaver = new RecordDeferredSaver(this.ObjectHolder);
			this._HiddenValue = this._RecordDeferredSaver.GetHiddenValue(this.ObjectHolder);
			if(false == string.IsNullOrEmpty(this._HiddenValue)) {
				this.DictionaryName = this._HiddenValue;
			}
			// Handlers are attached only after the fields are filled, so the first load neither
			// marks the form dirty nor sets _IsHandInput.
			this._ComboBoxTextGroup.OnValueChanged += this._ComboBoxTextGroup_OnValueChanged;
			this._ComboBoxTextGroup.OnTextChanged += this._ComboBoxTextGroup_OnTextChanged;
			this._ComboBoxTextGroup.UnresolvedTextInputted += this._ComboBoxTextGroup_UnresolvedTextInputted;
			this._ComboBoxTextGroup.DisableAutoselect = true;
			this._ComboBoxTextGroup.SelectIfContentMatched = true;
			this._TextBoxText.TextChanged += this._TextBoxText_TextChanged;
			this._TextBoxTextCode.TextChanged += this._TextBoxTextCode_TextChanged;
		}

		private void _ComboBoxTextGroup_OnTextChanged(object sender, EventArgs e) {
			// Typing shows a hint at once and raises DirtyChanged so the host re-reads Dirty.
			this._IsHandInput = true;
			this._ValidateDictionaryValue();
			this.RaiseDirtyChanged(EventArgs.Empty);
		}

		private bool _ValidateDictionaryValue() {
			// A blank name shows the error icon; any other text shows the information icon with
			// the note that a new dictionary is created automatically.
			if (string.IsNullOrWhiteSpace(this.DictionaryName)) {
				this._ErrorProvider.Icon = this._ErrorIcon;
				this._ErrorProvider.SetError(
					this._ComboBoxTextGroup, Resource.DictionaryNameInvalid);
				this._ErrorProvider.SetIconPadding(this._ComboBoxTextGroup, -59);
				return false;
			}

			this._ErrorProvider.Icon = Resource.information;
			this._ErrorProvider.SetError(
				this._ComboBoxTextGroup, Resource.NewDictionaryCreatedAutomatically);
			this._ErrorProvider.SetIconPadding(this._ComboBoxTextGroup, -59);
			return true;
		}

		public override bool Dirty {
			get { return base.Dirty || this.DictionaryDirty; }
		}

		/// <summary>
		/// The combo text matching the saver's hidden value counts as clean; otherwise a chosen OID
		/// is compared with the baseline, and unresolved text falls back to _DictionaryDirty.
		/// </summary>
		private bool DictionaryDirty {
			get {
				var currentValue = this._RecordDeferredSaver.GetHiddenValue(this.ObjectHolder);
				// Two null strings compare equal here, so a blank combo with no hidden value
				// counts as clean.
				if (0 == string.Compare(this.DictionaryName, currentValue)) {
					return false;
				}
				if (this._ComboBoxTextGroup.Value is OID) {
					return false == this._ComboBoxTextGroupInitialValueOID.IsEquals((OID)this._ComboBoxTextGroup.Value);
				}
				return _DictionaryDirty;
			}
		}

		private void _ComboBoxTextGroup_UnresolvedTextInputted(object sender, CancelEventArgs e) {
			// Text typed into the combo that matches no group is handed to the helper together
			// with the session and this form's caption.
			RecordGruopCreateHelper.CreateNewRecordGroup(this.ObjectHolder.Session, this._ComboBoxTextGroup, this.FormText);
		}

		private void _ComboBoxTextGroup_OnValueChanged(object sender, EventArgs e) {
			this._IsHandInput = false;
			// A cleared value reports no change and keeps any error shown on the combo.
			if (this._ComboBoxTextGroup.Value == null) {
				return;
			}

			// Reports the change from the baseline OID to the newly chosen one.
			this.ProcessValueChanged("Typical text group", this._ComboBoxTextGroupInitialValueOID, (OID)this._ComboBoxTextGroup.Value);
			this._ErrorProvider.SetError(this._ComboBoxTextGroup, string.Empty);
		}

		private void _TextBoxTextCode_TextChanged(object sender, EventArgs e) {
			this.ProcessStringValueChanged(sender as Control, "Replace shortcut");
		}

		private void _TextBoxText_TextChanged(object sender, EventArgs e) {
			this.ProcessStringValueChanged(sender as Control, "Display name");
			// Any edit removes the empty-text error set by CanSave.
			this._ErrorProvider2.SetError(this._TextBoxText, string.Empty);
		}

		/// <summary>
		/// Stays Unspecified until a group is loaded or saved; while it does, DictionaryName may
		/// still be written.
		/// </summary>
		private DS.OID _ComboBoxTextGroupInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		/// <summary>
		/// True until Shutdown, so unresolved combo text counts as a change while the form is open.
		/// </summary>
		private bool _DictionaryDirty = true;

		public OID InitialTextGroupOID {
			get { return this._InitialTextGroupOID; }
			set {
				this._InitialTextGroupOID = value;
				// Before activation, only the value is stored, and ActivateRoutine pushes it into
				// the combo later.
				if(false == Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(this._InitialTextGroupOID) && this.Activated) {
					this._ComboBoxTextGroup.Value = this._InitialTextGroupOID;
				}
			}
		}

		private OID _InitialTextGroupOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

		public override void Shutdown() {
			// Clears the fallback so unresolved combo text no longer reports changes, then
			// detaches every handler added in _LoadRecordValues.
			this._DictionaryDirty = false;
			this._ErrorProvider2.SetError(this._TextBoxText, string.Empty);
			this._ComboBoxTextGroup.OnValueChanged -= this._ComboBoxTextGroup_OnValueChanged;
			this._ComboBoxTextGroup.UnresolvedTextInputted -= this._ComboBoxTextGroup_UnresolvedTextInputted;
			this._ComboBoxTextGroup.OnTextChanged -= this._ComboBoxTextGroup_OnTextChanged;
			this._TextBoxText.TextChanged -= this._TextBoxText_TextChanged;
			this._TextBoxTextCode.TextChanged -= this._TextBoxTextCode_TextChanged;

			base.Shutdown();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;
		private global::System.Windows.Forms.TextBox _TextBoxText;
		private global::System.Windows.Forms.TextBox _TextBoxTextCode;
		private global::System.Windows.Forms.Label _LabelTextCode;
		private global::System.Windows.Forms.Label _LabelTextGroup;
		private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private ObjectReferenceValueEditorControl _ComboBoxTextGroup;
		private ErrorProvider _ErrorProvider;
		private ErrorProvider _ErrorProvider2;
	}
}
