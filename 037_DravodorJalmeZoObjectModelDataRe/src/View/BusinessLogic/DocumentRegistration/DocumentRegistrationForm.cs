/*
 * Edits a registration record that links to a document: it shows the record's number, date,
 * registrator and department, and saves them through an IRegistrationManager taken from an
 * external module. InitNewObject and LoadObject fill the controls, and ActivateRoutine then
 * proposes a number and the current date for a new record. On save, SaveAllowed checks the number
 * and asks ValidateRegNumber subscribers, SaveRoutine registers the document or changes its
 * registration, and SaveCompleted raises DocumentRegistered. The _Old* fields hold the last loaded
 * or saved values, and the change handlers compare against them.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;

using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectDataSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using RegistrationSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	public partial class DocumentRegistrationForm : BasePropertiesControl, IDocumentRegistrationForm
	{
		/// <summary>
		/// Module name that InterfaceHolder uses, together with the interface's full type name, to
		/// find the registration manager.
		/// </summary>
		protected const string BusinessLogicExternalModuleName = "Бизнес-логика";

		public static readonly string UniqueName = typeof( DocumentRegistrationForm ).ToString();

		/// <summary>
		/// Number proposed by GetNewRegistrationInfo; -1 means no proposal, and then _NewNumberStr
		/// stays empty.
		/// </summary>
		private int _NewNumber;
		private string _NewNumberStr;
		private InterfaceHolder<IRegistrationManager> _RegistrationManager;
		private IRegistrationManager _RegistrationManagerInterface;
		/// <summary>
		/// Baselines passed to ProcessValueChanged; LoadControlValues and SaveCompleted set them,
		/// and Shutdown resets them.
		/// </summary>
		private string _OldRegNumber = string.Empty;
		private DateTime _OldRegDate = DateTime.MinValue;
		private DS.OID _LinkedDocumentId = OIDConverter.Unspecified;
		/// <summary>
		/// Unspecified here means the category has not been looked up yet; LinkedDocumentCategoryId
		/// fills and then reuses it.
		/// </summary>
		private DS.OID _LinkedDocumentCategoryId = OIDConverter.Unspecified;

		/// <summary>
		/// A subscriber can set Cancel on the arguments to stop the save.
		/// </summary>
		public event ValidateRegNumberEventHandler ValidateRegNumber;
		public event DocumentRegisteredEventHandler DocumentRegistered;

		public DocumentRegistrationForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True only when the acting user and this record both have a RegDepartment and the two
		/// OIDs are equal. The user object is opened again on every read.
		/// </summary>
		private bool UserCanEdit
		{
			get
			{
				ISessionHolder sessionHolder = ( ISessionHolder )ObjectHolder;
				bool canEdit = false;
				using ( IObjectHolder user = sessionHolder.Session.OpenObject( sessionHolder.Session.ActAsUserOID, new IAttributeDescriptionHolder[0] ) )
				{
					if ( user != null )
					{
						IObjectPropertyHolder userDepartment = user[RegistrationSchema.RegistrationRecord.Attributes.RegDepartment.Tag];
						if ( userDepartment != null && userDepartment.Exists )
						{
							IObjectPropertyHolder recordDepartment = ObjectHolder[RegistrationSchema.RegistrationRecord.Attributes.RegDepartment.Tag];
							if ( recordDepartment != null && recordDepartment.Exists && OIDConverter.Equals( userDepartment.OID, recordDepartment.OID ) )
							{
								canEdit = true;
							}
						}
					}
				}
				return canEdit;
			}
		}

		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}

		protected override string MessageBoxCaption
		{
			get { return Resource.DocumentRegistrationForm_Name; }
		}

		protected override string CreationFormText
		{
			get { return Resource.DocumentRegistrationForm_Name; }
		}

		/// <summary>
		/// Uses the form name whenever there is no object or its DisplayName property does not
		/// exist.
		/// </summary>
		protected override string CurrentDisplayName
		{
			get
			{
				if ( ObjectHolder != null )
				{
					IObjectPropertyHolder displayName = ObjectHolder[ObjectDataSchema.PropertyTags.DisplayName];
					if ( displayName.Exists )
					{
						return base.CurrentDisplayName;
					}
				}
				return Resource.DocumentRegistrationForm_Name;
			}
		}

		public override void Activate()
		{
			base.Activate();
		}

		public override void InitNewObject( IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite )
		{
			base.InitNewObject( newObject, contextContainerAttribute, objectSite );
			LoadControlValues();
		}

		public override void LoadObject( IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite )
		{
			base.LoadObject( loadedObject, contextContainerAttribute, objectSite );
			LoadControlValues();
		}

		public override void Deactivate()
		{
			base.Deactivate();
		}

		/// <summary>
		/// Control states are set before anything else. For a new record, a number is proposed for
		/// the linked document's category and the date defaults to the session time in local time.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			_UpdateControlsStates();
			_RegistrationManagerInterface = RegistrationManagerInterface;
			if ( IsNew )
			{
				// The proposal is also kept as a string so that SaveRoutine can tell whether the
				// user edited it; a proposal of 42 puts "42" both in the text box and in
				// _NewNumberStr.
				_NewNumber = RegistrationManager.Interface.GetNewRegistrationInfo( LinkedDocumentCategoryId, false );
				_NewNumberStr = string.Empty;
				DateTime now = ( ( ISessionHolder )ObjectHolder ).Session.Session.UTCTime.ToLocalTime();
				// A MinValue date here is treated as an internal error and never shown in the
				// picker.
				if ( now == DateTime.MinValue )
				{
					throw new ApplicationException( "Internal error: Session.UTCTime.ToLocalTime == DateTime.MinValue!" );
				}
				_DateTimePicker_RegistrationDate.Value = now;
				if ( _NewNumber != -1 )
				{
					_NewNumberStr = _NewNumber.ToString();
					_TextBox_RegistrationNumber.Text = _NewNumberStr;
				}
			}
		}

		public override void InstallInContainerComplete( IInplaceFormView inplaceFormView )
		{
			base.InstallInContainerComplete( inplaceFormView );
		}

		/// <summary>
		/// Clears the error icon and baselines so that the next object loaded into this form starts
		/// without stale values.
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();
			_ErrorProvider.Clear();
			_OldRegDate = DateTime.MinValue;
			_OldRegNumber = string.Empty;
			_NewNumberStr = string.Empty;
		}

		/// <summary>
		/// When the form is not activated there is nothing on screen to check, so saving is
		/// allowed. Otherwise the number is trimmed and written back, and an empty number shows an
		/// error icon and refuses the save. Because of the &amp;&amp; short-circuit,
		/// ValidateRegNumber subscribers run only if the base check passes.
		/// </summary>
		protected override bool SaveAllowed
		{
			get
			{
				if ( !Activated )
				{
					return true;
				}
				_TextBox_RegistrationNumber.Text = _TextBox_RegistrationNumber.Text.Trim();
				if ( string.IsNullOrEmpty( _TextBox_RegistrationNumber.Text ) )
				{
					_ErrorProvider.SetIconPadding( _TextBox_RegistrationNumber, -18 );
					_ErrorProvider.SetError( _TextBox_RegistrationNumber, Resource.YouMustEnterRegNumber_Msg );
					return false;
				}
				return base.SaveAllowed && OnValidateRegNumber();
			}
		}

		/// <summary>
		/// Created on first use and bound to the session of the current object, so ObjectHolder
		/// must be an ISessionHolder by then.
		/// </summary>
		private InterfaceHolder<IRegistrationManager> RegistrationManager
		{
			get
			{
				if ( _RegistrationManager == null )
				{
					_RegistrationManager = new InterfaceHolder<IRegistrationManager>( BusinessLogicExternalModuleName, typeof( IRegistrationManager ).FullName );
					_RegistrationManager.Session = ( ( ISessionHolder )ObjectHolder ).Session;
				}
				return _RegistrationManager;
			}
		}

		/// <summary>
		/// Caches the manager interface after the first read.
		/// </summary>
		private IRegistrationManager RegistrationManagerInterface
		{
			get
			{
				if ( _RegistrationManagerInterface == null )
				{
					_RegistrationManagerInterface = RegistrationManager.Interface;
				}
				return _RegistrationManagerInterface;
			}
		}

		/// <summary>
		/// An existing record is saved by the base class, and then its single linked document gets
		/// the new date and number through ChangeDocumentRegistration. A new record does not call
		/// base.SaveRoutine; it is registered through RegistrationHelper.
		/// </summary>
		protected override void SaveRoutine()
		{
			if ( !IsNew )
			{
				base.SaveRoutine();
				// Date and Number are set through the object's RegistrationRecordInfo view.
				RegistrationInfo info = new RegistrationInfo();
				( ( RegistrationRecordInfo )info ).Date = _DateTimePicker_RegistrationDate.Value;
				( ( RegistrationRecordInfo )info ).Number = _TextBox_RegistrationNumber.Text;
				IRegistrationManager manager = RegistrationManagerInterface;
				DS.OID[] documentIds = new DS.OID[] { LinkedDocumentId };
				manager.ChangeDocumentRegistration( documentIds, new RegistrationInfo[] { info } );
				return;
			}

			RegistrationSite site = new RegistrationSite();
			site.RecordOID = ObjectHolder.Id;
			site.CategoryOID = LinkedDocumentCategoryId;
			site.DocumentOID = LinkedDocumentId;
			site.RegistrationDate = _DateTimePicker_RegistrationDate.Value;
			site.RegistrationManager = RegistrationManagerInterface;
			bool useProposedNumber;
			// The proposal counts as used only on an exact match. With "42" proposed, a text of
			// "42" gives true and "42a" gives false. With no proposal, _NewNumberStr is empty, so
			// any typed number is used as entered.
			if ( _NewNumberStr != _TextBox_RegistrationNumber.Text )
			{
				site.RegistrationNumber = _TextBox_RegistrationNumber.Text;
				useProposedNumber = false;
			}
			else
			{
				site.RegistrationNumber = _NewNumberStr;
				useProposedNumber = true;
			}
			RegistrationHelper helper = new RegistrationHelper( site );
			helper.Register( useProposedNumber );
			// Control states are evaluated again once registration has run.
			_UpdateControlsStates();
		}

		/// <summary>
		/// The saved values become the new baselines before the event is raised, so subscribers see
		/// them. The linked document is opened only when there is a subscriber, and it is disposed
		/// after all handlers return.
		/// </summary>
		public override void SaveCompleted()
		{
			_OldRegDate = _DateTimePicker_RegistrationDate.Value;
			_OldRegNumber = _TextBox_RegistrationNumber.Text;
			DocumentRegisteredEventHandler handler = DocumentRegistered;
			if ( handler != null )
			{
				RegistrationEventArgs args = new RegistrationEventArgs();
				using ( IObjectHolder document = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( LinkedDocumentId, new IAttributeDescriptionHolder[0] ) )
				{
					args.DocumentHolder = document;
					args.RegistrationDate = _OldRegDate;
					args.RegistrationNumber = _OldRegNumber;
					handler( this, args );
				}
			}
			base.SaveCompleted();
		}

		/// <summary>
		/// Reports the edit against the baseline and removes any error icon that SaveAllowed set.
		/// </summary>
		private void _TextBox_RegistrationNumber_TextChanged( object sender, EventArgs e )
		{
			this.ProcessValueChanged<string>( RegistrationSchema.RegistrationRecord.Attributes.RegNumber.Tag, _OldRegNumber, _TextBox_RegistrationNumber.Text );
			_ErrorProvider.SetError( _TextBox_RegistrationNumber, string.Empty );
		}

		private void _DateTimePicker_RegistrationDate_ValueChanged( object sender, EventArgs e )
		{
			this.ProcessValueChanged<DateTime>( RegistrationSchema.RegistrationRecord.Attributes.RegDate.Tag, _OldRegDate, _DateTimePicker_RegistrationDate.Value );
		}

		/// <summary>
		/// Binds both reference editors to the category's attributes before setting any value. A
		/// new record gets the acting user as registrator and that user's department, if present,
		/// while ActivateRoutine supplies the number and date. For an existing record, each
		/// property that exists is copied into its control, and missing ones leave the control as
		/// it was.
		/// </summary>
		protected void LoadControlValues()
		{
			_Registrator.Attribute = ObjectHolder.Category[RegistrationSchema.RegistrationRecord.Attributes.Registrator.Tag];
			_Department.Attribute = ObjectHolder.Category[RegistrationSchema.RegistrationRecord.Attributes.RegDepartment.Tag];

			if ( IsNew )
			{
				DS.OID userId = ( ( ISessionHolder )ObjectHolder ).Session.AccessControlManager.RoleManager.ActAsUserOID;
				_Registrator.Value = userId;
				using ( IObjectHolder user = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( userId, new IAttributeDescriptionHolder[0] ) )
				{
					if ( user != null )
					{
						IObjectPropertyHolder userDepartment = user[RegistrationSchema.RegistrationRecord.Attributes.RegDepartment.Tag];
						if ( userDepartment != null && userDepartment.Exists )
						{
							_Department.Value = userDepartment.OID;
						}
					}
				}
				return;
			}

			IObjectPropertyHolder department = ObjectHolder[RegistrationSchema.RegistrationRecord.Attributes.RegDepartment.Tag];
			if ( department != null && department.Exists )
			{
				_Department.Value = department.OID;
			}

			IObjectPropertyHolder registrator = ObjectHolder[RegistrationSchema.RegistrationRecord.Attributes.Registrator.Tag];
			if ( registrator != null && registrator.Exists )
			{
				_Registrator.Value = registrator.OID;
			}

			IObjectPropertyHolder regDate = ObjectHolder[RegistrationSchema.RegistrationRecord.Attributes.RegDate.Tag];
			if ( regDate != null && regDate.Exists )
			{
				// The baseline is set before the control so that the ValueChanged handler compares
				// the loaded value against itself.
				_OldRegDate = regDate.DateValue;
				_DateTimePicker_RegistrationDate.Value = regDate.DateValue;
			}

			IObjectPropertyHolder regNumber = ObjectHolder[RegistrationSchema.RegistrationRecord.Attributes.RegNumber.Tag];
			if ( regNumber != null && regNumber.Exists )
			{
				// As with the date, the baseline comes first so that the TextChanged handler sees
				// the loaded number as unchanged.
				_OldRegNumber = regNumber.StringValue;
				_TextBox_RegistrationNumber.Text = regNumber.StringValue;
			}
		}

		private void _UpdateControlsStates()
		{
			// Both fields are editable for a new record, or when the user's department matches the
			// record's.
			_TextBox_RegistrationNumber.Enabled = UserCanEdit || IsNew;
			_DateTimePicker_RegistrationDate.Enabled = UserCanEdit || IsNew;
		}

		/// <summary>
		/// Reads the LinkedDocument property on every call and throws if it is missing; the field
		/// only records the last value read.
		/// </summary>
		protected DS.OID LinkedDocumentId
		{
			get
			{
				IObjectPropertyHolder linkedDocument = ObjectHolder[RegistrationSchema.RegistrationRecord.Attributes.LinkedDocument.Tag];
				if ( linkedDocument != null && linkedDocument.Exists )
				{
					_LinkedDocumentId = linkedDocument.OID;
				}
				else
				{
					throw new ApplicationException( "Registration record has no link to document" );
				}
				return _LinkedDocumentId;
			}
		}

		/// <summary>
		/// Opens the linked document once to learn its category, then returns the cached id.
		/// </summary>
		protected DS.OID LinkedDocumentCategoryId
		{
			get
			{
				if ( !OIDConverter.IsEmptyOrUnspecified( _LinkedDocumentCategoryId ) )
				{
					return _LinkedDocumentCategoryId;
				}
				using ( IObjectHolder document = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( LinkedDocumentId, new IAttributeDescriptionHolder[0] ) )
				{
					_LinkedDocumentCategoryId = document.CategoryId;
					return _LinkedDocumentCategoryId;
				}
			}
		}

		/// <summary>
		/// Passes the linked document, number and date to every ValidateRegNumber subscriber. The
		/// result is true when there are no subscribers; otherwise it is the inverse of Cancel
		/// after all handlers have run.
		/// </summary>
		private bool OnValidateRegNumber()
		{
			bool valid = true;
			RegistrationEventArgs args = new RegistrationEventArgs();
			using ( IObjectHolder document = ( ( ISessionHolder )ObjectHolder ).Session.OpenObject( LinkedDocumentId, new IAttributeDescriptionHolder[0] ) )
			{
				args.DocumentHolder = document;
				args.RegistrationNumber = _TextBox_RegistrationNumber.Text;
				args.RegistrationDate = _DateTimePicker_RegistrationDate.Value;
				ValidateRegNumberEventHandler handler = ValidateRegNumber;
				if ( handler != null )
				{
					handler( this, args );
					valid = !args.Cancel;
				}
			}
			return valid;
		}
	}
}
