/*
 * Drives the edit and view card for document projects, adding three actions to the base document
 * form: reserve or cancel a registration number, change the owner, and set the destination
 * Kancelaria department. On activation the form checks whether a reserved number exists, reads the
 * library's auto-send option and checks administrator membership. UpdateActionsButtons combines
 * these with the project state, authorship and ownership to show or hide each action.
 * ActionPerform routes each action name to its handler, and these handlers save the card first and
 * then call the server interfaces. UsedReservedNumber and _ActionReservedNumberTag hold the
 * reservation state between calls and are reset on Shutdown. KancelariaDepartmentsLoader supplies
 * the name-sorted department list shown by the destination dialog.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.TemplateLibrary;
using DocumentProjectState = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
	//<Summary>Форма редактирования и просмотра проектов НПА и управленческих решений.</Summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class DocumentProjectForm : DocumentForm, IDocumentProjectForm
	{
		/// <summary>
		/// Full type name, returned through FormUniqueName so the base form can tell this card type
		/// apart.
		/// </summary>
		public static string UniqueName = typeof(DocumentProjectForm).FullName;
		
		/// <summary>
		/// Exact action names compared in ActionPerform and looked up through the action manager; a
		/// mismatch leaves the action hidden and its handler unreachable.
		/// </summary>
		public static string ActionReservedNumberName = "DocumentProjectForm._ActionReservedNumber";
		public static string ActionChangeOwnerName = "DocumentProjectForm._ActionChangeOwner";
		public static string ActionSetDestinationKancelariaName = "DocumentProjectForm._ActionSetDestinationKancelaria";
		
		/// <summary>
		/// True while RegNumber holds a number placed by a reservation, so a later cancel clears
		/// and unlocks the field only once.
		/// </summary>
		bool UsedReservedNumber = false;

		/// <summary>
		/// Read from the library object in ActivateRoutine; while false, UpdateActionsButtons never
		/// touches the destination action.
		/// </summary>
		bool _AutoSendSignedProjectToRegistration = false;

		/// <summary>
		/// Administrators group membership, loaded with the auto-send option; an administrator sees
		/// the destination action whatever the ownership.
		/// </summary>
		bool _AdminUser = false;

		InterfaceHolder<IDocumentProjectManagement2> _DocumentProjectManagement2;

		/// <summary>
		/// Direction of the reserve action: false means the next click reserves a number, true
		/// means it cancels the reservation.
		/// </summary>
		bool _ActionReservedNumberTag = false;

		protected override string FormUniqueName
		{
			get { return DocumentProjectForm.UniqueName; }
		}

		/// <summary>
		/// Built on first use from the current object's session and then reused; returns null while
		/// no object is loaded.
		/// </summary>
		private InterfaceHolder<IDocumentProjectManagement2> DocumentProjectManagement2
		{
			get
			{
				if (ObjectHolder == null)
					return null;

				if (_DocumentProjectManagement2 == null)
					_DocumentProjectManagement2 = new InterfaceHolder<IDocumentProjectManagement2>(ObjectHolder.Session, "EDMS", typeof(IDocumentProjectManagement2).ToString());

				return _DocumentProjectManagement2;
			}
		}

		public DocumentProjectForm()
			:
			base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Only an existing card syncs the reserve button with the presence of the ReservedNumber
		/// attribute; a new card skips this step.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			
			if (IsNew == false)
				ChangeActionReservedNumberStatus(ObjectHolder[ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ReservedNumber.Tag].Exists);
			LoadAutoSendToRegistrationOption();
		}

		private void LoadAutoSendToRegistrationOption()
		{
			// Reset first, so a library without the attribute leaves the option off.
			this._AutoSendSignedProjectToRegistration = false;
			// Opens the library object with only the auto-send attribute requested; the using
			// block disposes the holder.
			using (IObjectHolder library = this.Session.OpenObject(ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID, new TPropertyTag[1]
			{
				ExternalModules.EDMS.Library.Schema.Library.Attributes.AutomaticSendSignedProjectToRegistration.Tag
			}))
			{
				IObjectPropertyHolder autoSendSignedProject = library[ExternalModules.EDMS.Library.Schema.Library.Attributes.AutomaticSendSignedProjectToRegistration.Tag];
				if (autoSendSignedProject != null && autoSendSignedProject.Exists)
				{
					this._AutoSendSignedProjectToRegistration = autoSendSignedProject.BoolValue;
				}
			}
			// IsUserInGroups yields one result per group passed, so index 0 answers for the single
			// administrators group.
			this._AdminUser = this.Session.IsUserInGroups(new OID[1]
			{
				Objects.AdministratorsGroupOID
			})[0];
		}

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			//Резервирование номера
			IAction actionReservedNumber = FindActionByName(ActionReservedNumberName);
			IAction actionChangeOwner = FindActionByName(ActionChangeOwnerName);

			// Reserve is shown only when the project lacks the Registered flag, the user is the
			// author, no registration records exist and the global setting allows reservations.
			// Example: an author of an unregistered project sees it, and it hides as soon as
			// RegistrationRecords exists.
			bool actionReservedNumberVisible = false;
			//Проверяем возможность резервирования
			if ((ProjectState & DocumentProjectState.Registered) == 0 &&
				CurrentUserIsAuthor &&
				ObjectHolder[ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag].Exists == false &&
				UsedReservationNumbers == true)
				actionReservedNumberVisible = true;

			if (actionReservedNumber != null)
				actionReservedNumber.Visible = actionReservedNumberVisible;

			//Смена владельца
			bool actionChangeOwnerVisible = false;
			// Owner change is offered only on a saved card that is neither Registered nor
			// Completed, and only when its Owner equals the acting user; a new card never gets it.
			bool notEditStatus = false;
			if (!IsNew)
			{
				notEditStatus = ((ProjectState & DocumentProjectState.Registered) != 0 ||
					(ProjectState & DocumentProjectState.Completed) != 0);
				
				if (notEditStatus == false)
				{
					IObjectPropertyHolder ownerProperty = ObjectHolder[ExternalModules.EDMS.Schema.PropertyTags.Object.Owner];
					if (ownerProperty != null && ownerProperty.Exists)
						actionChangeOwnerVisible = ownerProperty.OID.IsEquals(Session.ActAsUserOID);
				}

			}

			if (actionChangeOwner != null)
				actionChangeOwner.Visible = actionChangeOwnerVisible;

			if (_AutoSendSignedProjectToRegistration)
			{
				IAction actionSetDestKancelaria = FindActionByName(ActionSetDestinationKancelariaName);
				if (actionSetDestKancelaria != null)
				{
					// The destination action shows for an editable project owned by the acting
					// user, or for any administrator.
					bool notCurrentUser = !notEditStatus;

					actionSetDestKancelaria.Visible = (_AutoSendSignedProjectToRegistration && ((notCurrentUser & actionChangeOwnerVisible) || _AdminUser));
				}
			}
		}

		/// <summary>
		/// Reads the setting from the registration settings object on every access, with no
		/// caching; it stays false when the first returned entry carries another tag.
		/// </summary>
		public bool UsedReservationNumbers
		{
			get
			{
				bool usedReservationNumbers = false;

				DS.ObjectProperty[] _ReservedAttributes = Session.ObjectDataManager.GetProperties(ExternalModules.BusinessLogic.Registration.Schema.Settings.OID, new TPropertyTag[] { ExternalModules.BusinessLogic.Registration.Schema.Settings.Attributes.UsedReservationNumbers.Tag });
				if (ApplicationServer.Converters.PropertyTag.Equals(_ReservedAttributes[0].PropertyTag, ExternalModules.BusinessLogic.Registration.Schema.Settings.Attributes.UsedReservationNumbers.Tag))
					usedReservationNumbers = _ReservedAttributes[0].Value.GetbVal();

				return usedReservationNumbers;
			}
		}

		/// <summary>
		/// Returns null when no action manager exists, so every caller checks the result before
		/// use.
		/// </summary>
		private IAction FindActionByName(string name)
		{
			if (_ActionManager == null)
				return null;

			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Same null rule as FindActionByName, but returns the FUIS action object.
		/// </summary>
		private Dravodor.FUIS.Action FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
				return null;

			return _ActionManager.FindFUISAction(name);
		}

		//status = true - есть зарезервированный номер, false - нет зарезервированного номера;
		private void ChangeActionReservedNumberStatus(bool status)
		{
			// With a reservation, RegNumber is locked and the button switches to its cancel text
			// and image. Without one, a previously reserved number is blanked and the field
			// unlocked. Example: a cancel with UsedReservedNumber true empties RegNumber, and a
			// second false call leaves the field alone.
			IAction actionReservedNumber = FindActionByName(ActionReservedNumberName);

			if (status)
			{
				Fields[ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegNumber.Tag].ReadOnly = true;

				if (actionReservedNumber != null)
				{
					actionReservedNumber.Text = Resources.CanselReservedNumberText;
					actionReservedNumber.Image = Resources.image_ReservedNumberDisable;
				}

				_ActionReservedNumberTag = true;
				UsedReservedNumber = true;
				return;
			}
			else
			{
				if (UsedReservedNumber)
				{
					Fields[ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegNumber.Tag].Value = string.Empty;
					Fields[ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegNumber.Tag].ReadOnly = false;
					UsedReservedNumber = false;
				}
				if (actionReservedNumber != null)
				{
					actionReservedNumber.Text = Resources.ReservedNumberText;
					actionReservedNumber.Image = Resources.image_ReservedNumber;
				}

				_ActionReservedNumberTag = false;
			}
		}

		private void _ActionChangeOwner_Perform()
		{
			// Cancel in the owner picker changes nothing. On OK the server changes the owner, the
			// action is hidden, the new owner's name is shown and an enclosing IWindowForm is shut
			// down.
			IAction changeOwnerAction = FindActionByName(ActionChangeOwnerName);

			using (ChangeOwnerForm _frmChangeOwner = new ChangeOwnerForm())
			{
				_frmChangeOwner.Session = Session;

				if (_frmChangeOwner.ShowDialog() == DialogResult.OK)
				{
					DS.OID employeeOID = _frmChangeOwner.SelectedEmployee;
					DocumentProjectManagement2.Interface.ChangeOwner(ObjectHolder.Id, employeeOID);
					if (changeOwnerAction != null)
						changeOwnerAction.Visible = false;

					MessageBox.Show(this, String.Format(Resources.newOwnerInfo, Session.ObjectDataManager.GetObjectDisplayName(employeeOID)), Resources.CaptionMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					IWindowForm _windowForm = ViewSite.ContextForm as IWindowForm;
					if (_windowForm != null)
						_windowForm.Shutdown();
				}
			}
		}
		
		/// <summary>
		/// Создает поручение на установку целевой канцелярии в документе.
		/// </summary>
		private void _ActionSetDestKancelaria_Perform()
		{
			try
			{
				// Stays Unspecified when the document has no registration department, so the
				// dialog opens with nothing preselected.
				OID destOID = ApplicationServer.Converters.OID.Unspecified;

				// Pending edits are saved first so the server reads current values; an Ignored
				// result stops the action.
				if (ObjectSite != null)
				{
					ActionStatus status = ObjectSite.SaveObject();
					if (status == ActionStatus.Ignored)
						return;
				}

				IObjectDataManager objectDataManager = Session.ObjectDataManager;

				OID objectOID = ObjectHolder.Id;
				// The tag order fixes the indexes used below: 0 is the department, 1 the
				// signatures, 2 the registration records. Each entry is checked by tag before use.
				DS.ObjectProperty[] objectProperties = objectDataManager.GetProperties(objectOID, new TPropertyTag[]
		        {
			        ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ProjectRegistrationDepartment.Tag,
			        ExternalModules.EDMS.DocumentSignature.Schema.DocumentWithSignature.Attributes.DocumentSignatures.Tag,
					ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag
		        });

				// Thrown into the catch below, which shows it in the error dialog.
				if (objectProperties == null)
					throw new ObjectNotExists("id: " + objectOID.ToStringRepresentation());


				if (objectProperties[0].PropertyTag.IsEquals(
					ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ProjectRegistrationDepartment.Tag)
					)
				{
					destOID = objectProperties[0].Value.GetoidVal();
				}
				// The original value is kept so that re-picking it causes no write, even after
				// destOID is reset below.
				OID storedDestOID = destOID;

				// Set when signatures or registration records are present; it lets a stored
				// department outside the list survive the check and is passed on to the dialog.
				bool hasSigns = false;
				if (objectProperties[1].PropertyTag.IsEquals(
					ExternalModules.EDMS.DocumentSignature.Schema.DocumentWithSignature.Attributes.DocumentSignatures.Tag)
					)
				{
					hasSigns = true;
				}

				if (objectProperties[2].PropertyTag.IsEquals(ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag))
					hasSigns = true;


				var loader = new KancelariaDepartmentsLoader();
				// The loader returns null or an empty array when no department qualifies; the user
				// is warned and the action stops.
				DepartmentHolder[] departmentIDNames = loader.Load(base.Session);

				if (null == departmentIDNames || departmentIDNames.Length == 0)
				{
					MessageBox.Show(Parent, Resources.NoDepartmentsWithKancelariaFound, Resources.SetDestinationKancelariaCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// A stored department missing from the list is rejected only for a project with
				// neither signatures nor registration records. Example: stored D is absent and
				// hasSigns is false, so the user is warned, destOID becomes Unspecified and
				// storedDestOID stays D.
				if (!destOID.IsEmptyOrUnspecified())
				{
					bool destOIDExists = false;
					foreach (var department in departmentIDNames)
					{
						if (department.ID.IsEquals(destOID))
						{
							destOIDExists = true;
							break;
						}
					}

					// При наличии подписи / регистрационной карточки можно установить любой отдел
					if (!destOIDExists && !hasSigns)
					{
						string displayName = base.Session.GetObjectDisplayName(destOID);
						string message = string.Format(Resources.DepartmentInDocumentNotFoundOrNotAllowedRegistration, displayName);
						MessageBox.Show(Parent, message, Resources.SetDestinationKancelariaCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						destOID = ApplicationServer.Converters.OID.Unspecified;
					}
				}

				using (SetDestKancelariaForm form = new SetDestKancelariaForm())
				{
					// The dialog receives the department list, the current choice and hasSigns.
					form.Init(Session, departmentIDNames, destOID, hasSigns);

					if (form.ShowDialog(Parent) != DialogResult.OK)
						return;

					OID newDestOID = form.SelectedDepartmentID;
					// In the example above, picking D again writes nothing.
					if (storedDestOID.IsEquals(newDestOID))
						return;

					// An empty or unspecified choice deletes the attribute, and any other
					// department overwrites it through SetProperties.
					if (newDestOID.IsEmptyOrUnspecified())
					{
						objectDataManager.DeleteProperties(new OID[] { objectOID }, new TPropertyTag[][] { new TPropertyTag[] { ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ProjectRegistrationDepartment.Tag } });
					}
					else
					{
						var destDepartmentProperty = ObjectPropertyBuilder.Create(newDestOID, ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ProjectRegistrationDepartment.Tag);
						objectDataManager.SetProperties(objectOID, new ObjectProperty[] { destDepartmentProperty });
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, ObjectNotExists included, is shown in the error dialog instead of
				// propagating out of the action.
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex);
			}
		}


		/// <summary>
		/// Saves the card, then reserves or cancels depending on _ActionReservedNumberTag through
		/// the business logic registration interface, which is disposed at the end.
		/// </summary>
		private void _ActionReservedNumber_Perform()
		{
			//Сохраняем карточку, если она была изменена
			if (ObjectSite.SaveObject() == ActionStatus.Ignored)
				return;

			//Проверяем доступность внешнего модуля бизнес логики
			using (IRegistrationManager2 registrationManager2 = (IRegistrationManager2)Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRegistrationManager2).FullName))
			{
				//Проверяем направление процесса (резервирование/отмена резерва)
				if (_ActionReservedNumberTag == false)	//Если резервируем
				{
					// The department whose numerator issues the number. If none is found an error
					// is shown, if there is exactly one it is used directly, and several go to a
					// selection dialog where cancel aborts.
					OID registerDepartmentOID;

					//Ищем назначенный отдел или запись в справочнике
					OID[] departmentNumerators = registrationManager2.GetDepartmentNumeratorByCategory(ObjectHolder.CategoryId);
					if (departmentNumerators == null || departmentNumerators.Length == 0)
					{
						MessageBox.Show(this, Resources.ReservedNumberError, Resources.ReservedNumberText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					if (departmentNumerators.Length == 1)
					{
						registerDepartmentOID = departmentNumerators[0];
					}
					else
					{
						using (DepartmentSelectionForm departmentSelectForm = new DepartmentSelectionForm(Session, departmentNumerators))
						{
							if (departmentSelectForm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
								return;
							registerDepartmentOID = departmentSelectForm.ID;
						}
					}
					// The number request, field update and save run in the returned transaction;
					// Commit is skipped when the call returns null.
					using (ITransaction transaction = Session.TransactionManager.BeginTransactionIfNotExist())
					{
						ReservedNumberInfo numberInfo = registrationManager2.GetReservedNumber(ObjectHolder.Id, registerDepartmentOID);
						Fields[ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegNumber.Tag].Value = numberInfo.FormattedNumber;
						IAction action = FindActionByName(ActionReservedNumberName);
						if (action != null)
							action.Text = Resources.CanselReservedNumberText;

						// Locks RegNumber and flips the tag so the next click cancels; the save
						// that follows stores the formatted number.
						ChangeActionReservedNumberStatus(true);
						ObjectSite.SaveObject();

						if (transaction != null)
							transaction.Commit();
					}
				}
				else
				{
					using (ITransaction transaction = Session.TransactionManager.BeginTransactionIfNotExist())
					{
						// Order matters: the server cancels first, then RegNumber is cleared and
						// unlocked, the card is saved, and the cached ReservedNumber property of
						// this object is reset.
						registrationManager2.CancelReservedNumber(ObjectHolder.Id);
						ChangeActionReservedNumberStatus(false);
						ObjectSite.SaveObject();
						Session.CacheManager.ResetProperties(ObjectHolder.Id, new TPropertyTag[] { ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ReservedNumber.Tag });
						if (transaction != null)
							transaction.Commit();
					}
				}
			}
		}

		private System.ComponentModel.IContainer components;

		protected override void _InitRegistration()
		{
			// Base registration setup runs only for a registrar on a project that is Registered or
			// Completed; in all other cases it is skipped.
			if (CurrentUserIsRegister)
			{
				if (((this.ProjectState & Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState.Registered) != 0)
					|| ((this.ProjectState & DocumentProjectState.Completed) != 0))
				{
					base._InitRegistration();
				}
			}
		}

		protected override void _InitFields()
		{
			base._InitFields();
			
			// Every adjustment below applies only while the project lacks the Registered flag.
			if ((ProjectState & DocumentProjectState.Registered) == 0)
			{
				// A new card is stamped with the acting user as author and original creator, gets
				// version tracking on, and stores the current state as an int in Status.
				if(IsNew)
				{
					OID currentUser = ObjectHolder.Session.ActAsUserOID;

					IDocumentCardField _Field = Fields[ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.DocumentProjectAuthor.Tag];
					if (_Field != null)
						_Field.Value = currentUser;

					_Field = Fields[ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.OriginalCreator.Tag];
					if (_Field != null)
						_Field.Value = currentUser;

					_Field = Fields[ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag];
					if (_Field != null)
						_Field.Value = true;

					Fields[ExternalModules.BusinessLogic.DocumentProject.Schema.ObjectWithStatus.Attributes.Status.Tag].Value = (int)ProjectState;		
				}

				// Registration number and creation date become optional, and the responsible
				// executor becomes read-only.
				IDocumentCardField Field = Fields[ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER];
				if (Field != null)
					Field.ValueRequired = false;

				Field = Fields[ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION];
				if (Field != null)
					Field.ValueRequired = false;

				Field = Fields[ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR];
				if (Field != null)
					Field.ReadOnly = true;

				// For the author, each field that the Registers group may modify is unlocked.
				if (CurrentUserIsAuthor)
				{
					for (int i = 0; i < Fields.Count; i++)
					{
						IDocumentCardGridField field = Fields[i] as IDocumentCardGridField;
						if (field.AttributeDescription.CanModify(ExternalModules.EDMS.Schema.Groups.Registers))
							field.ReadOnly = false;
					}
				}
			}	
		}
		
		/// <summary>
		/// Backed by a state helper built from ObjectHolder on first get or set; Shutdown disposes
		/// and clears it, so a later access builds a new one.
		/// </summary>
		public DocumentProjectState ProjectState
		{
			get
			{
				if (_DocumentProjectStateHelper == null)
					_DocumentProjectStateHelper = new EDMS.Plugins.Data.DocumentProject.DocumentProjectStateHelper(ObjectHolder);
				return _DocumentProjectStateHelper.ProjectState;
			}
			set
			{
				if (_DocumentProjectStateHelper == null)
					_DocumentProjectStateHelper = new EDMS.Plugins.Data.DocumentProject.DocumentProjectStateHelper(ObjectHolder);
				_DocumentProjectStateHelper.ProjectState = value;
			}
		}
		
		private Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject.DocumentProjectStateHelper _DocumentProjectStateHelper;

		public override void Shutdown()
		{
			base.Shutdown();
			if (_DocumentProjectStateHelper != null)
				Disposable.TryDisposeAndClear(ref _DocumentProjectStateHelper);

			// The reservation flags are reset so a reused form starts in the reserve direction
			// with no reserved number marked.
			UsedReservedNumber = false;
			_ActionReservedNumberTag = false;
		}

		public override void ActionPerform(string actionUniqueName)
		{
			// The base handles every action first; the three names below then go to their own
			// handlers, and any other name is left to the base.
			base.ActionPerform(actionUniqueName);

			if (actionUniqueName == ActionReservedNumberName)
			{
				_ActionReservedNumber_Perform();//Резервирование номера
				return;
			}
			else if (actionUniqueName == ActionChangeOwnerName)
			{
				_ActionChangeOwner_Perform();//Смена владельца
				return;
			}
			else if (actionUniqueName == ActionSetDestinationKancelariaName)
			{
				_ActionSetDestKancelaria_Perform();//Установка целевой канцелярии
				return;
			}
		}

		/// <summary>
		/// Освобождение используемых ресурсов.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows

		#region Обязательный метод для поддержки конструктора - не изменяйте
		/// <summary>
		/// Метод для поддержки конструктора. Содержимое метода 
		/// не следует изменять в редакторе кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		#endregion
	}

	// Helper class
	/// <summary>
	/// Загрузчик департаментов-канцелярий документооборота.
	/// </summary>
	internal class KancelariaDepartmentsLoader
	{
		public KancelariaDepartmentsLoader()
		{
		}

		public DepartmentHolder[] Load(IJalmeZoSession session)
		{
			var objectDataManager = session.ObjectDataManager;

			// Keeps only departments where DefaultRegistrator exists, wrapped in a table
			// restriction for the AllDepartments query.
			var existRestriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ExistRestrictionHelper(ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS_Autoregistration.DefaultRegistrator);
			var tableRestriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(8, new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] { existRestriction });

			var children = objectDataManager.GetChildren(ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID,
				ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag, tableRestriction);

			// Returns null, not an empty array, when nothing matches; the caller checks for both.
			if (children == null || children.Length == 0)
				return null;
			DepartmentHolder[] departmentIDNames = new DepartmentHolder[children.Length];

			// Display names come back in the same order as children and are paired by index before
			// the result is sorted by name.
			string[] names = session.GetObjectsDisplayNames(children);
			for (int i = 0; i < children.Length; ++i)
				departmentIDNames[i] = new DepartmentHolder(children[i], names[i]);

			return departmentIDNames.OrderBy(x => x.Name).ToArray();
		}
	}
}
