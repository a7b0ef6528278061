/*
 * Edits a reminder object in a WinForms properties control: a recurrence settings child control in
 * the top pane, and in the bottom pane the due period, author, send-to-author flag, task type,
 * content text and recipients. When the control loads, ActivateRoutine copies attribute values
 * from the ObjectHolder into the controls and records baseline values. Edits are pushed back
 * through the base class's Process*ValueChanged helpers or written directly into the holder. Dirty
 * state combines the base class, the recurrence control, the recipients flag and the
 * send-to-author flag; SaveCompleted resets these flags and the baselines. The chosen task type is
 * kept in user settings and offered again when the next new reminder is created.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls;
using PP = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using RT = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reminder.Attributes;
using Task = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;
using OID = DS.OID;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups;
using Objects = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects;


namespace Dravodor.JalmeZo.EDMS.Plugins.Reminders {
	/// <summary>
	/// Hidden from the designer toolbox and property browser; it is created by the form framework,
	/// not dropped onto other forms.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	[System.ComponentModel.Browsable( false )]
	public class ReminderForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl, System.Configuration.IPersistComponentSettings {
		/// <summary>
		/// Due period in whole days as last loaded or saved; passed as the old value when the
		/// period editor changes.
		/// </summary>
		private int _OldDueDate;
		/// <summary>
		/// Send-to-author state as last loaded or saved; a checkbox change is dirty only while it
		/// differs from this.
		/// </summary>
		private bool _SendToAuthor;
		private bool _DirtyCheckedSentToAuthor;
		/// <summary>
		/// Author OID as last loaded or saved, or Unspecified when no author was set; used as the
		/// old value for author changes.
		/// </summary>
		private OID _AuthorInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		/// <summary>
		/// Recipient OIDs currently shown in the recipients box and preselected in the picker.
		/// </summary>
		private OID[] _UsersToSend = new OID[0];

		/// <summary>
		/// Child-control events are hooked here once for the control's lifetime, unlike the value
		/// handlers, which are hooked and unhooked on activation.
		/// </summary>
		public ReminderForm() {
			this.InitializeComponent();
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont( this );
			_RecurrentSettings.HeightControlChanged += _RecurrentSettings_HeightControlChanged;
			_RecurrentSettings.DirtyChanged += _RecurrentSettings_DirtyChanged;
		}

		/// <summary>
		/// Access to the author picker needs both existence checks to pass: for rights [true,
		/// false] the author editor is disabled and the send-to-author box hidden.
		/// </summary>
		private void _InitializeControls() {
			timeSpanEditControl1.Filter = Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Time | Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Days | Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Weeks;
			_Author.Attribute = ObjectHolder.Category[RoutePoint.Attributes.Author.Tag];
			_Author.FormManager = FormManager;
			_Author.DictionaryOID = UserDictionary.OID;

			// The two results are read by position, in the same order as the requested OIDs.
			var rights = this.ObjectHolder.Session.ObjectDataManager.GetExistance( new[] { Groups.UserGroupSendTaskBehalfAnotherPerson, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.RoutePoint.ViseOfExecution.Category.OID } );
			var alloved = rights[0] && rights[1];

			_Author.Enabled = alloved;
			_SendToAuthorCheckBox.Visible = alloved;
		}

		#region Handlers
		private void _RecurrentSettings_DirtyChanged( object sender, EventArgs e ) {
			RaiseDirtyChanged( e );
		}

		/// <summary>
		/// Grows or shrinks the recurrence pane to the child's reported height plus a 3-pixel
		/// margin and moves the splitter to match; an exception from setting the splitter distance
		/// is swallowed so the resize itself still applies.
		/// </summary>
		private void _RecurrentSettings_HeightControlChanged( object sender, EventArgs e ) {
			var size = _RecurrentSettings.Size;
			size.Height = _RecurrentSettings.ControlHeight + 3;
			_RecurrentSettings.Size = size;
			try {
				_SplitContainer.SplitterDistance = size.Height;
			} catch { }
		}
		#endregion

		#region Properties
		protected override string FormUniqueName {
			get {
				return ReminderFormInfo.UniqueName;
			}
		}

		protected override string MessageBoxCaption {
			get {
				return Resources.ReminderForm_Name;
			}
		}

		protected override string CreationFormText {
			get {
				return Resources.ReminderForm_Name;
			}
		}

		/// <summary>
		/// Falls back to the form's own name when no object is bound or the object has no display
		/// name yet.
		/// </summary>
		protected override string CurrentDisplayName {
			get {
				if( object.ReferenceEquals( ObjectHolder, null ) || !ObjectHolder[PP.DisplayName].Exists )
					return Resources.ReminderForm_Name;

				return base.CurrentDisplayName;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Activates control after creation or loading.
		/// </summary>
		public override void Activate() {
			// Value-change handlers are hooked last and removed in Deactivate, so the two calls
			// must stay paired.
			base.Activate();
			InplaceFormCollectionContainer.ActionDeleteVisibility = true;
			_RecurrentSettings.Activate();
			_AdviseOnValuesChanged();
		}


		public override bool IsDeleteUserInteractive {
			get {
				return true;
			}
		}


		/// <summary>
		/// Initializes new reminder object.
		/// </summary>
		/// <param name="newObject">New reminder object.</param>
		/// <param name="contextContainerAttribute">Attribute description creation context container.</param>
		/// <param name="objectSite">Current object site.</param>
		public override void InitNewObject( Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder newObject, Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder contextContainerAttribute, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite ) {
			// A freshly created reminder starts with a one-time recurrence.
			base.InitNewObject( newObject, contextContainerAttribute, objectSite );
			_RecurrentSettings.InitNewObject( newObject, contextContainerAttribute, objectSite );
			if( IsNew )
				_RecurrentSettings.TypesOfRecurrent = Objects.OnceOID;
		}

		/// <summary>
		/// Sets values to controls.
		/// </summary>
		/// <param name="loadedObject">Object holder.</param>
		/// <param name="contextContainerAttribute">Attribute description holder.</param>
		/// <param name="objectSite">Current object site.</param>
		public override void LoadObject( Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder loadedObject, Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder contextContainerAttribute, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite ) {
			base.LoadObject( loadedObject, contextContainerAttribute, objectSite );
			_RecurrentSettings.LoadObject( loadedObject, contextContainerAttribute, objectSite );
		}

		public override void Deactivate() {
			base.Deactivate();
			_RecurrentSettings.Deactivate();
			_UnadviseOnValuesChanged();
		}

		/// <summary>
		/// Fills every control from the bound object. The steps at the end run in order: task type
		/// setup, author controls, then control state, so the licence check can disable controls
		/// enabled earlier.
		/// </summary>
		protected override void ActivateRoutine() {
			base.ActivateRoutine();
			timeSpanEditControl1.OnValueChanged += new Dravodor.FUIS.TimeSpanControl.TimeSpanEditControl.ValueChanged( this.TimeSpanEditControl1_OnValueChanged );

			// The linked document's holder is opened only to read its display name and is disposed
			// straight away.
			if( ObjectHolder[RT.LinkedDocument.Tag].Exists ) {
				using( var documentHolderInfo = ObjectHolder[RT.LinkedDocument.Tag].OpenObject() )
					_TextBox_LinkedDocument.Text = documentHolderInfo.DisplayName;
			} else {
				_TextBox_LinkedDocument.Text = string.Empty;
			}

			_TextBox_DocumentContent.Text = string.Empty;
			if( ObjectHolder[RT.EDMS_FIELD_DOCUMENT_CONTENT.Tag].Exists )
				_TextBox_DocumentContent.Text = ObjectHolder[RT.EDMS_FIELD_DOCUMENT_CONTENT.Tag].StringValue;

			// Stored due period in days; 0 when the attribute is missing.
			int der;
			if( ObjectHolder[ExternalModules.EDMS.RecurrentTasks.Schema.Reminder.Attributes.DueDate.Tag].Exists )
				der = ObjectHolder[ExternalModules.EDMS.RecurrentTasks.Schema.Reminder.Attributes.DueDate.Tag].IntValue;
			else
				der = 0;

			_SetTimeSpanEdit( der );

			// Attaches the typical-text helper for the task group to the content box.
			TypicalTextResolver.AppendTextBox( _TextBox_DocumentContent, ExternalModules.EDMS.Schema.TypicalText.Groups.Task.ID );
			_UsersToSend = new OID[0];

			var oidsp = ObjectHolder[RT.Recipients.Tag];
			// An existing object without stored recipients shows the acting user without writing
			// it back. A new object always writes the acting user as its only recipient, because
			// the list was emptied just above, which also marks the control dirty.
			if( !IsNew ) {
				if( oidsp.Exists )
					_UsersToSend = oidsp.OIDs;
				else
					_UsersToSend = new[] { ObjectHolder.Session.ActAsUserOID };
			} else {
				if( _UsersToSend.Length == 0 )
					_ProcessRecipientsChanged( ObjectHolder.Session.ActAsUserOID );
			}
			_RefreshRecipientsBox();

			_InitializeTaskTypeValue();
			_LoadTaskTypeValue();
			_InitializeControls();
			_LoadControlsValues();
			_UpdateControlState();
		}

		/// <summary>
		/// False when nothing is bound, or when the licence value is missing or does not parse as a
		/// boolean.
		/// </summary>
		private bool _LicenseAllowed {
			get {
				if( ObjectHolder == null || Session == null )
					return false;

				bool isLicenseValueOK;
				bool.TryParse( Session.GetLicenseValue( "EDMS_Reminders" ), out isLicenseValueOK );
				return isLicenseValueOK;
			}
		}

		/// <summary>
		/// Three cases. New object: baseline 0, editor set to 1 day and the handler called
		/// directly, so DueDate becomes 1. Stored 0: only the unit switches to weeks and the editor
		/// value is left as is. Otherwise, e.g. 3: the baseline becomes 3 and the editor shows 3
		/// days.
		/// </summary>
		private void _SetTimeSpanEdit( int dueDate ) {
			if( IsNew ) {
				_OldDueDate = 0;
				timeSpanEditControl1.SelectedSpanType = Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Days;
				timeSpanEditControl1.TimeSpanValue = new TimeSpan( 1, 0, 0, 0 );
				TimeSpanEditControl1_OnValueChanged( null, null );
				return;
			}

			if( dueDate == 0 ) {
				_OldDueDate = dueDate;
				timeSpanEditControl1.SelectedSpanType = Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Weeks;
				return;
			}

			_OldDueDate = dueDate;
			timeSpanEditControl1.TimeSpanValue = new TimeSpan( _OldDueDate, 0, 0, 0 );
		}

		/// <summary>
		/// Author comes from the Author attribute, else the acting user for a new object, else the
		/// object's owner, else empty. Send-to-author defaults to true for a new object and false
		/// for an existing one without a stored value.
		/// </summary>
		private void _LoadControlsValues() {
			var author = ObjectHolder[RoutePoint.Attributes.Author.Tag];
			if( author != null && author.Exists ) {
				_Author.Value = author.OID;
			} else {
				if( IsNew ) {
					_Author.Value = ObjectHolder.Session.ActAsUserOID;
				} else {
					var owner = ObjectHolder[ExternalModules.EDMS.Schema.PropertyTags.Object.Owner];
					if( owner != null && owner.Exists )
						_Author.Value = owner.OID;
					else
						_Author.Value = null;
				}
			}

			var sendToAuthor = ObjectHolder[RT.EDMS_FIELD_SEND_TO_AUTOR.Tag];
			if( sendToAuthor != null && sendToAuthor.Exists ) {
				_SendToAuthorCheckBox.Checked = _SendToAuthor = sendToAuthor.BoolValue;
			} else {
				if( IsNew ) {
					_SendToAuthorCheckBox.Checked = _SendToAuthor = true;
				} else {
					_SendToAuthorCheckBox.Checked = _SendToAuthor = false;
				}
			}

			// The baseline is reset before each load so that an empty author leaves it
			// Unspecified.
			_AuthorInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			if( _Author.Value != null ) {
				_AuthorInitialValueOID = (OID)_Author.Value;
			}
		}

		private void _UpdateControlState() {
			// The group check returns one result per group asked; only the first is used here.
			if( ObjectHolder.Session.IsUserInGroups( Groups.UserGroupSendTaskBehalfAnotherPerson )[0] ) {
				_SendToAuthorCheckBox.Enabled = true;
			} else {
				_SendToAuthorCheckBox.Enabled = false;
			}

			// Without the EDMS_Reminders licence every editor is disabled, overriding any earlier
			// Enabled settings.
			if( !_LicenseAllowed ) {
				_RecurrentSettings.Enabled = false;
				_TextBox_DocumentContent.Enabled = false;
				_TaskType.Enabled = false;
				_Author.Enabled = false;
				timeSpanEditControl1.Enabled = false;
				_ButtonRecipients.Enabled = false;
				_SendToAuthorCheckBox.Enabled = false;
			}
		}

		/// <summary>
		/// An empty author is never pushed to the object, but validation still runs so the error
		/// icon appears or clears.
		/// </summary>
		private void _Author_OnValueChanged( object sender, EventArgs e ) {
			if( _Author.Value != null ) {
				ProcessValueChanged( RoutePoint.Attributes.Author.Tag, _AuthorInitialValueOID, (OID)_Author.Value );
			}

			_ValidateControlsValues();
		}

		#region Task type
		/// <summary>
		/// Task type as last loaded or saved; the old value for task type changes.
		/// </summary>
		private OID _TaskTypeInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

		private void _InitializeTaskTypeValue() {
			_TaskType.Attribute = ObjectHolder.Category[RT.EDMS_FIELD_DOC_TYPE.Tag];
			_TaskType.FormManager = FormManager;

			// Limits the task type list to entries whose ShowInTaskMaster property is true.
			var restriction = new TableRestrictionHelper( 4, new IRestrictionHelper[] {
				new PropertyRestrictionHelper(
					ExternalModules.EDMS.Schema.PropertyTags.TaskSubsystem_TaskType.ShowInTaskMaster, true, 4 ) } );
			_TaskType.ContentsRestriction = restriction.GetTableRestriction();
		}

		/// <summary>
		/// A new object without a task type gets the first list entry, and that choice is pushed to
		/// the object immediately, not left as display only.
		/// </summary>
		private void _LoadTaskTypeValue() {
			var value = ObjectHolder[RT.EDMS_FIELD_DOC_TYPE.Tag];
			if( value != null && value.Exists ) {
				_TaskType.Value = value.OID;
			} else if( IsNew ) {
				_TaskType.SetSelectionOnFirstItem();
				_TaskTypeValueChanged();
			}

			if( _TaskType.Value != null ) {
				_TaskTypeInitialValueOID = (OID)_TaskType.Value;
			}
		}
		#endregion
		#endregion

		#region Settings
		/// <summary>
		/// Created lazily on first use, so settings calls made before activation still work.
		/// </summary>
		internal Settings Settings {
			get {
				if( _Settings == null )
					_Settings = new Settings();

				return _Settings;
			}
		}
		Settings _Settings;
		#endregion

		#region Recipients
		/// <summary>
		/// Set when recipients change, cleared by SaveCompleted; part of Dirty.
		/// </summary>
		bool _DirtyRecipients;

		/// <summary>
		/// Writes the recipients to the object, caches them for display and preselection, and
		/// raises DirtyChanged. It does not refresh the text box; callers do that.
		/// </summary>
		private void _ProcessRecipientsChanged( params OID[] users ) {
			ObjectHolder[RT.Recipients.Tag].OIDs = users;
			_UsersToSend = users;
			_DirtyRecipients = true;
			RaiseDirtyChanged( EventArgs.Empty );
		}
		#endregion

		#region Advise/Unadvise/UpdateOnValuesChangeMethods
		private void _AdviseOnValuesChanged() {
			_TextBox_DocumentContent.TextChanged += _TextBox_Note_TextChanged;
			_TaskType.OnValueChanged += _TaskType_OnValueChanged;
			_Author.OnValueChanged += _Author_OnValueChanged;
		}

		/// <summary>
		/// Refreshes the empty-content error before pushing the text to the object.
		/// </summary>
		private void _TextBox_Note_TextChanged( object sender, EventArgs e ) {
			_UpdateStatusTextBoxDocumentContent();
			ProcessStringValueChanged( _TextBox_DocumentContent, RT.EDMS_FIELD_DOCUMENT_CONTENT.Tag );
		}

		private void _UnadviseOnValuesChanged() {
			_TextBox_DocumentContent.TextChanged -= _TextBox_Note_TextChanged;
			_TaskType.OnValueChanged -= _TaskType_OnValueChanged;
			_Author.OnValueChanged -= _Author_OnValueChanged;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Pushes the new task type and stores it in user settings, so LoadComponentSettings can
		/// preselect it for the next new reminder.
		/// </summary>
		private void _TaskType_OnValueChanged( object sender, EventArgs e ) {
			_TaskTypeValueChanged();
			var oid = (OID)_TaskType.Value;
			Settings.TaskType = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString( oid );
		}

		private void _TaskTypeValueChanged() {
			ProcessObjectReferenceValueChanged( _TaskTypeInitialValueOID, _TaskType, ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE );
		}
		#endregion

		/// <summary>
		/// Fails without a bound object or parent; otherwise detaches the reminder from its
		/// parent's Documents attribute under a wait cursor.
		/// </summary>
		protected override Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus DeleteRoutine() {
			using( new Dravodor.FUIS.SystemWaitCursor() ) {
				if( ObjectHolder == null || ObjectHolder.Parent == null )
					return ActionStatus.Failed;

				Session.ObjectDataManager.RemoveChild( ObjectHolder.Parent.Id, ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, ObjectHolder.Id );
				return ActionStatus.Done;
			}
		}

		/// <summary>
		/// Does operations to prepare the shutdown.
		/// </summary>
		public override void Shutdown() {
			base.Shutdown();
			// Removes the period handler added in ActivateRoutine.
			timeSpanEditControl1.OnValueChanged -= new Dravodor.FUIS.TimeSpanControl.TimeSpanEditControl.ValueChanged( this.TimeSpanEditControl1_OnValueChanged );
			_RecurrentSettings.Shutdown();
		}

		/// <summary>
		/// Gets or sets true if manager must save OD of the control automatically, otherwise false.
		/// </summary>
		protected override bool SaveAllowed {
			// Always true while inactive. An existing object whose recurrence settings have no
			// enable changes gets its recurrence status forced on first. It then refuses to save
			// when recurrence cannot save or the author is missing. The final single & evaluates
			// both operands, so the content error icon is refreshed even when the base class
			// refuses.
			get {
				if( !Activated )
					return true;

				if( !IsNew && !_RecurrentSettings.IsEnableDirty ) {
					_RecurrentSettings.Status = true;
				}

				if( !_RecurrentSettings.CanSave )
					return false;

				if( !_ValidateControlsValues() )
					return false;

				return base.SaveAllowed & _UpdateStatusTextBoxDocumentContent();
			}
		}

		/// <summary>
		/// Empty content shows an error beside the box and returns false; otherwise clears the
		/// error and returns true.
		/// </summary>
		private bool _UpdateStatusTextBoxDocumentContent() {
			if( string.IsNullOrEmpty( _TextBox_DocumentContent.Text ) ) {
				_ErrorProvider.SetIconPadding( _TextBox_DocumentContent, -17 );
				_ErrorProvider.SetError( _TextBox_DocumentContent, Resources.OneOrMoreFiledsAreEmpty );
				return false;
			}

			_ErrorProvider.SetError( _TextBox_DocumentContent, string.Empty );
			return true;
		}

		/// <summary>
		/// Does concrete control's save routine.
		/// </summary>
		protected override void SaveRoutine() {
			base.SaveRoutine();
			_RecurrentSettings.Save();

			// Display name is the form name, ". " and the recurrence description, e.g. "<form
			// name>. X" when FormatedName is "X".
			var displayName = Resources.ReminderForm_Name + ". " + _RecurrentSettings.FormatedName;
			ObjectHolder[PP.DisplayName].StringValue = displayName;
			if( IsNew )
				ObjectHolder[Task.ResponsibleExternalModuleName].StringValue = "EDMS.Recurrent tasks";

			// Send-to-author is always written, while the author is written only when one is
			// chosen.
			ObjectHolder[RT.EDMS_FIELD_SEND_TO_AUTOR.Tag].BoolValue = _SendToAuthorCheckBox.Checked;

			if( _Author.Value != null ) {
				ObjectHolder[RoutePoint.Attributes.Author.Tag].OID = (OID)_Author.Value;
			}
		}

		/// <summary>
		/// Validates controls values.
		/// </summary>
		/// <returns></returns>
		private bool _ValidateControlsValues() {
			// Clears any earlier author error first, so the icon reflects only the current value.
			var result = true;

			_ErrorProvider.SetError( _Author, string.Empty );
			if( _Author.Value == null ) {
				_ErrorProvider.SetIconPadding( _Author, -55 );
				_ErrorProvider.SetError( _Author, Resources.AuthorValueIsNeeded );
				result = false;
			}

			return result;
		}

		/// <remarks>Retun true if object was changed. Otherwise return false.</remarks>
		bool DirtyRecipients {
			get {
				return _DirtyRecipients;
			}
		}

		/// <summary>
		/// Gets true if the control has unsaved changes.
		/// </summary>
		public override bool Dirty {
			get {
				// Any of the four sources being dirty makes the whole control dirty.
				return base.Dirty || _RecurrentSettings.Dirty || _DirtyRecipients || _DirtyCheckedSentToAuthor;
			}
		}

		/// <summary>
		/// Sets current cotrol in previous state after save action.
		/// </summary>
		public override void SaveCompleted() {
			// Moves every baseline to the saved values so later edits compare against them; e.g. a
			// two-week period leaves a baseline of 14 days.
			_RecurrentSettings.SaveCompleted();
			_DirtyRecipients = false;
			_DirtyCheckedSentToAuthor = false;

			base.SaveCompleted();

			if( _TaskType.Value != null ) {
				_TaskTypeInitialValueOID = (OID)_TaskType.Value;
			}

			if( _Author.Value != null ) {
				_AuthorInitialValueOID = (OID)_Author.Value;
			}

			_OldDueDate = timeSpanEditControl1.TimeSpanValue.Days;
			_SendToAuthor = _SendToAuthorCheckBox.Checked;
		}

		#region Recipients
		/// <summary>
		/// Joins the non-empty display names with "; ", keeping a trailing separator: ["A", "",
		/// "B"] gives "A; B; ".
		/// </summary>
		private void _RefreshRecipientsBox() {
			_TextBox_Recipients.Text = string.Empty;
			if( _UsersToSend == null || _UsersToSend.Length == 0 )
				return;

			var resultNames = ObjectHolder.Session.GetObjectsDisplayNames( _UsersToSend );

			var result = string.Empty;
			for( int i = 0 ; i < resultNames.Length ; i++ ) {
				if( !string.IsNullOrEmpty( resultNames[i] ) ) {
					result += resultNames[i] + "; ";
				}
			}

			_TextBox_Recipients.Text = result;
		}

		private void _ButtonRecipients_Click( object sender, EventArgs e ) {
			// Opens the form identified by this fixed OID; it is used as a multi-select picker
			// preloaded with the current recipients.
			var dialog = ObjectHolder.Session.ViewSite.CreateFormManager().OpenForm( ObjectHolder.Session, null, Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000000BDA8D091A0AD462B8264065C6FFB760A" ), null, false );
			var provider = dialog as ISelectionProvider2;
			provider.SelectionMode = SelectionModeEnum.MultiSelect;

			provider.SelectedObjectsChoosed += selectionProvider2_SelectedObjectsChoosed;
			provider.SetSelection( _UsersToSend );

			dialog.ShowModal();

			// Refreshes the box after the modal picker closes, by which time the selection handler
			// has applied any choice.
			_RefreshRecipientsBox();
		}

		/// <summary>
		/// Walks the picker's selected indices until a negative index ends the list. It saves the
		/// picker's settings when the picker agrees to shut down, closes it, then applies the
		/// selection as the new recipients.
		/// </summary>
		private void selectionProvider2_SelectedObjectsChoosed( object sender, System.ComponentModel.CancelEventArgs e ) {
			var result = new System.Collections.Generic.List<OID>();

			var provider = sender as ISelectionProvider2;
			var setting2 = sender as System.Configuration.IPersistComponentSettings;

			var index = provider.GetFirstSelectedIndex();
			while( index >= 0 ) {
				result.Add( provider.GetObjectOID( index ) );
				index = provider.GetNextSelectedIndex( index );
			}
			var twForm = sender as IWindowForm;
			if( ( sender as IWindowForm ).QueryShutdown( ShutdownMode.QuerySaveChanges ) == ShutdownStatus.Done )
				setting2.SaveComponentSettings();
			twForm.Shutdown();

			_ProcessRecipientsChanged( result.ToArray() );
		}
		#endregion

		#region Implements IPersistComponentSettings
		/// <summary>
		/// Loads the configuration settings into the component.
		/// </summary>
		public void LoadComponentSettings() {
			// Applies the remembered task type only to a new object, and only when the stored OID
			// is neither empty nor Unspecified.
			var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( Settings.TaskType );

			if( IsNew && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified( oid ) ) {
				_TaskType.Value = oid;
			}
		}

		/// <summary>
		/// Resets the component settings.
		/// </summary>
		public void ResetComponentSettings() {
			Settings.Reset();
		}

		/// <summary>
		/// Saves the configuration settings.
		/// </summary>
		public void SaveComponentSettings() {
			Settings.TaskType = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString( (OID)_TaskType.Value );
			Settings.Save();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the component's settings must be loaded and saved.
		/// </summary>
		/// <value></value>
		/// <returns>true if the settings must be saved and loaded; otherwise, false.</returns>
		public bool SaveSettings {
			// Settings are always persisted; the setter ignores its value.
			get {
				return true;
			}
			set {
			}
		}

		/// <summary>
		/// Gets or sets the key that defines which settings to save and load.
		/// </summary>
		/// <value></value>
		/// <returns>A string representing the settings key of the component.</returns>
		public string SettingsKey {
			get {
				return Settings.SettingsKey;
			}
			set {
				Settings.SettingsKey = value;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Occurs when value of SendToAuthorCheckBox is changed.
		/// </summary>
		/// <param name="sender">The control invoked the event.</param>
		/// <param name="e"></param>
		void _SendToAuthorCheckBox_CheckedChanged( object sender, EventArgs e ) {
			// Dirty only while the box differs from the saved state, so checking and unchecking
			// again leaves it clean.
			_DirtyCheckedSentToAuthor = true;
			if( _SendToAuthor.Equals( _SendToAuthorCheckBox.Checked ) ) {
				_DirtyCheckedSentToAuthor = false;
			}

			RaiseDirtyChanged( EventArgs.Empty );
		}

		/// <summary>
		/// Value of attribute "DueDate"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TimeSpanEditControl1_OnValueChanged( object sender, Dravodor.FUIS.TimeSpanControl.ValueChangedEventArgs e ) {
			// Only whole days are stored: a 36-hour period gives Days = 1.
			ProcessValueChanged(
				ExternalModules.EDMS.RecurrentTasks.Schema.Reminder.Attributes.DueDate.Tag,
				_OldDueDate,
				timeSpanEditControl1.TimeSpanValue.Days );
		}

		/// <summary>
		/// Handles menu item action invoking.
		/// </summary>
		/// <param name="actionUniqueName">Invoked action name.</param>
		public override void ActionPerform( string actionUniqueName ) {
			base.ActionPerform( actionUniqueName );
		}
		#endregion

		/// <summary>
		/// Releases the resources used by the control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing ) {
			// Disposes the designer's component container, which holds the error provider.
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderForm));
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._RecurrentSettings = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentSettings();
			this._Panel1 = new System.Windows.Forms.Panel();
			this._LabelFinishDeadLine = new System.Windows.Forms.Label();
			this.timeSpanEditControl1 = new Dravodor.FUIS.TimeSpanControl.TimeSpanEditControl();
			this._SendToAuthorCheckBox = new System.Windows.Forms.CheckBox();
			this._Author = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._AuthorLabel = new System.Windows.Forms.Label();
			this._TextBox_LinkedDocument = new System.Windows.Forms.TextBox();
			this._LabelRecipients = new System.Windows.Forms.Label();
			this._TextBox_DocumentContent = new System.Windows.Forms.TextBox();
			this._TaskType = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._Label_LinkedDocument = new System.Windows.Forms.Label();
			this._LabelTaskType = new System.Windows.Forms.Label();
			this._ButtonRecipients = new System.Windows.Forms.Button();
			this._TextBox_Recipients = new System.Windows.Forms.TextBox();
			this._GroupBox = new System.Windows.Forms.GroupBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			this._Panel1.SuspendLayout();
			this._GroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this._SplitContainer.Name = "_SplitContainer";
			// 
			// _SplitContainer.Panel1
			// 
			this._SplitContainer.Panel1.Controls.Add(this._RecurrentSettings);
			// 
			// _SplitContainer.Panel2
			// 
			this._SplitContainer.Panel2.Controls.Add(this._Panel1);
			// 
			// _RecurrentSettings
			// 
			resources.ApplyResources(this._RecurrentSettings, "_RecurrentSettings");
			this._RecurrentSettings.FormManager = null;
			this._RecurrentSettings.Name = "_RecurrentSettings";
			this._RecurrentSettings.ReadOnly = false;
			this._RecurrentSettings.ShowAdditionalSettings = false;
			// 
			// _Panel1
			// 
			this._Panel1.Controls.Add(this._LabelFinishDeadLine);
			this._Panel1.Controls.Add(this.timeSpanEditControl1);
			this._Panel1.Controls.Add(this._SendToAuthorCheckBox);
			this._Panel1.Controls.Add(this._Author);
			this._Panel1.Controls.Add(this._AuthorLabel);
			this._Panel1.Controls.Add(this._TextBox_LinkedDocument);
			this._Panel1.Controls.Add(this._LabelRecipients);
			this._Panel1.Controls.Add(this._TextBox_DocumentContent);
			this._Panel1.Controls.Add(this._TaskType);
			this._Panel1.Controls.Add(this._Label_LinkedDocument);
			this._Panel1.Controls.Add(this._LabelTaskType);
			this._Panel1.Controls.Add(this._ButtonRecipients);
			this._Panel1.Controls.Add(this._TextBox_Recipients);
			resources.ApplyResources(this._Panel1, "_Panel1");
			this._Panel1.Name = "_Panel1";
			// 
			// _LabelFinishDeadLine
			// 
			resources.ApplyResources(this._LabelFinishDeadLine, "_LabelFinishDeadLine");
			this._LabelFinishDeadLine.Name = "_LabelFinishDeadLine";
			// 
			// timeSpanEditControl1
			// 
			resources.ApplyResources(this.timeSpanEditControl1, "timeSpanEditControl1");
			this.timeSpanEditControl1.Name = "timeSpanEditControl1";
			this.timeSpanEditControl1.SelectedSpanType = Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Days;
			// 
			// _SendToAuthorCheckBox
			// 
			resources.ApplyResources(this._SendToAuthorCheckBox, "_SendToAuthorCheckBox");
			this._SendToAuthorCheckBox.Name = "_SendToAuthorCheckBox";
			this._SendToAuthorCheckBox.UseVisualStyleBackColor = true;
			this._SendToAuthorCheckBox.CheckedChanged += new System.EventHandler(this._SendToAuthorCheckBox_CheckedChanged);
			// 
			// _Author
			// 
			resources.ApplyResources(this._Author, "_Author");
			this._Author.Autocomplete = false;
			this._Author.ButtonImageCreate = ((System.Drawing.Image)(resources.GetObject("_Author.ButtonImageCreate")));
			this._Author.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_Author.ButtonImageEdit")));
			this._Author.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_Author.ButtonImageOpen")));
			this._Author.ContentsRestriction = null;
			this._Author.DisableAutoselect = false;
			this._Author.DisplayAttributeTag = null;
			this._Author.FormManager = null;
			this._Author.Name = "_Author";
			this._Author.ReadOnly = false;
			this._Author.RecursiveDictionaryQuery = false;
			this._Author.SelectButtonOnly = false;
			this._Author.SelectIfContentMatched = false;
			// 
			// _AuthorLabel
			// 
			resources.ApplyResources(this._AuthorLabel, "_AuthorLabel");
			this._AuthorLabel.Name = "_AuthorLabel";
			// 
			// _TextBox_LinkedDocument
			// 
			resources.ApplyResources(this._TextBox_LinkedDocument, "_TextBox_LinkedDocument");
			this._TextBox_LinkedDocument.Name = "_TextBox_LinkedDocument";
			this._TextBox_LinkedDocument.ReadOnly = true;
			// 
			// _LabelRecipients
			// 
			resources.ApplyResources(this._LabelRecipients, "_LabelRecipients");
			this._LabelRecipients.Name = "_LabelRecipients";
			// 
			// _TextBox_DocumentContent
			// 
			resources.ApplyResources(this._TextBox_DocumentContent, "_TextBox_DocumentContent");
			this._TextBox_DocumentContent.Name = "_TextBox_DocumentContent";
			// 
			// _TaskType
			// 
			resources.ApplyResources(this._TaskType, "_TaskType");
			this._TaskType.Autocomplete = false;
			this._TaskType.ButtonImageCreate = ((System.Drawing.Image)(resources.GetObject("_TaskType.ButtonImageCreate")));
			this._TaskType.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_TaskType.ButtonImageEdit")));
			this._TaskType.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_TaskType.ButtonImageOpen")));
			this._TaskType.ContentsRestriction = null;
			this._TaskType.DisableAutoselect = false;
			this._TaskType.DisplayAttributeTag = null;
			this._TaskType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._TaskType.EnableSelectButton = false;
			this._TaskType.FormManager = null;
			this._ErrorProvider.SetIconPadding(this._TaskType, ((int)(resources.GetObject("_TaskType.IconPadding"))));
			this._TaskType.Name = "_TaskType";
			this._TaskType.ReadOnly = false;
			this._TaskType.RecursiveDictionaryQuery = false;
			this._TaskType.SelectButtonOnly = false;
			this._TaskType.SelectIfContentMatched = false;
			// 
			// _Label_LinkedDocument
			// 
			resources.ApplyResources(this._Label_LinkedDocument, "_Label_LinkedDocument");
			this._Label_LinkedDocument.Name = "_Label_LinkedDocument";
			// 
			// _LabelTaskType
			// 
			this._LabelTaskType.AutoEllipsis = true;
			resources.ApplyResources(this._LabelTaskType, "_LabelTaskType");
			this._LabelTaskType.Name = "_LabelTaskType";
			// 
			// _ButtonRecipients
			// 
			resources.ApplyResources(this._ButtonRecipients, "_ButtonRecipients");
			this._ButtonRecipients.Name = "_ButtonRecipients";
			this._ButtonRecipients.UseVisualStyleBackColor = true;
			this._ButtonRecipients.Click += new System.EventHandler(this._ButtonRecipients_Click);
			// 
			// _TextBox_Recipients
			// 
			resources.ApplyResources(this._TextBox_Recipients, "_TextBox_Recipients");
			this._TextBox_Recipients.Name = "_TextBox_Recipients";
			this._TextBox_Recipients.ReadOnly = true;
			// 
			// _GroupBox
			// 
			this._GroupBox.Controls.Add(this._SplitContainer);
			resources.ApplyResources(this._GroupBox, "_GroupBox");
			this._GroupBox.Name = "_GroupBox";
			this._GroupBox.TabStop = false;
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// ReminderForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._GroupBox);
			this.Name = "ReminderForm";
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
			this._SplitContainer.ResumeLayout(false);
			this._Panel1.ResumeLayout(false);
			this._Panel1.PerformLayout();
			this._GroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox _GroupBox;
		private System.Windows.Forms.SplitContainer _SplitContainer;
		/// <summary>
		/// Recurrence editor in the top pane; its height changes drive the splitter position.
		/// </summary>
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentSettings _RecurrentSettings;
		private System.Windows.Forms.TextBox _TextBox_DocumentContent;
		private System.Windows.Forms.Label _Label_LinkedDocument;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.Windows.Forms.Button _ButtonRecipients;
		private System.Windows.Forms.TextBox _TextBox_Recipients;
		private System.Windows.Forms.Label _LabelRecipients;
		protected Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _TaskType;
		private System.Windows.Forms.Label _LabelTaskType;
		private System.Windows.Forms.Panel _Panel1;
		private System.Windows.Forms.TextBox _TextBox_LinkedDocument;
		private System.Windows.Forms.CheckBox _SendToAuthorCheckBox;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Author;
		private System.Windows.Forms.Label _AuthorLabel;
		/// <summary>
		/// Due period editor; its value goes to the DueDate attribute in whole days.
		/// </summary>
		private Dravodor.FUIS.TimeSpanControl.TimeSpanEditControl timeSpanEditControl1;
		protected System.Windows.Forms.Label _LabelFinishDeadLine;
		#endregion
	}
}
