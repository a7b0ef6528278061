/*
 * Keeps the registration number, date and registrator fields of a document card in step with the
 * document's registration state, and registers the document once it has been saved to the server.
 * The constructor subscribes to the form's field-change event and the object's after-save event,
 * then checks the stored state and locks the fields for a registered document or prepares them for
 * a new one. CanSave lets a save through when the document is registered or a numerator will
 * number it, and otherwise validates the manually entered number and date. After a successful
 * server save of an unregistered document, the after-save handler registers it, shows the
 * resulting number and locks the fields; Dispose removes both event handlers.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
	public class RegistrationHelper : Disposable
	{
		private IObjectHolder _ObjectHolder;
		private IDocumentCardInplaceForm _DocumentForm;
		/// <summary>
		/// Cached result of the last _UpdateRegistrationFields call; while true, CanSave skips
		/// manual number validation.
		/// </summary>
		private bool _NumeratorExists;
		/// <summary>
		/// Set when the user edits the registration number field and cleared by
		/// _UpdateRegistrationFields; it decides whether the after-save step registers with the
		/// typed number.
		/// </summary>
		private bool _RegistrationNumberChanged;
		private bool _DocumentRegisted;

		/// <summary>
		/// Changing this rebuilds the number field at once and refreshes the cached _NumeratorExists
		/// flag used by CanSave; a registered document's fields are left as they are.
		/// </summary>
		public bool EnableNumerator{
			set
			{
				_EnableNumerator = value;
				if (!DocumentRegisted)
					_NumeratorExists = _UpdateRegistrationFields();
			}
		}

		public RegistrationHelper(IObjectHolder objectHolder, IDocumentCardInplaceForm documentForm)
			: this(objectHolder, documentForm, null)
		{ 
		}

		/// <summary>
		/// Defaults to true, so a category's numerator is used unless a caller turns it off; the
		/// after-save step also passes this value when the number was not edited by hand.
		/// </summary>
		private bool _EnableNumerator = true;
		/// <summary>
		/// Events are subscribed before DocumentRegisted is assigned; that assignment throws
		/// ApplicationException if the number, date or registrator field is missing from the form.
		/// Only an unregistered document gets its fields initialised.
		/// </summary>
		public RegistrationHelper(IObjectHolder objectHolder, IDocumentCardInplaceForm documentForm, string origin)
		{
			_ObjectHolder = objectHolder ?? throw new ArgumentNullException("objectHolder");
			_DocumentForm = documentForm ?? throw new ArgumentNullException("documentForm");
			Origin = origin;

			_AdviceEvents();

			DocumentRegisted = _DocumentIsRegisted();
			if (!DocumentRegisted)
				_InitFieldsForNewRegistration();
		}


		public string Origin				// only for debug purposes - init RegistrationHelper by any DocumentsForm with param origin
		{
			get;
			private set;
		}

		/// <summary>
		/// Checks run from cheapest to costliest: an object that does not exist in storage counts
		/// as unregistered even when it has an Id, existing registration records count as
		/// registered, and otherwise the registration manager decides.
		/// </summary>
		private bool _DocumentIsRegisted()
		{
			OID documentOID = _ObjectHolder.Id;


			// BUG #3650: иногда создаются документы, которые имеют Id, но выставляется признак newObject = true
			if (!_ObjectHolder.Session.ObjectDataManager.GetExistance(documentOID))
				return false;


			IObjectPropertyHolder regRecords = _ObjectHolder[Schema.Document.Attributes.RegistrationRecords.Tag];
			if (regRecords != null && regRecords.Exists)
				return true;

			// fix BUG #3369: если документ зарегистрирован, то флаг DocumentRegisted выставляется заранее, как только приходит событие о регистрации.
			// соответственно, нам нужно всегда чекать состояние в базе, иначе получается фигня.
			return _RegistrationManager.IsRegistered(documentOID);
		}

		/// <summary>
		/// Detaches the same two handlers that _AdviceEvents attached; Dispose calls it.
		/// </summary>
		private void _UndviceEvents()
		{
			_DocumentForm.AfterFieldChanged -= new FieldChangeEventHandler(_DocumentCardInplaceForm_AfterFieldChanged);
			_ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(_ObjectHolder_AfterSave);
		}

		private void _AdviceEvents()
		{
			_DocumentForm.AfterFieldChanged += new FieldChangeEventHandler(_DocumentCardInplaceForm_AfterFieldChanged);
			_ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(_ObjectHolder_AfterSave);
		}

		/// <summary>
		/// Only an unregistered document without a numerator reaches _ValidateRegNumber, which may
		/// show message boxes to the user.
		/// </summary>
		public bool CanSave
		{
			get
			{
				if (DocumentRegisted)
					return true;

				if (_NumeratorExists)
					return true;

				return _ValidateRegNumber();
			}
		}
		
		/// <summary>
		/// An empty number or date marks that field with an error and returns false; the date value
		/// must be a DateTime for the cast below to succeed.
		/// </summary>
		private bool _ValidateRegNumber()
		{
			if (_ObjectHolder == null)
				return false;

			IDocumentCardField regNumberField = _DocumentForm.Fields[PropertyTags.CA_IncomingLetter.PR_REGNUMBER];
			if (regNumberField.Empty)
			{
				_DocumentForm.SetError(regNumberField as IDocumentCardGridField, Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.RegNumberNotCorrect);
				return false;
			}

			IDocumentCardField regDateField = _DocumentForm.Fields[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION];
			if (regDateField.Empty)
			{
				_DocumentForm.SetError(regDateField as IDocumentCardGridField, Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.RegDateNotCorrect);
				return false;
			}

			string regNumber = regNumberField.Value.ToString().Trim();
			DateTime regDate = (DateTime)regDateField.Value;

			RegistrationValidator validator = new RegistrationValidator(_ObjectHolder.Session);

			string validationMessage;
			bool isConcernNumberMove;

			IWin32Window owner = _DocumentForm as IWin32Window;
			using (new SystemWaitCursor())
			{
				// When validation fails on a number-move conflict, the user is asked to confirm,
				// and pressing OK falls through to return true, so the save goes ahead; any other
				// failure shows a warning and returns false.
				bool isValid = validator.ValidateRegNumber(regNumber, regDate, _ObjectHolder.Id, _ObjectHolder.CategoryId, _ObjectHolder.Parent.Id, out validationMessage, out isConcernNumberMove);
				if (!isValid)
				{
					if (isConcernNumberMove)
					{
						if (MessageBox.Show(owner, validationMessage, Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration.Resources.DialogCaption_Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
							return isValid;
					}
					else
					{
						MessageBox.Show(owner, validationMessage, Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration.Resources.DialogCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return isValid;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Acts only after a successful save to the server of a document that is not yet
		/// registered, so a repeated save cannot register it twice.
		/// </summary>
		private void _ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			if (!e.SavingToServer || !e.Succeeded || DocumentRegisted) return;

			DS.OID documentOID = _ObjectHolder.Id;

			RegistrationInfo regInfo;

			using (new SystemWaitCursor())
			{
				if (_RegistrationNumberChanged)
				{
					// если пользователь вручную изменил рег-номер, то регистрируем с ручным регномером и признаком manual 
					regInfo = _RegistrationManager.RegisterDocument(documentOID, false);
				}
				else 
				{
					// если регистрация до этого была в ручном режиме, то пробуем зарегистрировать в обычном.
					regInfo = _RegistrationManager.RegisterDocument(documentOID, _EnableNumerator);
				}

				Trace.WriteLine("RegistrationHelper._ObjectHolder_AfterSave: _RegistrationHelper origin=" + Origin + "  RegisterDocument done for id:" + documentOID.ToStringRepresentation()
					+ " ("+_ObjectHolder.Category.Name+"): " + regInfo.FormattedNumber);
			}

			// нужно обновить UI-поля регистр-даты и регнубера
			_UpdateRegistrationFields();
			// This must follow _UpdateRegistrationFields, which writes the placeholder text or an
			// empty string; the real formatted number then replaces it.
			_FillNumberFields(regInfo.FormattedNumber);
			// The setter locks all three registration fields. _NumeratorExists is left unchanged,
			// but CanSave now returns true before reading it.
			DocumentRegisted = true;
		}

		private void _DocumentCardInplaceForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
		{
			// Only a change to the registration number field counts as a manual edit; events
			// without a field are ignored.
			if (e.DocumentCardField == null) return;
			
			if (e.DocumentCardField.Attribute.Tag.IsEquals(PropertyTags.CA_IncomingLetter.PR_REGNUMBER))
			{
				_RegistrationNumberChanged = true;
			}
		}

		public bool DocumentRegisted
		{
			get { return _DocumentRegisted; }

			// The fields are found by schema attribute tags, and each must exist or an
			// ApplicationException names the missing tag. All three become read-only when the
			// value is true and editable when it is false.
			protected set
			{
				IDocumentCardField regNumber = _DocumentForm.Fields[Schema.Document.Attributes.RegNumber.Tag];

				if (regNumber == null)
					throw new ApplicationException(string.Format(Resources.FieldNotFoundCheckTagID, Schema.Document.Attributes.RegNumber.Tag.ToStringRepresentation(), "RegNumber"));

				IDocumentCardField regDate = _DocumentForm.Fields[Schema.Document.Attributes.RegDate.Tag];

				if (regDate == null)
					throw new ApplicationException(string.Format(Resources.FieldNotFoundCheckTagID, Schema.Document.Attributes.RegDate.Tag.ToStringRepresentation(), "RegDate"));

				IDocumentCardGridField registrator = _DocumentForm.Fields[Schema.Document.Attributes.Registrator.Tag];

				if (registrator == null)
					throw new ApplicationException(string.Format(Resources.FieldNotFoundCheckTagID, Schema.Document.Attributes.Registrator.Tag.ToStringRepresentation(), "Registrator"));

				regNumber.ReadOnly = value;
				regDate.ReadOnly = value;
				registrator.ReadOnly = value;

				_DocumentRegisted = value;
			}
		}

		/// <summary>
		/// Creates the holder on first use and binds it to the document's session; later calls
		/// reuse the same holder and return its Interface.
		/// </summary>
		private IRegistrationManager2 _RegistrationManager
		{
			get
			{
				if (__RegistrationManager == null)
				{
					__RegistrationManager = new InterfaceHolder<IRegistrationManager2>("Business logic", typeof(IRegistrationManager2).FullName);
					__RegistrationManager.Session = _ObjectHolder.Session;
				}

				return __RegistrationManager.Interface;
			}
		}

		InterfaceHolder<IRegistrationManager2> __RegistrationManager;

		private void _FillNumberFields(string formattedNumber)
		{
			IDocumentCardField regNumberField = _DocumentForm.Fields[PropertyTags.CA_IncomingLetter.PR_REGNUMBER];
			regNumberField.Value = formattedNumber;
		}

		/// <summary>
		/// The numerator is used only when it is enabled and the manager reports one for the
		/// document's category; the number field is then locked and shows placeholder text.
		/// Otherwise the field is cleared, made editable and marked required, so a number already
		/// typed there is erased. Returns whether the numerator is used.
		/// </summary>
		private bool _UpdateRegistrationFields()
		{
			bool numeratorExists;

			using (new SystemWaitCursor())
			{
				IDocumentCardField regNumberField = _DocumentForm.Fields[PropertyTags.CA_IncomingLetter.PR_REGNUMBER];
				IDocumentCardField regDateField = _DocumentForm.Fields[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION];


				if (_EnableNumerator && _RegistrationManager.CheckNumerator(_ObjectHolder.CategoryId))
				{					
					regNumberField.ReadOnly = true;
					regNumberField.DontProcessValue = true;
					regNumberField.Value = Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.NumeratorWillBeUsed;
					numeratorExists = true;
				}
				else
				{					
					regNumberField.DontProcessValue = false;
					regNumberField.ReadOnly = false;
					regNumberField.Value = string.Empty;
					regNumberField.ValueRequired = true;
					numeratorExists = false;
				}

				// The date field is filled only when it is empty, using the session's UTC time
				// converted to local time, so a date already entered is kept.
				if (regDateField.Empty)
					regDateField.Value = _ObjectHolder.Session.Session.UTCTime.ToLocalTime();
			}

			// Reset after the fields are rewritten, so no edit recorded up to this point makes the
			// after-save step register with a manual number.
			_RegistrationNumberChanged = false;

			return numeratorExists;
		}

		private void _InitFieldsForNewRegistration()
		{
			// может документ скопирован?
			IDocumentCardField worker = _DocumentForm.Fields[PropertyTags.CA_IncomingLetter.EDMS_FIELD_WORKER];
			// The worker field is optional on the form and, when present, receives the acting
			// user's OID.
			if (worker != null)
				worker.Value = _ObjectHolder.Session.ActAsUserOID;

			_NumeratorExists = _UpdateRegistrationFields();
		}

		public static bool IsDocumentSupportsRegistration(IObjectHolder objectHolder)
		{
			// Returns false for a null holder or a holder without a category; otherwise returns
			// true only when the category is, or inherits from, the document category.
			if (objectHolder == null || objectHolder.Category == null)
				return false;

			return objectHolder.Category.IsOrInheritedFrom(Schema.Document.Category.OID);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_UndviceEvents();

				TryDisposeAndClear(ref __RegistrationManager);
			}

			base.Dispose(disposing);
		}
	}
}
