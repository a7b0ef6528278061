/*
 * Hosts a document in a preview inplace container whose rows come from the category's
 * Acknowledgements attribute, and exposes four custom actions. UpdateActionsButtons hides all
 * four, then shows send and XML creation for documents whose category is neither an incoming
 * letter nor a citizens' request, and acknowledgement export, plus reject when unregistered and
 * carrying msg_id, for those that are. ActionPerform routes each action name to a handler that
 * saves or checks the document, asks the user through dialogs, then calls an IDocumentManager from
 * the session's external module manager or writes XML files. Deleting, moving, opening and
 * creating objects are all suppressed. The incoming flag is cached and cleared on activation and
 * shutdown.
 */
namespace BrimeTro.Plugin
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.IO;
	using System.Resources;
	using System.Windows.Forms;
	using DS;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
	using Dravodor.JalmeZo.ExternalModules.EDMS;
	using Dravodor.JalmeZo.ObjectModel;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
	using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
	using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
	using Dravodor.FUIS;
	using Dravodor.FUIS.ErrorUI;
	using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes;



	/// <summary>
    /// Системна назва форми.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class DocumentForm: PreviewInplaceContainerForm
    {
        #region --------- Constants ---------------------------------

		/// <summary>
		/// Action unique names shared with DocumentFormInfo.ActionInfos, looked up in
		/// UpdateActionsButtons and matched in ActionPerform; all three use these constants, so a
		/// changed value stays consistent.
		/// </summary>
		public const string ActionSendName = "BrimeTro.Plugin.DocumentForm.SendToOBTELIXPortal";
		public const string ActionRejectName = "BrimeTro.Plugin.DocumentForm.RejectOBTELIXPortal";
		public const string ActionCreateXMLFile = "BrimeTro.Plugin.DocumentForm.CreateXMLFile";
		public const string ActionExportAcksXMLFiles = "BrimeTro.Plugin.DocumentForm.ExportAcksXMLFiles";
		
		#endregion

        /// <summary>
        /// Gets the UniqueName constant for the form (the form type is specified by it's class name).
        /// </summary>
        public static string UniqueName = typeof(DocumentForm).FullName;
		
		/// <summary>
		/// The container lists the Acknowledgements attribute of the document's category rather
		/// than the documents, which is why the preview controls are hidden in
		/// UpdateActionsButtons.
		/// </summary>
		public override IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				if(ObjectHolder == null)
				{
					return null;
				}
				
				return ObjectHolder.Category[BrimeTro.ExternalModule.Schema.Document.Attributes.Acknowledgements.Tag];
			}
		}
		
        /// <summary>
        /// Gets form unique name (to be used to register the form handler and constructor), for more details see static member UniqueName definition.
        /// </summary>
        protected override string FormUniqueName
        {
            get { return DocumentForm.UniqueName; }
        }		
		
		/// <summary>
		/// Clearing the cached incoming flag forces _IsIncomingDocument to re-read the category of
		/// whatever object is now held; the delete guard is attached here and detached in Shutdown
		/// so each activation adds exactly one handler.
		/// </summary>
		protected override void ActivateRoutine ()
		{
			base.ActivateRoutine ();
			__IsIncomingDocument = null;
			BeforeDeleteSelectedObjects += new CancelEventHandler (_DocumentForm_BeforeDeleteSelectedObjects);
		}
		
		public override void Shutdown ()
		{
			base.Shutdown ();
			__IsIncomingDocument = null;
			// Removing a new delegate instance works because delegate equality compares target and
			// method, so this detaches the handler added in ActivateRoutine.
			BeforeDeleteSelectedObjects -= new CancelEventHandler (_DocumentForm_BeforeDeleteSelectedObjects);
		}

		/// <summary>
		/// Cancels every delete request raised by the base form; together with _DeleteNotAllowed,
		/// DeleteAllowed and the empty DoDeleteSelectedObjects this blocks deletion on several
		/// paths.
		/// </summary>
		void _DocumentForm_BeforeDeleteSelectedObjects (object sender, CancelEventArgs e)
		{
			e.Cancel = true; //Cannot delete documents.
		}
		
		/// <summary>
		/// Cache for _IsIncomingDocument: null means not yet computed for the current activation.
		/// </summary>
		bool? __IsIncomingDocument;
		
		
		/// <summary>
		/// True when the category is, or inherits from, the incoming-letter category or the
		/// citizens'-request category; the second check runs only if the first fails.
		/// </summary>
		bool _IsIncomingDocument
		{
			get
			{
				if (!__IsIncomingDocument.HasValue)
				{
					bool isInc = false;
					// With no object or category the property answers false without caching, so a
					// later call retries once the object is loaded.
					if (ObjectHolder != null &&  ObjectHolder.Category != null)
					{
						var objCat = ObjectHolder.Category;
						isInc = objCat.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_IncomingLetter.CategoryId); //це вхідний лист.
						
						if (!isInc)
						{
							isInc = objCat.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizensRequests_Request.CategoryId); //це звернення громадян.
						}
					}
					else
					{
						return false;
					}
					
					// Cached only after a real category check, so the category lookups run at most
					// once per activation.
					__IsIncomingDocument = isInc;
				}
				
				return __IsIncomingDocument.Value;
			}
		}
		
		protected override bool _DeleteNotAllowed
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Starts from all four custom actions hidden and re-shows only those the current document
		/// allows, so stale visibility from a previous object never survives a refresh.
		/// </summary>
		protected override void UpdateActionsButtons ()
		{
			base.UpdateActionsButtons ();

			var actRejectOBTELIXDocument = _FindActionByName(ActionRejectName);
			var actSendOBTELIXDocument = _FindActionByName(ActionSendName);
			var actCreateXMLFile = _FindActionByName(ActionCreateXMLFile);
			var actExportAcksXMLFile = _FindActionByName(ActionExportAcksXMLFiles);
			
			if (actRejectOBTELIXDocument != null)
			{
				actRejectOBTELIXDocument.Visible = false;
			}
			
			if (actSendOBTELIXDocument != null)
			{
				actSendOBTELIXDocument.Visible = false;
			}
			
			if (actCreateXMLFile != null)
			{
				actCreateXMLFile.Visible = false;
			}
			
			if (actExportAcksXMLFile != null)
			{
				actExportAcksXMLFile.Visible = false;
			}
			
			//Дізнаємося, з якого пакету знаходиться документ

			bool msgidNotExists = false;
			// The msg_id attribute marks a document that arrived as a message; the flag below is
			// set when that attribute exists, whatever its name suggests.
			var msgid = ObjectHolder[BrimeTro.ExternalModule.Schema.Document.Attributes.msg_id.Tag];
			
			if (msgid != null && msgid.Exists)
			{
				msgidNotExists = true;
			}
			
			// Reject is offered only when the registration-records attribute is present but empty,
			// the object is already saved, msg_id exists and the document is incoming; for example
			// an unregistered incoming letter with msg_id shows reject and export, while an
			// outgoing letter shows send and XML creation only.
			var regColl = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
			if(regColl != null && !regColl.Exists && !IsNew && msgidNotExists)
			{
				if (actRejectOBTELIXDocument != null)
				{
					actRejectOBTELIXDocument.Visible = _IsIncomingDocument; //так как визуализация протеворечивая, видимость кнопачек обусловлена активацией подкатегории
				}
			}

			// Send and XML creation are shown together, both keyed on whether the send action was
			// found.
			if (!_IsIncomingDocument)
			{
				//Це вихідний лист. Дозволяємо відправляти.
				if (actSendOBTELIXDocument != null)
				{
					actSendOBTELIXDocument.Visible = true; //так як визуализация протеворечивая, видимость кнопачек обусловлена активацией подкатегории
					actCreateXMLFile.Visible = true;
				}
			}
			
			// Acknowledgement export is offered for every incoming document, registered or not;
			// the handler itself checks msg_id.
			if (_IsIncomingDocument)
			{
				//Це вхідний лист. Дозволяємо відкрити подтверждения.
				if (actExportAcksXMLFile != null)
				{
					actExportAcksXMLFile.Visible = true;
				}
			}
			
			//Відкривання файлів лише через превью.
			var actOpen = _FindActionByName(InplaceForm.Actions.OpenObjects);
			// The standard open and create actions are both hidden and disabled, matching the
			// empty OpenSelectedObjects override.
			if(actOpen != null)
			{
				actOpen.Visible = actOpen.Enabled = false;
			}
			
			//Отключение возможности создания документов в данной форме.
			var actCreate = _FindActionByName(InplaceForm.Actions.CreateObject); 
			if(actCreate != null)
			{
				actCreate.Visible = actCreate.Enabled = false;
			}
			
			//Кнопочка управления превью. В данной форме не нужна, так как не документы показываются, а подтверждения.
			var actPreviewManageButton = _FindActionByName(InplaceForm.Actions.PreviewManageButton);
			if(actPreviewManageButton != null)
			{
				actPreviewManageButton.Visible = false;
			}
			
			// All three preview layout actions are hidden and disabled so the user cannot change
			// the preview placement chosen in ShowFormPreview.
			var actShowPreviewBottom = _FindActionByName(InplaceForm.Actions.ShowPreviewBottom);
			if(actShowPreviewBottom != null)
			{
				actShowPreviewBottom.Visible = actShowPreviewBottom.Enabled = false;
			}
			
			var actShowPreviewRight = _FindActionByName(InplaceForm.Actions.ShowPreviewRight);
			if(actShowPreviewRight != null)
			{
				actShowPreviewRight.Visible = actShowPreviewRight.Enabled = false;
			}
			
			var actHidePreview = _FindActionByName(InplaceForm.Actions.HidePreview);
			if(actHidePreview != null)
			{
				actHidePreview.Visible = actHidePreview.Enabled = false;
			}
			
			
			//Кнопка для переноса в коллекцию
			var actMoveToFolder = _FindActionByName(InplaceForm.Actions.MoveToFolder);
			// Moving is also blocked by the empty DoMoveSelectedObjectsToFolder override.
			if(actMoveToFolder != null)
			{
				actMoveToFolder.Visible = false;
			}
		}
		
		/// <summary>
		/// Returns null when the action manager is not yet available, which is why every caller
		/// null-checks the result.
		/// </summary>
		Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name)
		{
			if(_ActionManager == null)
			{
				return null;
			}
				
			return _ActionManager.FindAction(name);
		}
		
		
		/// <summary>
		/// Intentionally empty: opening objects from this form does nothing.
		/// </summary>
		public override void OpenSelectedObjects()
		{
			//Перекрыватель стандартного поведения, т.як в данной форме не должно ничео открываться.
		}
		
		/// <summary>
		/// Ignores the requested orientation and always passes null to the base, so the preview
		/// placement is left to the base form.
		/// </summary>
		protected override void ShowFormPreview (Orientation? orientation)
		{
			base.ShowFormPreview (null);
		}
		
		public override bool DeleteAllowed 
		{
			get 
			{ 
				return false; 
			} 
		}		
		
		/// <summary>
		/// Empty, so even if a delete reached this point no objects would be removed or moved to
		/// the waste basket.
		/// </summary>
		protected override void DoDeleteSelectedObjects (bool moveToWasteBasket, params DS.OID[] objectOIDs)
        {			
        }
		
        protected override void DoMoveSelectedObjectsToFolder(DS.OID destinationFolderOID, params DS.OID[] objectOIDs)
        {
        }
		
		
		/// <summary>
		/// Obtains the document manager by module name and interface full type name, casts it, and
		/// disposes it right after the single RejectDocument call; a failed cast or call propagates
		/// to the caller.
		/// </summary>
		void _Reject(string rejectText)
		{
			using(BrimeTro.ExternalModule.IDocumentManager man = 
					(BrimeTro.ExternalModule.IDocumentManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(BrimeTro.ExternalModule.IDocumentManager).FullName))
			{
				man.RejectDocument(ObjectHolder.Id, rejectText);
			}
		}

		/// <summary>
		/// Refuses to reject a registered document, otherwise collects a comment, rejects it
		/// through the manager and closes the hosting window; any exception is reported in an error
		/// dialog instead of escaping to the form.
		/// </summary>
		void _ActionReject_Perform()
		{
			try
			{
				var regRecData = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
				// Without the registration-records attribute the action ends silently, with no
				// message.
				if(regRecData == null)
				{
					return;
				}
				
				if(regRecData.Exists) //зарегистрирован
				{
					MessageBox.Show (Parent, Resource.CannotRejectRegisteredDocument, Resource.RejectDocument, 
			                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;					
				}
				
				var rejForm = new Dravodor.JalmeZo.EDI.Plugin.RejectDocumentForm();
				
				// The dialog is disposed on both the cancel and the OK paths before its result is
				// used.
				if(rejForm.ShowDialog(Parent) !=  DialogResult.OK)
				{
					rejForm.Dispose();
					return;
				}
				
				string rejectText = rejForm.RejectComment;
				rejForm.Dispose();
				
				// The comment is flattened to one line: CRLF pairs first, then lone CR or LF, each
				// become a space, so "a\r\nb\nc" becomes "a b c".
				if(rejectText != null)
				{
					rejectText = rejectText.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');
				}
				
				using(new SystemWaitCursor())
				{
					_Reject(rejectText);
				}
				
				MessageBox.Show (Parent, Resource.RejectDocumentDone, Resource.RejectDocument, 
			                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
				//Закрываем форму после отклонения
				var windowForm = ViewSite.ContextForm as IWindowForm;
				
				if (windowForm != null)
				{
					windowForm.Shutdown ();
				}
			}
			catch(Exception ex)
			{
				ExceptionForm.ShowException (ex.Message, ex.ToString (), Resource.RejectDocument);
			}
		}
		
		/// <summary>
		/// Saves, checks correspondents, validates readiness, lets the user pick contacts, then
		/// sends to their IDs; each step can end the action early, and exceptions are shown rather
		/// than rethrown.
		/// </summary>
		void _ActionSend_Perform()
		{
			try
			{	
				// Saving first makes the manager validate and send the stored version of the
				// document, not unsaved edits.
				if (ObjectSite.SaveObject () == ActionStatus.Failed) 
				{
					return;
				}
				
				var session = ObjectHolder.Session;
				var coll = ObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS];
				
				// A null or empty correspondents attribute stops the send before the manager is
				// requested.
				if(coll == null || !coll.Exists)
				{
					MessageBox.Show(Resource.NoCorrespondentsInDocument, 
					                Resource.NoCorrespondentsInDocument,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				DS.OID[] selectedCorrespondents = coll.OIDs;

				using(BrimeTro.ExternalModule.IDocumentManager man = 
					   (BrimeTro.ExternalModule.IDocumentManager)session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(BrimeTro.ExternalModule.IDocumentManager).FullName))
				{
					//Перед показом формы выбора корреспондентов, нужно проверить сам документ
					BrimeTro.ExternalModule.DocumentValidationResult validationResult = man.DocumentReadyForSend(ObjectHolder.Id);
					
					// Validation happens before any recipient dialog so a document that is not
					// ready never reaches contact selection.
					if (!DocumentReadyUI.ConfirmReady(Parent, validationResult))
					{
						return;
					}
					
					//suggest recepients
					PrefferedOBTELIXDocumentRecipient wTo = new PrefferedOBTELIXDocumentRecipient(ObjectHolder, Session);
					
					// wTo supplies department IDs preselected in the dialog, while the document's
					// correspondents seed the contact list.
					var form = new SelectKorrespondentsForm();
					form.Session = Session;
					form.SelectedByDefaultDepartmentIDs = wTo.DepartmentIDs;
					form.Correspondents = selectedCorrespondents;

					
					if (form.ShowDialog() != DialogResult.OK)
					{
						form.Dispose();
						return;
					}
					
					BrimeTro.Client.Components.ContactEmail[] resultContacts = form.SelectedContacts;
					form.Dispose();
					
					// An OK result with no contacts is treated as an error; the throw lands in the
					// catch below and is shown to the user.
					if(resultContacts == null || resultContacts.Length == 0)
					{
						throw new ApplicationException("SelectedContacts returned from SelectKorrespondentsForm empty");
					}
					
					DS.OID[] toOIDs = resultContacts.Select(cont => cont.ID).ToArray();

					// The wait cursor covers only the SendDocument call, not the dialogs.
					using(new SystemWaitCursor())
					{
						man.SendDocument(ObjectHolder.Id, toOIDs);
					}					
					
					MessageBox.Show (Parent, Resource.SendDone, Resource.SendDocument, 
			                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException (ex.Message, ex.ToString (), Resource.SendDocument);
			}
		}
		
		/// <summary>
		/// Repeats the send flow up to contact selection, then asks for a folder and writes one XML
		/// file per chosen contact instead of sending.
		/// </summary>
		void _Action_CreateXML_Perform()
		{
			try
			{
				if (ObjectSite.SaveObject () == ActionStatus.Failed) 
				{
					return;
				}
				
				var session = ObjectHolder.Session;
				var coll = ObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS];
				
				if(coll == null || !coll.Exists)
				{
					MessageBox.Show(Resource.NoCorrespondentsInDocument, 
					                Resource.NoCorrespondentsInDocument,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				DS.OID[] selectedCorrespondents = coll.OIDs;
				
				// The creator is built before validation but used only after both dialogs succeed.
				var xmlCreator = new XML.XMLCreator();
				DS.OID docId = ObjectHolder.Id;

				using(BrimeTro.ExternalModule.IDocumentManager man = 
					   (BrimeTro.ExternalModule.IDocumentManager)session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(BrimeTro.ExternalModule.IDocumentManager).FullName))
				{
					//Перед показом формы выбора корреспондентов, нужно проверить сам документ
					BrimeTro.ExternalModule.DocumentValidationResult validationResult = man.DocumentReadyForSend(docId);
					
					if (!DocumentReadyUI.ConfirmReady(Parent, validationResult))
					{
						return;
					}
					
					//suggest recepients
					PrefferedOBTELIXDocumentRecipient wTo = new PrefferedOBTELIXDocumentRecipient(ObjectHolder, Session);
					
					var form = new SelectKorrespondentsForm();
					form.Session = Session;
					form.SelectedByDefaultDepartmentIDs = wTo.DepartmentIDs;
					form.Correspondents = selectedCorrespondents;

					if (form.ShowDialog() != DialogResult.OK)
					{
						form.Dispose();
						return;
					}
					
					// Cancelling the folder dialog disposes both dialogs, since the contact form
					// is still open at this point.
					var xmlFrm = new XML.FormSaveXML();
					if(xmlFrm.ShowDialog() != DialogResult.OK)
					{
						xmlFrm.Dispose();
						form.Dispose();
						return;
					}
					string resultFolder = xmlFrm.ResultFolder;
					xmlFrm.Dispose();
					
					// Contacts are read after the folder dialog closes, from the still-undisposed
					// contact form.
					BrimeTro.Client.Components.ContactEmail[] resultContacts = form.SelectedContacts;
					form.Dispose();
					
					if(resultContacts == null || resultContacts.Length == 0)
					{
						throw new ApplicationException("SelectedContacts returned from SelectKorrespondentsForm empty");
					}
					
					//then generate for all
					for (int i = 0; i < resultContacts.Length; i++)
					{
						    // Each file is keyed by the contact's IdHost and IdMailbox; for three
						    // contacts, CreateXMLFile runs three times into the same folder.
						    BrimeTro.Client.Components.ContactEmail cont = resultContacts[i];
						    resultContacts[i].GetAddressDescription();
						    string dbCode = cont.IdHost;
						    string contactCode = cont.IdMailbox;
							xmlCreator.CreateXMLFile(resultFolder, docId, man, dbCode, contactCode);
					}
					// Hands the output folder to the shell so the user sees the generated files.
					Process.Start(resultFolder);
				}
			}
			catch (Exception ex)
			{
				// Errors here are captioned with the send-document resource text.
				ExceptionForm.ShowException (ex.Message, ex.ToString (), Resource.SendDocument);
			}
		}

		/// <summary>
		/// Writes acknowledgement XML files for a received document: delivery and acceptance
		/// always, then either a rejection or, if registration records exist, a registration file.
		/// </summary>
		void _Action_ExportAcksXML_Perform()
		{
			try
			{
				var vMsgId = ObjectHolder[BrimeTro.ExternalModule.Schema.Document.Attributes.msg_id.Tag];
				// Only documents with msg_id can be acknowledged; others get a fixed message and
				// no files.
				if(vMsgId == null || !vMsgId.Exists)
				{
					MessageBox.Show(Parent, "Цей документ не надійшов від ППР НБУ",
					                Resource.ExportAcksXMLFiles, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				
				var session = ObjectHolder.Session;
				var docOid = ObjectHolder.Id;
				
				var frmAck = new XML.FormAck();
				if(frmAck.ShowDialog(Parent) != DialogResult.OK)
				{
					frmAck.Dispose();
					return;
				}
				// Dialog values are read before the manager is requested; the dialog is disposed
				// inside the using block once its folder is read.
				bool rejectAck = frmAck.RejectAck;
				string rejectText = frmAck.RejectText;
				
				using(BrimeTro.ExternalModule.IDocumentManager man = 
					   (BrimeTro.ExternalModule.IDocumentManager)session.ExternalModuleManager.GetExternalModuleInterface("BrimeTro", typeof(BrimeTro.ExternalModule.IDocumentManager).FullName))
				{
					string resFolder = frmAck.ResultFolder;
					frmAck.Dispose();
					
					//signal that document was received
					{
						// File names embed the document OID's string representation, so exporting
						// again for the same document into the same folder overwrites the earlier
						// files.
						string fileName = Path.Combine(resFolder, String.Format("ack.delivered.document.{0}.xml", docOid.ToStringRepresentation()));
						
						string xmlBody = man.GenerateAcknowledgementXML(docOid, BrimeTro.ExternalModule.AcknowledgementTypes.Delivery, null);
					
						_SaveXMLToFile(fileName, xmlBody);
					}
					
					//signal that document accepted
					{
						string fileName = Path.Combine(resFolder, String.Format("ack.accepted.document.{0}.xml", docOid.ToStringRepresentation()));
						
						string xmlBody = man.GenerateAcknowledgementXML(docOid, BrimeTro.ExternalModule.AcknowledgementTypes.Acceptance, null);
					
						_SaveXMLToFile(fileName, xmlBody);
					}
					
					// Rejection replaces the registration file; for example an unrejected
					// registered document yields delivered, accepted and registered files, while
					// an unrejected unregistered one yields only the first two.
					if(rejectAck) //generate reject ack
					{
						string fileName = Path.Combine(resFolder, String.Format("ack.rejected.document.{0}.xml", docOid.ToStringRepresentation()));
						
						string xmlBody = man.GenerateAcknowledgementXML(docOid, BrimeTro.ExternalModule.AcknowledgementTypes.Rejection, rejectText);
					    
						_SaveXMLToFile(fileName, xmlBody);
					}
					else
					{
						// Registration is checked on the server through the object data manager
						// rather than from the form's cached attribute value.
						var propColl = session.ObjectDataManager.GetChildren(docOid, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag);
						
						if(propColl != null && propColl.Length > 0)
						{
							string fileName = Path.Combine(resFolder, String.Format("ack.registered.document.{0}.xml", docOid.ToStringRepresentation()));
							
							string xmlBody = man.GenerateAcknowledgementXML(docOid, BrimeTro.ExternalModule.AcknowledgementTypes.Registration, rejectText);
						    
							_SaveXMLToFile(fileName, xmlBody);
						}
					}
					
					// Opens the result folder in the shell once all files are written.
					Process.Start(resFolder);
				}
				
				
			}
			catch(Exception ex)
			{
				ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.ExportAcksXMLFiles);
			}
		}
		
		/// <summary>
		/// File.WriteAllText creates or overwrites the file, so an existing acknowledgement with
		/// the same name is replaced.
		/// </summary>
		void _SaveXMLToFile(string fileName, string xmlBody)
		{
			File.WriteAllText(fileName, xmlBody);
		}
		
        /// <summary>
        /// The base handles standard actions first; then the name is compared with each custom
        /// constant and at most one handler runs, so unknown names are left to the base alone.
        /// </summary>
        public override void ActionPerform (string actionUniqueName) 
		{
			
			base.ActionPerform (actionUniqueName);
			
			if(actionUniqueName == ActionSendName)
			{
				_ActionSend_Perform();
				return;
			}
			
			if(actionUniqueName == ActionRejectName)
			{
				_ActionReject_Perform();
				return;
			}
			
			if(actionUniqueName == ActionCreateXMLFile)
			{
				_Action_CreateXML_Perform();
				return;
			}
			
			if(actionUniqueName == ActionExportAcksXMLFiles)
			{
				_Action_ExportAcksXML_Perform();
				return;
			}
        }
    }
}
