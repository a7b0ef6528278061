/*
 * Hidden inplace form that adds a send action to the toolbar and menu of the mailing form when it
 * shows an outgoing letter. InstallInContainerComplete finds the mailing form view and subscribes
 * to its activation events; activation installs or reuses the button and menu item and shows them,
 * deactivation hides them, and Shutdown removes the button and unsubscribes. When the action runs,
 * ActionPerform calls _ActionSendNBUXML_Perform, which saves the document, checks readiness, lets
 * the user pick contacts and, for each contact, creates a draft outbound message with subject,
 * body, recipient and a generated XML attachment. Each draft's AfterSave handler links the saved
 * message to the document and creates a sent record.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.Recipient;
using BrimeTro.ExternalModule;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.TemplateLibrary.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using BrimeTro.Client.Components;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using BrimeTro.Plugin.XML;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using RegistrationServices = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;


namespace BrimeTro.Plugin
{
	/// <summary>
	/// форма для попап меню иснтрумента
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]   
	public class MailingPhantomForm : BasePropertiesControl
	{
		/// <summary>
		/// Unique name of the mailing form view this form attaches to; InstallInContainerComplete
		/// does nothing when no view with this name is found.
		/// </summary>
		private const string MAILING_FORM_UNIQ_NAME = "Dravodor.JalmeZo.EDMS.Plugins.Mailing.MessagesContainerForm";

		/// <summary>
		/// Action name shared with MailingPhantomFormInfo, which registers the action, and also
		/// used as the key of the toolbar button and menu item so an existing one can be found and
		/// reused.
		/// </summary>
		public static string ActionSendNBUXMLName = "SEND_OBTELIX_XML_LETTER";

		/// <summary>
		/// Set by _InstallCommand and kept so deactivation can hide them; either stays null when it
		/// was not placed.
		/// </summary>
		private ToolStripButton _ActionSendNBUXMLButton;
		private ToolStripMenuItem _ActionSendNBUXMLMenuItem;


		#region implements IForm

		public override Control Control
		{
			// No visible control: the form only contributes commands to the container.
			get { return null; }
		}

		protected override string FormUniqueName { get { return MailingPhantomFormInfo.UniqueName; } }

		#endregion

		private IInplaceFormView _MailingFormView;
		private IToolStripProvider _Provider;

		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			// Only the first matching view is used.
			var forms = this.InplaceFormCollectionContainer.FindFormView(MAILING_FORM_UNIQ_NAME);

			if (forms == null || forms.Length == 0)
				return;

			if (forms[0] == null)
				return;

			this._MailingFormView = forms[0];
			// The provider comes from the container by cast and may be null, in which case no
			// toolbar button or menu item is placed.
			this._Provider = this.InplaceFormCollectionContainer as IToolStripProvider;

			// Activation installs the commands and deactivation hides them; both subscriptions are
			// removed in Shutdown.
			this._MailingFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(_MailingForm_Activated);
			this._MailingFormView.OnInplaceFormDeactivated +=new InplaceFormActivationChanged(_MailingForm_Deactivated);
		
		}

		private void _MailingForm_Deactivated()
		{
			if (this._ActionSendNBUXMLButton != null)
			    this._ActionSendNBUXMLButton.Visible = false;

            if (this._ActionSendNBUXMLMenuItem != null)
                this._ActionSendNBUXMLMenuItem.Visible = false;
		}

		private void _MailingForm_Activated()
		{
            this._InstallCommand();
		}

		private void _InstallCommand()
		{
			// Commands are offered only for an object of the outgoing letter category or one
			// inheriting from it, and only if the action manager knows the action.
			if (this.ObjectHolder == null)
				return;

			if (!this.ObjectHolder.Category.IsOrInheritedFrom(CA_OutgoingLetter.CategoryId))
				return;

			// Создаение кнопок

			var actionSendNBUXML = this._FindFUISActionByName(ActionSendNBUXMLName);

			if (actionSendNBUXML == null)
				return;

			if (this._Provider != null
				&& this._Provider.MainToolStrip != null
				&& this._Provider.MainToolStrip.Items != null)
			{
				// An item with the action name already in the toolbar is reused rather than
				// duplicated, so repeated activations add no more buttons; the cast expects it to
				// be a ToolStripButton.
				if (_Provider.MainToolStrip.Items.ContainsKey(ActionSendNBUXMLName))
				{
					this._ActionSendNBUXMLButton = (ToolStripButton)_Provider.MainToolStrip.Items[ActionSendNBUXMLName];
				}
				else
				{
					if (actionSendNBUXML.VisibleInToolbar)
					{
						// создаем кнопку в ToolStrip
						this._ActionSendNBUXMLButton = actionSendNBUXML.CreateToolStripButton();
						// MergeIndex -1 or one past the item count means no usable position: the
						// button goes before the AppendReferences item if present, else at the
						// end. Example: with 5 items, MergeIndex 8 places it before
						// AppendReferences, while MergeIndex 3 inserts it at index 3.
						if (actionSendNBUXML.MergeIndex == -1 || actionSendNBUXML.MergeIndex > _Provider.MainToolStrip.Items.Count)
						{
							// индекс не задан - вставить перед AppendReferences или добавить в конец
							int pos = _Provider.MainToolStrip.Items.IndexOfKey(InplaceForm.Actions.AppendReferences);
							if (pos >= 0)
							{
								_Provider.MainToolStrip.Items.Insert(pos, _ActionSendNBUXMLButton);
							}
							else
							{
								_Provider.MainToolStrip.Items.Add(_ActionSendNBUXMLButton);
							}
						}
						else
						{
							_Provider.MainToolStrip.Items.Insert(actionSendNBUXML.MergeIndex, _ActionSendNBUXMLButton);
						}
					}
				}
			}

			// Создаем пункт меню
			if (actionSendNBUXML.MenuPath != null)
			{
				if (_Provider != null
					&& _Provider.MainMenu != null
					&& _Provider.MainMenu.Items != null)
				{
					// The parent menu is searched by name through all levels; only the first match
					// is used and it is expected to be a ToolStripMenuItem.
					var foundMenuItems = this._Provider.MainMenu.Items.Find(actionSendNBUXML.MenuPath.Name, true);
					var myMenuItem =
						foundMenuItems.Length > 0 ? (ToolStripMenuItem)foundMenuItems[0] : null;
					if (myMenuItem != null)
					{
						if (myMenuItem.DropDownItems.ContainsKey(ActionSendNBUXMLName))
						{
							this._ActionSendNBUXMLMenuItem = (ToolStripMenuItem)myMenuItem.DropDownItems[ActionSendNBUXMLName];
						}
						else
						{
							this._ActionSendNBUXMLMenuItem = actionSendNBUXML.CreateToolStripMenuItem();
							// Same rule as for the toolbar: -1 or an index past the end appends,
							// otherwise the item is inserted at MenuMergeIndex.
							if (actionSendNBUXML.MenuMergeIndex == -1 ||
								actionSendNBUXML.MenuMergeIndex > myMenuItem.DropDownItems.Count)
							{
								myMenuItem.DropDownItems.Add(this._ActionSendNBUXMLMenuItem);
							}
							else
							{
								myMenuItem.DropDownItems.Insert(actionSendNBUXML.MenuMergeIndex, this._ActionSendNBUXMLMenuItem);
							}
						}
					}
				}
			}

			// Shown at the end so that reused items hidden by an earlier deactivation become
			// visible again.
			if (this._ActionSendNBUXMLButton != null)
                this._ActionSendNBUXMLButton.Visible = true;

			if (this._ActionSendNBUXMLMenuItem != null)
                this._ActionSendNBUXMLMenuItem.Visible = true;
		}

		private Dravodor.FUIS.Action _FindFUISActionByName(string name)
		{
			// Without the base class action manager no action is found and _InstallCommand places
			// nothing.
			if (this._ActionManager == null)
				return null;

			return this._ActionManager.FindFUISAction(name);
		}

		/// <summary>
		/// Only the toolbar button is removed here; it is set only when a provider existed, so
		/// _Provider is still non-null when Shutdown calls this first.
		/// </summary>
		private void _UnInstallCommand()
		{
			if (this._ActionSendNBUXMLButton != null)
			{
				this._Provider.MainToolStrip.Items.Remove(this._ActionSendNBUXMLButton);
				this._ActionSendNBUXMLButton = null;
			}
		}

		/// <summary>
		/// Pending edits are saved first and a failed save aborts; a document without
		/// correspondents only gets an information message.
		/// </summary>
		private void _ActionSendNBUXML_Perform()
		{
			// сохранить изменения
			if (this.ObjectSite != null)
				if (this.ObjectSite.SaveObject() == ActionStatus.Failed)
					return;

			// получить корреспондентов
			IObjectPropertyHolder prpCorrespondents = this.ObjectHolder[TAG_CORRESPONDENTS];

			if (prpCorrespondents == null || !prpCorrespondents.Exists)
			{
				MessageBox.Show(Resource.NoCorrespondentsInDocument, Resource.NoCorrespondentsInDocument,
				                MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// OIDs of the correspondents offered in the selection dialog.
			var customers = prpCorrespondents.OIDs;

			// Declared outside the try so the finally block can delete the temp folder on every
			// way out, including the early returns.
			string tempDirXML = null;

			try
			{
			// The document manager interface is obtained from the external module and disposed
			// when the sending loop ends.
			using (var docMgr = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
			{
				// проверить документ на готовность
				var result = docMgr.DocumentReadyForSend(ObjectHolder.Id);
				// ConfirmReady decides from the readiness result whether to go on; false stops
				// before any message is created.
				if (!DocumentReadyUI.ConfirmReady(null, result))
					return;

                // Supplies the department ids preselected in the dialog.
                var docRecipientFinder = new PrefferedOBTELIXDocumentRecipient(this.ObjectHolder, this.Session);

				// выбрать получателя
				var dialog = new SelectKorrespondentsForm();
				dialog.Session = this.Session;
                dialog.SelectedByDefaultDepartmentIDs = docRecipientFinder.DepartmentIDs;
				dialog.Correspondents = customers;

				// Cancel returns quietly; the dialog is disposed on both paths.
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					dialog.Dispose();
					return;
				}

				var contacts = dialog.SelectedContacts;
				dialog.Dispose();

				// An OK result with no contacts is treated as an error and throws; the finally
				// block still runs.
				if (contacts == null || contacts.Length == 0 )
					throw new ApplicationException(
						"SelectedContacts returned from SelectKorrespondentsForm empty");

				// One temporary folder holds the XML files for all contacts and is deleted with
				// its contents in finally.
				tempDirXML = TempFolder.CreateTempFolder("Dravodor-On-Line", "OBTELIX.XML");

				using (new SystemWaitCursor())
				{
					// One draft message per selected contact; the contact's host and mailbox ids
					// go to the XML generator as organization and department ids.
					for (int i = 0; i < contacts.Length; i++)
					{
						var contact = contacts[i];
                        AddressDescription2 to = contacts[i].GetAddressDescription();

                        string toOrgID = contact.IdHost;
                        string toDeptId = contact.IdMailbox;

						// create new message
						IObjectHolder tmp;
						var createNewForm = CreateNewOutboundMessageForm(out tmp);

						// форматируем тему
						string tmpSubject = this.ObjectHolder.Category.DisplayName;

						string tmpRegNO = null;

						// Registration number and date are read only if the properties exist;
						// MinValue marks a missing date.
						var prpDocRegNumber =  this.ObjectHolder[RegistrationServices.Document.Attributes.RegNumber.Tag]; 
						if ( prpDocRegNumber != null && prpDocRegNumber.Exists )
                            tmpRegNO = prpDocRegNumber.StringValue;

						var tmpRegDate = DateTime.MinValue;
						var prpDocRegNumberDate = this.ObjectHolder[RegistrationServices.Document.Attributes.RegDate.Tag]; 
						if (prpDocRegNumberDate != null && prpDocRegNumberDate.Exists)
							tmpRegDate = prpDocRegNumberDate.DateValue;

                        string subject;

		                // Number and date both set use SubjectFullRegNumberAndDate, number only
		                // uses SubjectFullRegNumberOnly, otherwise the subject is just the
		                // category display name; a date without a number is ignored.
		                if (!String.IsNullOrWhiteSpace(tmpRegNO) && tmpRegDate != DateTime.MinValue)
						    subject = String.Format(Resource.SubjectFullRegNumberAndDate, tmpSubject, tmpRegNO, tmpRegDate);
		                else if (!String.IsNullOrWhiteSpace(tmpRegNO))
                            subject = String.Format(Resource.SubjectFullRegNumberOnly, tmpSubject, tmpRegNO);
		                else
                            subject = tmpSubject;

                        // Fields are written into the new, still unsaved object before its form is
                        // shown.
                        var mh = new MailHelper(tmp);
						mh.Subject = subject;
						mh.Body = Resource.BodyGeneric;
						mh.To = new[] { to };

						// подготовить нужный XML и засунуть это в data plugin создаваемого IObjectHolder
						_CreateXMLDocument(docMgr, tempDirXML, tmp, toOrgID, toDeptId);

						// show it
						createNewForm.Show();
						// The handler is attached per draft and detaches itself after the first
						// successful save to the server.
						tmp.AfterSave += _NewEmailObject_AfterSave;
						createNewForm.Show();
					}
				}
			}
			}
			finally
			{
			// очищаем папку
			try
			{
				// Failures deleting the folder are swallowed so they do not replace an exception
				// raised above.
				if (tempDirXML != null)
					System.IO.Directory.Delete(tempDirXML, true);
			}
			catch (Exception)
			{
			}
			}
		}

		/// <summary>
		/// Generates the XML file for one recipient in the temp folder, attaches it to the message
		/// object and then deletes the file; a failed delete is ignored, and the folder cleanup in
		/// the caller removes what is left.
		/// </summary>
		private void _CreateXMLDocument(IDocumentManager mngr, string tempDirForXML, IObjectHolder messageObject,  string toOrgID, string toDepartmentID)
		{
			var xmlCreator = new XMLCreator();
			string fileName = xmlCreator.CreateXMLFile(tempDirForXML, this.ObjectHolder.Id, mngr, toOrgID, toDepartmentID);

			messageObject.CreateAttachments(new [] {fileName});

			try
			{
				System.IO.File.Delete(fileName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Acts only on a successful save to the server; other saves keep the handler attached for
		/// a later one. It then adds the message as a child under the document's Mailing attribute
		/// and asks the document manager to create a sent record for the document and message pair.
		/// </summary>
		private void _NewEmailObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			if (e.Succeeded)
			    if (e.SavingToServer)
			    {
					// новое письмо успешно сохранено
			       var objectHolder = (IObjectHolder)sender;
					objectHolder.AfterSave -= _NewEmailObject_AfterSave;
					// добавить его в Родителя
					Session.ObjectDataManager.AddChild(this.ObjectHolder.Id, ObjectWithMailing.Attributes.Mailing.Tag, objectHolder.Id);

					// создать Sent Record
					using (var docMgr = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
					{
						docMgr.CreateSentRecord(ObjectHolder.Id, objectHolder.Id);
					}
			    }
		}

		#region Create new outbound message

		/// <summary>
		/// Finds the outbound message category and opens the Drafts special folder, then creates a
		/// new message form in that folder's container attribute and returns the new object through
		/// newObject; a missing category throws ApplicationException.
		/// </summary>
		public IWindowForm CreateNewOutboundMessageForm(out IObjectHolder newObject)
		{
			using (new SystemWaitCursor())
			{

				// Получить категорию исходящего сообщения
				var metaCategorys =
					this.Session.CategoriesManager.FindCategories(new[]
					                                              	{Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName});

				if (metaCategorys == null || metaCategorys.Length == 0 || metaCategorys == null)
					throw new ApplicationException("OutboundMessage.Category not found");

				var metaMailContainer = metaCategorys[0];

				var oidExchangeFolder =
					this.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);

				// The folder is opened with only the category OID property, which is enough to
				// read its category, and disposed once the form is created.
				using (var folder = Session.OpenObject(oidExchangeFolder, new TPropertyTag[] { PropertyTags.ObjectCategoryOID }))
				{

					var containerAttribute = folder.Category[MessagesFolder.PR_CONTAINER_CONTENTS];

					return _CreateNewMessagingObjectForm(folder, containerAttribute, metaMailContainer, out newObject);
				}
			}
		}

		protected IWindowForm _CreateNewMessagingObjectForm(IObjectHolder parent, IAttributeDescriptionHolder containerAttribute,
															  ICategoryDescriptionHolder newObjectCategoryDescription, out IObjectHolder newObject)
		{
			using (new SystemWaitCursor())
			{
				newObject = null;
				return this.FormManager.CreateNewForm(parent, containerAttribute, newObjectCategoryDescription,
				                                      null, false, out newObject);
			}
		}
		#endregion

		/// <summary>
		/// Removes the button and unsubscribes before the base shutdown; unsubscribing with new
		/// delegate instances works because delegate equality compares target and method.
		/// </summary>
		public override void Shutdown()
		{
			this._UnInstallCommand();

			if (this._MailingFormView != null)
			{
				this._MailingFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(_MailingForm_Activated);
				this._MailingFormView.OnInplaceFormDeactivated -= new InplaceFormActivationChanged(_MailingForm_Deactivated);
				this._MailingFormView = null;
				this._Provider = null;
			}

			base.Shutdown();	
		}

		public override void ActionPerform(string actionUniqueName)
		{
            // The base class sees every action first; only the send action name is handled here.
            base.ActionPerform(actionUniqueName);
				
			if (actionUniqueName == ActionSendNBUXMLName)
			{
				this._ActionSendNBUXML_Perform();
				return;
			}
		}

		/// <summary>
		/// Property tag of the document's correspondents, read in _ActionSendNBUXML_Perform.
		/// </summary>
		private static TPropertyTag TAG_CORRESPONDENTS = PropertyTag.FromUInt32(2179866368u);
	}
}
