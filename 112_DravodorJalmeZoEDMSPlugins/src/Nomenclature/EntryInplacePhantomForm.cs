using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using Action = Dravodor.FUIS.Action;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
	/// <summary>
	/// Невизуална форма за да може да се вмъкне в регистъра Входящо изходящо журналиране
	/// който е inplace form вместо обичайния който е отделна форма
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class EntryInplacePhantomForm : BasePropertiesControl
	{
		/// <summary>
		/// The entry form's view. It is kept so that Shutdown can unsubscribe from it.
		/// </summary>
		private IInplaceFormView _NomenclatureFormView;
		private bool _ActionsInitialized;
		private IContainer components;
		/// <summary>
		/// The affair OID that the document will be moved under. It stays Unspecified until
		/// _UpdateButtonsState finds an affair.
		/// </summary>
		private OID _NewParentFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

		/// <summary>
		/// Инициализира нова форма от тип <see cref="EntryInplacePhantomForm"/>.
		/// </summary>
		public EntryInplacePhantomForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Уникалното име на формата.
		/// </summary>
		protected override string FormUniqueName
		{
			get { return EntryInplacePhantomFormInfo.UniqueName; }
		}

		/// <summary>
		/// Контрола.
		/// </summary>
		public override Control Control
		{
			// There is no visual part. This form only supplies the toolbar action and its
			// commands.
			get { return null; }
		}

		/// <summary>
		/// Вика се след инсталиране на формата в контейнера за inplace форми.
		/// </summary>
		/// <param name="inplaceFormView">inplace форма view-то, на която е окачена формата.</param>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			// If the entry form is not installed, no events are hooked and the toolbar action is
			// never installed.
			IInplaceFormView[] formViews =
				InplaceFormCollectionContainer.FindFormView(EntryInplaceForm.UniqueName);

			if (formViews == null || formViews.Length == 0)
				return;

			_NomenclatureFormView = formViews[0];

			_NomenclatureFormView.OnInplaceFormActivated += NomenclatureFormView_OnInplaceFormActivated;
			_NomenclatureFormView.OnInplaceFormDeactivated += NomenclatureFormView_OnInplaceFormDeactivated;
		}

		/// <summary>
		/// Деинициализира се информацията.
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();

			// Clears the move target so a reused form cannot move a document under a previous
			// record's affair.
			_NewParentFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			if (_NomenclatureFormView != null)
			{
				_NomenclatureFormView.OnInplaceFormActivated -= NomenclatureFormView_OnInplaceFormActivated;
				_NomenclatureFormView.OnInplaceFormDeactivated -= NomenclatureFormView_OnInplaceFormDeactivated;
			}
			_ActionsInitialized = false;
		}

		/// <summary>
		/// Вика се след успешно записване.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();

			// A move that was requested while the record was new runs here, after the save. The
			// check is then cleared.
			Action actionDeleteDocumentInFolder = _FindFUISActionByName(ActionNames.ActionDeleteDocumentInFolder);
			if (actionDeleteDocumentInFolder == null)
				return;
			if (actionDeleteDocumentInFolder.Checked)
			{
				_DeleteDocumentInFolderCurrentDepartment();
				actionDeleteDocumentInFolder.Checked = false;
			}
			_UpdateButtonsState();
		}

		/// <summary>
		/// Изтрива документа от папката в текущия отдел
		/// </summary>
		private void _ActionDeleteDocumentInFolder_Perform()
		{
			// A new record only toggles the check. The move itself waits for SaveCompleted.
			if (IsNew)
			{
				Action actionDeleteDocumentInFolder = _FindFUISActionByName(ActionNames.ActionDeleteDocumentInFolder);
				if (actionDeleteDocumentInFolder != null)
					actionDeleteDocumentInFolder.Checked = !actionDeleteDocumentInFolder.Checked;
			}
			else
				_DeleteDocumentInFolderCurrentDepartment();
			_UpdateButtonsState();
		}

		/// <summary>
		/// Изтрива документа от папката в текущия отдел
		/// </summary>
		private void _DeleteDocumentInFolderCurrentDepartment()
		{
			// Cancel leaves the document where it is.
			if (MessageBox.Show(Resources.DeleteDocumentInFolderCurrentDepartment, Resources.ActionDeleteDocumentInFolder_Text,
			                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
			{
				return;
			}
			// get document
			IObjectPropertyHolder docPropHolder = ObjectHolder[Entry.Attributes.Document.Tag];
			if (docPropHolder == null || !docPropHolder.Exists)
				return;
			OID documentOID = docPropHolder.OID;
			// get folder
			OID folderDocumentsOID = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(documentOID);
			try
			{
				// remove document from folder
				using (ITransaction tx = ObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist())
				{
					// Removal from the old folder and the new ACL parent are applied in one
					// transaction, so the document is not left half-moved.
					ObjectHolder.Session.ObjectDataManager.RemoveChild(folderDocumentsOID, Folder.Attributes.Documents.Tag, documentOID);
					// The target is the affair OID set by the last _UpdateButtonsState call.
					// SaveCompleted moves before it refreshes that value.
					ObjectHolder.Session.ObjectDataManager.AccessControlManager.SetParent(documentOID, _NewParentFolderOID);
					if (tx != null)
						tx.Commit();
				}
			}
			catch (Exception exc)
			{
				// Errors are shown, not rethrown. SaveCompleted still clears the check afterwards.
				ExceptionForm.ShowException(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions.ExceptionHelper.GetExceptionMessage(exc, ObjectHolder.Session), exc.ToString(), Text);
			}
		}

		/// <summary>
		/// Обновява състоянието на бутона DeleteDocumentInFolder
		/// </summary>
		protected void _UpdateButtonsState()
		{
			IAction actionDelete = _FindActionByName(ActionNames.ActionDeleteDocumentInFolder);
			if (actionDelete == null)
				return;
			
			bool actionEnabled = false;
			// Reset on every call so a stale target never survives a state change.
			_NewParentFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			IObjectPropertyHolder docPropHolder = ObjectHolder[Entry.Attributes.Document.Tag];
			if (docPropHolder != null && docPropHolder.Exists)
			{
				using (IObjectHolder documentHolder = docPropHolder.OpenObject())
				{
					IObjectHolder parentFolderHolder = documentHolder.ACLParent;
					if (parentFolderHolder != null)
					{
						// A parent of the Nomenclature category means the document was already
						// moved. The action stays disabled and its description names that parent.
						if (parentFolderHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Nomenclature.Category.OID))
						{
							actionEnabled = false;
							actionDelete.Description = String.Format(Resources.ActionDeleteDocumentInFolder_DescriptionAlreadyMoved, parentFolderHolder);
						}
						else
						{
							// get New ParentFolder OID from Affair Nomenclature
							IObjectPropertyHolder affair = ObjectHolder[Record.Attributes.Affair.Tag];
							if (affair != null && affair.Exists)
							{
								// Only the affair's display name is fetched. values[0][0] is the
								// first object's first requested property.
								IPropertyValueHolder[][] values = ObjectHolder.Session.GetObjectsProperties(new[] { affair.OID }, new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName});
								if (values != null)
								{
 									actionDelete.Description = string.Format(Resources.ActionDeleteDocumentInFolder_DescriptionWillMove, values[0][0].Property.GetstrVal());
									// The affair becomes the new ACL parent of the document.
									_NewParentFolderOID = affair.OID;
									actionEnabled = true;
								}
							}
						}
					}
				}
			}
			actionDelete.Enabled = actionEnabled;
		}

		/// <summary>
		/// Обработва събитието за активиране на поддформата.
		/// </summary>
		private void NomenclatureFormView_OnInplaceFormActivated()
		{
			// The finally block marks the toolbar as done even if installing throws, so the
			// installation is attempted only once.
			if (!_ActionsInitialized)
			{
				try
				{
					InstallActionsButtonsToToolbar();
				}
				finally
				{
					_ActionsInitialized = true;
				}
			}
			// Commands are installed on every activation and removed on deactivation.
			InstallCommands();
			_UpdateButtonsState();
		}

		/// <summary>
		/// Обработва събитието за деактивиране на поддформата.
		/// </summary>
		private void NomenclatureFormView_OnInplaceFormDeactivated()
		{
			UninstallCommands();
		}

		/// <summary>
		/// Връща IAction по дадено име
		/// </summary>
		/// <param name="name">Име на action-а</param>
		/// <returns>IAction</returns>
		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Връща Action по дадено име
		/// </summary>
		/// <param name="name">Име на action-а</param>
		/// <returns>Action</returns>
		private Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindFUISAction(name);
		}

		/// <summary>
		/// Изпълняванеи на действия от тулбара
		/// </summary>
		/// <param name="actionUniqueName">уникалното име на действието, което трябва да бъде изпълнно</param>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
			// The delete action is handled only after the base has processed the action.
			if (actionUniqueName == ActionNames.ActionDeleteDocumentInFolder)
			{
				_ActionDeleteDocumentInFolder_Perform();
			}
		}

		/// <summary>
		/// Освобождава използваните ресурси.
		/// </summary>
		/// <param name="disposing">true ако се освобождават и управляваните ресурси</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion
	}
}
