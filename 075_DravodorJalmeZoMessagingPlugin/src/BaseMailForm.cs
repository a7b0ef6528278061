/*
 * Implements a WinForms mail form that hosts a recipients container, a subject control and a body
 * control, loads a message object into them and writes their values back on save. Activation
 * resets fetched attributes, loads body and subject, and only then attaches change handlers.
 * CanSave lets the recipients container report distribution-list addresses it dropped and asks the
 * user whether to go on, after which SaveRoutine copies recipients, subject and body into the
 * object holder and stamps new messages with an ID and a message class. Toolbar actions arrive
 * through ActionPerform and go to reply, forward, print, save-as and wastebasket handlers, while
 * UpdateActionsButtons keeps their visibility in step with the message and its folder. The same
 * form serves IFdMailFormProxy, exposing subject, To text, body control and attachments, and
 * throws NotSupportedException for the members it does not provide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.Messaging.Plugin.BodyEditor;
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer;
using Dravodor.JalmeZo.Messaging.Plugin.Printing;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Controls.AdditionalInformation;
using AdditionalInformationControlHelper = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControlHelper;
using AdditionalInformationControl = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControl;
using AttachmentsInplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Forms.AttachmentsInplaceForm;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Base Mail form
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class BaseMailForm : BasePropertiesControl, IFdMailFormProxy
	{
		#region Fields

		/// <summary>
		/// Backing value for ReadOnly; the setter also pushes it into the recipients and subject
		/// controls, so this field alone does not describe the control states.
		/// </summary>
		private bool _ReadOnly;
		/// <summary>
		/// Created on first use by the AdditionalInformationHelper property and hidden in Shutdown
		/// only if it was ever created.
		/// </summary>
		private AdditionalInformationControlHelper _AdditionalInformationHelper;
		/// <summary>
		/// Context menu built lazily by the Menu property and attached to the hint control; it
		/// holds a single "find related messages" item.
		/// </summary>
		private ContextMenuStrip _Menu;
		/// <summary>
		/// Kept so Dispose can detach its Click handler from control_ContextMenuClick.
		/// </summary>
		private ToolStripItem _FindRelatedMessagesItem;
		/// <summary>
		/// Cached attachments form view; it is filled only after a lookup succeeds, so a failed
		/// lookup is retried on the next access.
		/// </summary>
		private IInplaceFormView _AttachmentsFormView;

		#endregion

		#region Properties

		/// <summary>
		/// Gets unique name of the form
		/// </summary>
		public static readonly string BaseUniqueName = typeof(BaseMailForm).FullName;

		/// <summary>
		/// Get or set default read-only mode of the form
		/// </summary>
		public override bool ReadOnly
		{
			// Returns the stored flag without querying the child controls.
			get { return _ReadOnly; }
			set
			{
				// The chained assignment gives the recipients container, the subject control and
				// the backing field the same value in one statement.
				_MailRecipientsContainer.ReadOnly = _SubjectControl.ReadOnly = _ReadOnly = value;

				// A read-only form hides both the send panel and the send button; an editable one
				// shows them.
				_SendPanel.Visible = _SendButton.Visible = !value;

				// Change body color
                _BodyControl.BackColor = (value) ? SystemColors.ButtonFace : SystemColors.Window;

				// The attachments form is switched too and the action buttons are recomputed, so
				// toggling ReadOnly after activation keeps the toolbar current.
				_SetAttachmentsContainerReadOnly(value);
				UpdateActionsButtons();
			}
		}

		/// <summary>
		/// After the base installation, walks every form object in the container and disables each
		/// view whose unique name ends with "PR_MESSAGE_RECIPIENTS"; recipients on this form are
		/// edited through _MailRecipientsContainer.
		/// </summary>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			foreach (var tempFormObject in InplaceFormCollectionContainer)
			{
				// Entries that are not IInplaceFormView are skipped by the null check.
				IInplaceFormView formView = tempFormObject as IInplaceFormView;
				if (formView != null && formView.FormUniqueName.EndsWith("PR_MESSAGE_RECIPIENTS"))
				{
					formView.Enabled = false;
				}
			}

		}
		/// <summary>
		/// Make Attachment Container read-only
		/// </summary>
		/// <param name="value">If true, make container read-only</param>
		private void _SetAttachmentsContainerReadOnly(bool value)
		{
			// Looks up the attachments form by its unique name; when the container holds no such
			// form the call leaves everything unchanged.
			IAttachmentInplaceForm inplaceForm = FindInplaceForm<IAttachmentInplaceForm>(AttachmentsInplaceForm.UniqueName);
			if (inplaceForm != null)
			{
				inplaceForm.ReadOnly = value;
			}
		}

		/// <summary>
		/// Get email subject
		/// </summary>
		public virtual string MailSubject
		{
			// Reads the live text of the subject box, so it reflects unsaved edits rather than the
			// stored PR_SUBJECT value.
			get { return _SubjectControl.Subject.Text; }
		}

		/// <summary>
		/// Get access to IMailRecipientsControl. Encapsulates manipulating and obtaining rich text box for recipients
		/// </summary>
		public virtual MailRecipientsContainer MailContainer
		{
			// Exposes the designer-created recipients container, the same instance used for load,
			// save and dirty tracking.
			get { return _MailRecipientsContainer; }
		}

        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the BaseMailForm class.
        /// </summary>
        public BaseMailForm()
        {
            // Builds the child controls; no object is loaded yet, so the data-bound members are
            // only usable after LoadObject or InitNewObject.
            InitializeComponent();
        }
        #endregion

        #region IInplaceForm

        /// <summary>
        /// Get the caption for message boxes showing to user
        /// </summary>
        protected override string MessageBoxCaption
        {
            // Every message box this form raises uses this caption.
            get { return Resource.FormText; }
        }

        /// <summary>
        /// Get unique name of the form
        /// </summary>
		protected override string FormUniqueName
        {
            // Returns the static full type name, so derived forms share this name unless they
            // override it.
            get { return BaseUniqueName; }
        }

		/// <summary>
        /// Get value showing if form is eligible to object saving. Form does not contain attributes into itself, but mail content may be checked
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // An inactive form has never loaded its controls, so there is nothing to check and
                // saving is allowed.
                if (!Activated)
                {
                    return true;
                }

                // Reporter list
                RemovedAddressReporter removedAddressReporter = new RemovedAddressReporter();

                // Expand any lists in the recipients by emails and refresh recipient rich text boxes
				_MailRecipientsContainer.RemovedAddressReporter = removedAddressReporter;

                // Check whether containes objects on which user does not have write access
                bool canSaveMailRecipient = _MailRecipientsContainer.CanSave;

                // If any lists that became empty after expanding, report
				if (removedAddressReporter.ListAndAddress != null && removedAddressReporter.ListAndAddress.Count > 0)
                {
                    // Each key is a list name and its value the addresses removed from it; the
                    // user is asked once per list and any refusal stops the save.
                    foreach (KeyValuePair<string, List<string>> listAndAddress in removedAddressReporter.ListAndAddress)
                    {
                        // Up to five removed addresses are listed in the prompt one per line; with
                        // six or more only their count is shown, which keeps the dialog short.
                        if (listAndAddress.Value.Count <= 5)
                        {
                            StringBuilder addresses = new StringBuilder();
                            for (int index = 0; index < listAndAddress.Value.Count; index++)
                            {
                                // The newline is added before every entry except the first, so for
                                // ["a@x", "b@x"] the text is "a@x" newline "b@x" with no trailing
                                // break.
                                if (addresses.Length != 0)
                                {
                                    addresses.Append(Environment.NewLine);
                                }
                                addresses.Append(listAndAddress.Value[index]);
                            }

							// Yes moves on to the next list; No makes CanSave return false at
							// once, leaving any later lists unreported.
							if (MessageBox.Show(string.Format(Resource.DistributionListContainsNotExistingAddressesErrorText, listAndAddress.Key, addresses.ToString()), MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                continue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Same choice as the short form: anything but Yes cancels the save.
                            if (MessageBox.Show(string.Format(Resource.DistributionListContainsManyNotExistingAddressesErrorText, listAndAddress.Key, listAndAddress.Value.Count), MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                return false;
                            }
                        }
                    }
                }

                // Base.CanSave and the recipients check are combined with AND, so the form can save
                // only when both sides allow it. The recipients check runs before the dialogs above,
                // so canSaveMailRecipient is already fixed when the user answers them.
                return base.CanSave && canSaveMailRecipient;
            }
        }

        /// <summary>
        /// Perform movement to wastebasket
        /// </summary>
        private void _ActionMoveToWastebasket_Perform()
        {
            // Nothing is moved unless the user confirms with OK.
            if (MessageBox.Show(Resource.MoveDocumentToWastebasketQuestion, Resource.ActionMoveToWastebasket, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }

            // Any failure, including the missing wastebasket below, is shown to the user instead
            // of propagating out of the action.
            try
            {
                // The wastebasket is resolved per call from the session's special messaging
                // folders.
                OID wastebasketFolderOID = ObjectHolder.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);
                // An empty or unspecified OID means the session has no wastebasket, so the move is
                // abandoned with an error message.
                if (wastebasketFolderOID.IsEmptyOrUnspecified())
                {
                    throw new Exception(Resource.WastebasketFolderNotFound);
                }

                // Perform moving
                ObjectHolder.Session.ObjectDataManager.MoveChild(ObjectHolder.Parent.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, wastebasketFolderOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, ObjectHolder.Id);

                // If openned in browser, close form
                IDefaultWindowForm browserForm = ViewSite.ContextForm as IDefaultWindowForm;
                // The browser window is shut down only when QueryShutdown does not return
                // Done.
                if (browserForm != null && browserForm.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.Done)
                {
                    // Only forms hosted in a default window are closed; an embedded form stays
                    // open after the move.
                    browserForm.Shutdown();
                }
            }
            catch (Exception ex)
            {
                // The action caption doubles as the error dialog title.
                ExceptionForm.ShowException(ex, Resource.ActionMoveToWastebasket);
            }
        }

        /// <summary>
        /// Perform 'Save as...' operation
        /// </summary>
        private void _ActionSaveAs_Perform()
        {
            // Filled from the dialog and then used after the dialog has been disposed.
            string filePath = string.Empty;
            // Create save file dialog. Set 'Save as' option properties.
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Combined with AddExtension, a name typed without an extension gets ".txt".
                dialog.DefaultExt = "txt";
                dialog.Filter = Resource.SaveFileDialogFilter;
                dialog.AddExtension = true;
                // Starts in the user's Personal (documents) folder; RestoreDirectory puts the
                // process current directory back after the dialog closes.
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.RestoreDirectory = true;
                // Colons are stripped first, then every character that is invalid in file names,
                // so a subject "Re: Q1/Q2" becomes "Re Q1Q2".
                string subjectName = Subject.Replace(":", "");
                foreach (char invalidChar in Path.GetInvalidFileNameChars())
                {
                    if (subjectName.Contains(invalidChar))
                    {
                        subjectName = subjectName.Replace(invalidChar.ToString(), "");
                    }
                }

                // A subject that is empty or only invalid characters falls back to the Untitled
                // resource string.
                if (string.IsNullOrWhiteSpace(subjectName))
                {
                    subjectName = Resource.Untitled;
                }

                dialog.FileName = subjectName;
                
                // If the dialog throws InvalidOperationException with the subject-based name, it
                // is reopened once with the Untitled name; a second failure propagates.
                try
                {
                    // Cancel at either attempt ends the action without writing anything.
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
                catch (InvalidOperationException)
                {
                    dialog.FileName = Resource.Untitled;
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
                    
                // The chosen path is kept before the using block disposes the dialog.
                filePath = dialog.FileName;
            }

            // The last three characters are compared with "txt" ignoring case; if they differ they
            // are replaced, so "notes.doc" becomes "notes.txt".
            int extensionIndex = filePath.Length - 3;
            if (string.Compare(filePath.Substring(extensionIndex), "txt", true) != 0)
            {
                filePath = filePath.Remove(extensionIndex);
                filePath += "txt";
            }


            // The file is plain text: a To line, a Subject line, an empty line, then the body
            // text.
            StringBuilder fileContent = new StringBuilder();
            // Each To recipient's display name is followed by "; ", so recipients A and B give "A;
            // B; "; Cc and Bcc are not written.
            string recipients = string.Empty;
            foreach (RichEditItem addressItem in MailContainer.RecipientListControlTo.RichTextBox.Items)
            {
                // Repeated string concatenation is used here; the list is expected to be short.
                recipients += addressItem.DisplayName + "; ";
            }

            fileContent.AppendLine(Resource.RecipientControlTo_CaptionInb + recipients);
            fileContent.AppendLine(string.Format(Resource.SubjectSaveFormat, Subject));
            fileContent.AppendLine();
            // TextBody gives the body as plain text, so any HTML formatting is not written to the
            // file.
            fileContent.Append(BodyControl.TextBody);
            // File.CreateText overwrites an existing file at that path; the dialog decides whether
            // the user was asked.
            using (StreamWriter outfile = File.CreateText(filePath))
            {
                outfile.Write(fileContent.ToString());
            }
        }

        /// <summary>
        /// Perform printing
        /// </summary>
        private void _ActionPrint_Perform()
        {
            // Printing uses the stored object, so unsaved changes must be saved first.
            if (Dirty)
            {
                // Cancel on the prompt or a failed save aborts printing.
                if (MessageBox.Show(Resource.PrePrintQuestionText, Resource.Caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return;
                }
            }

            // The dialog is given just this object's holder; true is passed as its first
            // constructor argument.
            using (PrintDialogWithPreview dialog = new PrintDialogWithPreview(true, new IObjectHolder[] { ObjectHolder }))
            {
                // Shown modally with this form as owner and disposed once it closes.
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Perform forward
        /// </summary>
        private void _ActionForward_Perform()
        {
            // The helper gets the logged-in user's session, which can differ from the object's
            // session when acting as another user; it works on a clone of the holder so this
            // form's object is not handed over.
            ReplyForwardHelper replyForward = new ReplyForwardHelper(this._GetLognedInUserSession());
            // The false argument is passed through to DoForward unchanged.
            replyForward.DoForward(ObjectHolder.Clone(), false);
        }

        /// <summary>
        /// Perform reply to all
        /// </summary>
        private void _ActionReplyToAll_Perform()
        {
            // Same pattern as reply and forward: resolve session, then act on a clone.
            ReplyForwardHelper replyForward = new ReplyForwardHelper(this._GetLognedInUserSession());
            replyForward.DoReplyToAll(ObjectHolder.Clone());
        }

        /// <summary>
        /// Perform reply
        /// </summary>
        private void _ActionReply_Perform()
        {
            // Reply uses the same session resolution as forward and reply-to-all.
            ReplyForwardHelper replyForward = new ReplyForwardHelper(this._GetLognedInUserSession());
            replyForward.DoReply(ObjectHolder.Clone());
        }

        /// <summary>
        /// Get session to create new task actions
        /// </summary>
        /// <returns>Returns session object representer of logged in user</returns>
        private IJalmeZoSession _GetLognedInUserSession()
        {
            // Outside a default window there is no browser tree to search, so the object's own
            // session is used.
            DefaultWindowForm defaultForm = ViewSite.ContextForm as DefaultWindowForm;

            if (defaultForm == null)
            {
                return this.ObjectHolder.Session;
            }
            else
            {
                // The browser form is the default window's parent; when there is none the object's
                // session is kept.
                BrowserForm browser = defaultForm.ParentForm as BrowserForm;
                IJalmeZoSession session = this.ObjectHolder.Session;
                // The tree is searched only when the object's session acts as someone else, that
                // is when ActAsUserOID and ActingUserOID differ.
                if (browser != null && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(this.ObjectHolder.Session.ActAsUserOID, this.ObjectHolder.Session.ActingUserOID))
                {
                    // The first root node whose session acts as itself is taken; if none matches,
                    // the object's session is returned.
                    foreach (TreeNode node in browser.ObjectsTree.TreeView.Nodes)
                    {
                        RootObjectTreeNode rootNode = node as RootObjectTreeNode;
                        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(rootNode.JalmeZoSession.ActAsUserOID, rootNode.JalmeZoSession.ActingUserOID))
                        {
                            session = rootNode.JalmeZoSession;
                            break;
                        }
                    }
                }

                return session;
            }
        }

        /// <summary>
        /// Update action buttons enablement
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void UpdateActionsButtons()
        {
            // Base updates run first, then the reply/forward and wastebasket actions are adjusted
            // on top of them.
            base.UpdateActionsButtons();
            _UpdateReplyForwardButtonsVisibility();
            _UpdateMoveMoveToWastebasketButtonVisibility();
        }

        /// <summary>
        /// Update Move to wastebasket button visibility
        /// </summary>
        private void _UpdateMoveMoveToWastebasketButtonVisibility()
        {
            // A form without this action, or without an action manager, gets no change.
            IAction moveToWastebasket = _FindActionByName(ActionNames.MoveToWastebasket);

            if (moveToWastebasket == null)
            {
                return;
            }

            // Enable always
            moveToWastebasket.Enabled = true;

            // If form is new, disable
            if (IsNew)
            {
                // New, unsaved messages cannot be moved; Visible is left as it was and only
                // Enabled changes.
                moveToWastebasket.Enabled = false;
                return;
            }

            // For messages located not in wastebasket box, show
            moveToWastebasket.Visible = true;

            // The wastebasket OID is queried each time buttons are updated.
            OID wastebasket = ObjectHolder.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket); 
            // A message with no parent keeps the action visible; one already in the wastebasket
            // hides it.
            if (ObjectHolder.Parent != null && ObjectHolder.Parent.Id.IsEquals(wastebasket))
            {
                moveToWastebasket.Visible = false;
            }
        }

        /// <summary>
        /// Update Reply, Reply to all and Forward buttons visibility
        /// </summary>
        private void _UpdateReplyForwardButtonsVisibility()
        {
            // Show proper buttons if they act on email object
            ReplyForwardHelper.ReplyForwardButtonsEnum buttonsToShow = ReplyForwardHelper.GetReplyForwardButtonsToShow(ObjectHolder);
            // Forward shows only Forward; ReplyAndForward shows all three; None hides all three;
            // any other value leaves visibility as it was.
            if (buttonsToShow == ReplyForwardHelper.ReplyForwardButtonsEnum.Forward)
            {
                _SetVisibilityToReplyForwardButtons(false, true);
            }
            else if (buttonsToShow == ReplyForwardHelper.ReplyForwardButtonsEnum.ReplyAndForward)
            {
                _SetVisibilityToReplyForwardButtons(true, true);
            }
            else if (buttonsToShow == ReplyForwardHelper.ReplyForwardButtonsEnum.None)
            {
                _SetVisibilityToReplyForwardButtons(false, false);
            }
        }

        /// <summary>
        /// Set visibility to Reply, Reply to all and Fowrard buttons
        /// </summary>
        /// <param name="isReplyVisible">Reply, Reply to all buttons visibility</param>
        /// <param name="isForwardVisible">Forward button visibility</param>
        private void _SetVisibilityToReplyForwardButtons(bool isReplyVisible, bool isForwardVisible)
        {
            // Change visibility of Reply, Reply to All buttons
            IAction reply = _FindActionByName(ActionNames.Reply);
            // Each action is looked up separately and skipped if absent, so a toolbar with only
            // some of them still works.
            if (reply != null)
            {
                reply.Visible = isReplyVisible;
            }

            IAction replyToAll = _FindActionByName(ActionNames.ReplyToAll);
            if (replyToAll != null)
            {
                // Reply and Reply to all always share one visibility flag.
                replyToAll.Visible = isReplyVisible;
            }

            // Change visibility of Forward button
            IAction forward = _FindActionByName(ActionNames.Forward);
            if (forward != null)
            {
                forward.Visible = isForwardVisible;
            }
        }

        /// <summary>
        /// Find action by name
        /// </summary>
        /// <param name="name">The action unique name</param>
        /// <returns>Returns action object or null value</returns>
        private IAction _FindActionByName(string name)
        {
            // Before an action manager exists there are no actions, and callers treat the null
            // result as "nothing to update".
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Get the list of actions that will be hidden
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            // Hides the standard "save and close" action on this form; a new array is built on
            // each read.
            get { return new string[] { StandardActionNames.ActionSaveObjectAndCloseForm }; }
        }

        /// <summary>
        /// Hook up events
        /// </summary>
        private void _AdviseEvents()
        {
            // Both dirty notifications funnel into RaiseDirtyChanged so hosts see a single
            // form-level dirty event.
            _MailRecipientsContainer.DirtyChanged += _MailRecipientsContainer_DirtyChanged;
            _BodyControl.DirtyChanged += bodyControl1_DirtyChanged;

			// Subject edits go through ProcessStringValueChanged rather than the dirty events.
			_SubjectControl.Subject.TextChanged += SubjectRichTextBox_TextChanged;
        }

        /// <summary>
        /// Unhook up events
        /// </summary>
        private void _UnadviseEvents()
        {
            // Mirrors _AdviseEvents exactly; removing a handler that was never added has no
            // effect, so this is harmless when called from both Shutdown and Dispose.
            _MailRecipientsContainer.DirtyChanged -= _MailRecipientsContainer_DirtyChanged;
            _BodyControl.DirtyChanged -= bodyControl1_DirtyChanged;

			_SubjectControl.Subject.TextChanged -= SubjectRichTextBox_TextChanged;
        }

		/// <summary>
		/// Pushes the current subject text as a change of PR_SUBJECT on each keystroke-level text
		/// change.
		/// </summary>
		private void SubjectRichTextBox_TextChanged(object sender, EventArgs e)
		{
			ProcessStringValueChanged(_SubjectControl.Subject, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT);
		}

		/// <summary>
		/// Invoke routines needed on form activation.
		/// </summary>
		public override void Activate()
		{
			// Only the first activation resets fetched attributes and activates the recipients
			// container; later calls go straight to the base.
			if (!Activated)
			{
				// Invalidate loaded properties
				ObjectHolder.ReSetFetchedAttributes(new DS.TPropertyTag[0]);
				// The recipients container is activated before base.Activate runs.
				_MailRecipientsContainer.Activate();
			}

			base.Activate();
		}

		/// <summary>
		/// Load object on the form.
		/// </summary>
		/// <param name="loadedObject">Loaded object</param>
		/// <param name="contextContainerAttribute">Container attribute</param>
		/// <param name="objectSite">Object site</param>
		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// The base loads the object first, then the recipients container receives the same
			// object, attribute and site.
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			_MailRecipientsContainer.LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

		/// <summary>
		/// Initialize new object on the form.
		/// </summary>
		/// <param name="newObject">The new object</param>
		/// <param name="contextContainerAttribute">The container attribute</param>
		/// <param name="objectSite">The site</param>
		public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// New objects are wired to the recipients container exactly like loaded ones.
			base.InitNewObject(newObject, contextContainerAttribute, objectSite);
			_MailRecipientsContainer.InitNewObject(newObject, contextContainerAttribute, objectSite);
		}

        /// <summary>
        /// Load object on activation
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Base activation runs before any body or subject loading.
            base.ActivateRoutine();

			// A new message with no body yet gets a fresh body; any other message, new or
			// existing, loads the stored body and subject.
			if(IsNew && BaseMailMessageHelper.DetectBodyType(ObjectHolder) == BodyType.None)
			{
				// InitNew skips LoadBody and the subject load, so the subject box starts empty.
				_BodyControl.InitNew(ObjectHolder);
			}
			else
			{
            // Virtual, so derived forms can load the body differently.
            LoadBody();
            
            // Load subject
            IObjectPropertyHolder subject = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT];
            // The subject is copied only when the property exists on the object; otherwise the box
            // keeps its current text.
            if (subject != null && subject.Attribute != null && subject.Exists)
            {
					_SubjectControl.Subject.Text = subject.StringValue;
            }
			}

            // Handlers are attached after the subject text is set above, so loading the stored
            // subject does not report a change.
            _AdviseEvents();

            // Existing messages may show a hint about the last verb; new ones never do.
            _PopulateHintMessage();

            // A new message gets its display name set to the outbound creation caption, with null
            // passed as the previous value.
            if (IsNew && ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName] != null)
            {
                ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, null, Resource.OutboundFormCreationCaption);
            }

            // When the surrounding container supports read-only persistence, it follows this
            // form's ReadOnly value.
            if (this.InplaceFormCollectionContainer is IPersistObjectReadonly)
            {
                (this.InplaceFormCollectionContainer as IPersistObjectReadonly).ReadOnly = this.ReadOnly;
            }
        }

        /// <summary>
        /// Get control used to show hint message
        /// </summary>
        private AdditionalInformationControlHelper AdditionalInformationHelper
        {
            get
            {
                // The helper, its information control, its font and its context menu are all set
                // up once, on first access.
                if (_AdditionalInformationHelper == null)
                {
                    _AdditionalInformationHelper = new AdditionalInformationControlHelper(this);
                    AdditionalInformationControl control = _AdditionalInformationHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Information);
                    FontApplier.ApplyFont(control);
                    // Reading Menu here also builds the context menu, so right-clicking the hint
                    // offers "find related messages".
                    control.ContextMenuStrip = Menu;
                }

                return _AdditionalInformationHelper;
            }
        }

        /// <summary>
        /// Populate hint message regarding last verb
        /// </summary>
        private void _PopulateHintMessage()
        {
            // New messages have no history, so no hint is shown.
            if (IsNew)
            {
                return;
            }

            string info = RelatedMessagesHelper.GetLastVerbInformation(ObjectHolder);

            // A null or empty text leaves the hint hidden.
            if (string.IsNullOrEmpty(info))
            {
                return;
            }

            AdditionalInformationHelper.Show(info, AdditionalInformationImageType.Information);
        }

        /// <summary>
        /// Get context menu
        /// </summary>
        private ContextMenuStrip Menu
        {
            get
            {
                // Built once and reused; the item's Click handler is removed in Dispose.
                if (_Menu == null)
                {
                    _Menu = new ContextMenuStrip();
                    _FindRelatedMessagesItem = _Menu.Items.Add(Resource.FindRelatedMessages);
                    _FindRelatedMessagesItem.Click += control_ContextMenuClick;
                }

                return _Menu;
            }
        }

        /// <summary>
        /// Handle context menu event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The arguments</param>
        private void control_ContextMenuClick(object sender, EventArgs e)
        {
            // The only menu item opens the related-messages view.
            _ShowRelatedMessages();
        }

        /// <summary>
        /// Show related messages
        /// </summary>
        private void _ShowRelatedMessages()
        {
            // The helper returns an existing related-messages folder or creates one, so the call
            // can change folder data.
            OID folderId = new RelatedMessagesHelper(ObjectHolder.Session).GetOrCreateRelatedMessagesFolder();
            // The folder object is disposed when the method returns, after the window has been
            // shown.
            using (var loadedObject = ObjectHolder.OpenObject(null, folderId))
            {
                // Opens the folder's container-contents form as a window owned by this form; false
                // is passed through as given.
                IWindowForm windowForm = FormManager.OpenFormEx(
                    ObjectHolder.Session, 
                    loadedObject.Category[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS], 
                    folderId, 
                    loadedObject.Category, 
                    this, 
                    false, 
                    FormContext.Window);

                IDefaultWindowForm defaultWindow = windowForm as IDefaultWindowForm;
                // Without a default window holding at least one active view there is nothing to
                // restrict, and the window is not shown.
                if (defaultWindow == null || defaultWindow.InplaceFormCollectionContainer == null || defaultWindow.InplaceFormCollectionContainer.ActiveFormViews.Length == 0)
                {
                    return;
                }

                // Keeps the last messages container met in the loop.
                IObjectContainerInplaceForm2 resultContainer = null;

                // Keep the messages container, disable other form views
                foreach (IInplaceFormView formView in defaultWindow.InplaceFormCollectionContainer)
                {
                    // Messages containers lose their create button; every other view is disabled,
                    // leaving only the message list usable.
                    if (formView.InplaceForm is IMessagesContainer)
                    {
                        ((IMessagesContainer)formView.InplaceForm).ShowCreateButton = false;
                        resultContainer = formView.InplaceForm as IObjectContainerInplaceForm2;
                    }
                    else
                    {
                        formView.Enabled = false;
                    }
                }

                // If no messages container was found the window is not shown.
                if (resultContainer == null)
                {
                    return;
                }

                ((IObjectContainerInplaceForm)resultContainer).ObjectContainerView.RestrictObjectContainer(RelatedMessagesHelper.GetTableRestrictionBySubject(this.Subject));
                // The filter info and virtual-folder panels are hidden so only the restricted list
                // shows.
                resultContainer.ViewsFilterInfoControlVisible = false;
                resultContainer.VirtualFolderStateVisualizationPanelVisible = false;

                // Shown modelessly; this method does not wait for it to close.
                windowForm.Show();
            }
        }

        /// <summary>
        /// Load body
        /// </summary>
		protected virtual void LoadBody()
        {
            // The second argument is passed as true; derived forms can override LoadBody to change
            // it.
            _BodyControl.LoadBody(ObjectHolder, true);
        }

        /// <summary>
        /// Gets values indicating whether send message panel is visble
        /// </summary>
        protected virtual bool SendPanelVisble
        {
            get { return false; }
        }

        /// <summary>
        /// Fires when send button clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void _SendButton_Click(object sender, EventArgs e)
        {
            // The base form does nothing on send; derived forms override
            // OnSendMessasgeButtonClick.
            OnSendMessasgeButtonClick();
        }

        /// <summary>
        /// Fires when send button clicked
        /// </summary>
        protected virtual void OnSendMessasgeButtonClick()
        {
        }

		/// <summary>
		/// Sets subject to all subject properties
		/// </summary>
		private void _SaveSubject()
		{
			// PR_SUBJECT is written without a null check, while the normalized subject and
			// conversation topic are written only when present.
			ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT].StringValue = _SubjectControl.Subject.Text;

			// Set Normalized Subject
			IObjectPropertyHolder normalizedSubject = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_NORMALIZED_SUBJECT];
			// Normalized subject and conversation topic receive the raw subject text unchanged.
			if(normalizedSubject != null)
			{
				normalizedSubject.StringValue = _SubjectControl.Subject.Text;
			}

			// Set Conversation Topic
			IObjectPropertyHolder conversationTopic = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_CONVERSATION_TOPIC];
			if(conversationTopic != null)
			{
				conversationTopic.StringValue = _SubjectControl.Subject.Text;
			}
		}

		/// <summary>
        /// Save routine
        /// </summary>
        protected override void SaveRoutine()
        {
            // Expand any lists in the recipients by emails and refresh recipient rich text boxes
            _MailRecipientsContainer.RemovedAddressReporter = null;
            // Recipients are written first, then subject, then body, and the base save runs last.
            _MailRecipientsContainer.Save();

			_SaveSubject();

            // The body control writes its content into the same object holder.
            _BodyControl.SaveBody(ObjectHolder);

            // Set message class and message ID
            if (ObjectHolder.IsNew)
            {
                // The message ID bytes come from the object's own ID string, so each new object
                // gets a distinct value.
                byte[] messageId = Dravodor.JalmeZo.Messaging.MailMessageAdapting.MessageIDHelper.CreateMessageIDByte(ObjectHolder.Id.ToStringRepresentation());
                IObjectPropertyHolder tag = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Report.Attributes.PR_REPORT_TAG.Tag];
                // Set only when the report tag property exists on the object.
                if (tag != null)
                {
                    tag.BinaryValue = messageId;
                }

                IObjectPropertyHolder messageClass = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_CLASS];
                if(messageClass != null)
                {
                    // New messages created here are always stamped with the class "IPM.Note".
                    messageClass.StringValue = "IPM.Note";
                }
            }

            // Base save runs after every message property has been filled in.
            base.SaveRoutine();
        }

		/// <summary>
		/// Routine to execute when save operation completed
		/// </summary>
		public override void SaveCompleted()
		{
			// Clear subject's modified flag
			_SubjectControl.Subject.Modified = false;

			// Call recipient container savecompleted
			_MailRecipientsContainer.SaveCompleted();

            _BodyControl.SaveCompleted();

			// Call base
            base.SaveCompleted();
        }

        /// <summary>
        /// Shut down the form and its controls
        /// </summary>
        public override void Shutdown()
        {
            // Handlers are removed first so the shutdown of child controls raises no dirty or
            // subject change events into this form.
            _UnadviseEvents();
            base.Shutdown();
            _SubjectControl.Subject.ShutDown();
            _MailRecipientsContainer.Shutdown();

            // The hint helper exists only if a hint or the menu was shown, so it is hidden only
            // then.
            if (_AdditionalInformationHelper != null)
            {
                _AdditionalInformationHelper.Hide();
            }

            // The body control is shut down last.
            _BodyControl.Shutdown();
        }

        /// <summary>
        /// Dirty flag was changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void _MailRecipientsContainer_DirtyChanged(object sender, EventArgs e)
        {
            // The form-level event carries empty arguments, not the child's.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        ///  Dirty flag was changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void bodyControl1_DirtyChanged(object sender, EventArgs e)
        {
            // Same forwarding as for the recipients container.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Gets value showing if the form is dirty.
        /// </summary>
        public override bool Dirty
        {
            // Any single source makes the form dirty: base state, recipients, body, or an edited
            // subject.
            get { return base.Dirty || _MailRecipientsContainer.Dirty || _BodyControl.Dirty || _SubjectControl.Subject.Modified; }
        }

        #endregion

        #region IFdMailForm

        /// <summary>
        /// Gets access to FdMailAttachmentsProxy, which provides access to attachments
        /// </summary>
        public IFdAttachmentsProxy Attachments
        {
            // Goes through AttachmentsCollection, which may activate the attachments form first.
            get { return AttachmentsCollection.FdAttachments; }
        }

        /// <summary>
        /// Provides access to Attachments panel
        /// </summary>
        private IInplaceFormView AttachmentsFormView
        {
            get
            {
                // Only a successful lookup is cached; until then each access searches the
                // container again.
                if (_AttachmentsFormView == null)
                {
                    IInplaceFormView[] formView = InplaceFormCollectionContainer.FindFormView(AttachmentsInplaceForm.UniqueName);
                    // No view, an empty result or a null first entry all mean the form has no
                    // attachments panel.
                    if (formView == null || formView.Length == 0 || formView[0] == null)
                    {
                        return null;
                    }

                    // If several views share the name, only the first is used.
                    _AttachmentsFormView = formView[0];
                }

                return _AttachmentsFormView;
            }
        }
        /// <summary>
        /// Gets access to attachment's collection
        /// </summary>
        public IAttachmentsCollection AttachmentsCollection
        {
            get
            {
                // Returns null when the form has no attachments panel.
                if (AttachmentsFormView == null)
                {
                    return null;
                }

                // A view that was never shown is activated and at once deactivated, so it goes
                // through one activation cycle before its container view is read.
                if (!AttachmentsFormView.WasActivated)
                {
                    AttachmentsFormView.InplaceForm.Activate();
                    AttachmentsFormView.InplaceForm.Deactivate();
                }

                // A view whose form is not an IAttachmentInplaceForm also yields null.
                IAttachmentInplaceForm attachmentsInplaceForm = AttachmentsFormView.InplaceForm as IAttachmentInplaceForm;
                if (attachmentsInplaceForm == null)
                {
                    return null;
                }

                // The collection belongs to the attachment form's container view, so changes
                // through it show in the attachments panel.
                return attachmentsInplaceForm.AttachmentContainerView.Attachments;
            }
        }

        /// <summary>
        /// Form fields access is not supported by this form.
        /// There is no Sender, ReplyTo fields on the mail form but it is required to implement by interface 
        /// </summary>
        public IFdFormFieldsProxy FormFields
        {
            // Any read throws, so callers of the proxy must not touch FormFields on this form.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets or sets mail subject
        /// </summary>
        public string Subject
        {
			// Reads and writes the subject box directly; setting it after activation fires the
			// TextChanged handler and so records a PR_SUBJECT change.
			get { return _SubjectControl.Subject.Text; }
			set { _SubjectControl.Subject.Text = value; }
        }

        internal Label SubjectLabel
        {
			// Internal access to the subject label for code in the same assembly.
			get { return _SubjectControl.SubjectLabel; }
        }

        internal SubjectRichTextBox SubjectRichTextBox
        {
			// Returns the same box whose TextChanged handler tracks subject edits.
			get { return _SubjectControl.Subject; }
        }

        /// <summary>
        /// Gets or sets string representing all recipients in TO field
        /// </summary>
        public string To
        {
            get
            {
                // The To control can be missing; reading then returns an empty string.
                IRecipientListControl container = _MailRecipientsContainer.RecipientListControlTo;

                if (container == null)
                {
                    return string.Empty;
                }

                // Returns the raw text of the To rich text box, not a parsed address list.
                return container.RichTextBox.RichTextBox.Text;
            }
            set
            {
                // Writing when the To control is missing is silently ignored.
                IRecipientListControl container = _MailRecipientsContainer.RecipientListControlTo;

                if (container != null)
                {
                    container.RichTextBox.RichTextBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Not supported by this form
        /// </summary>
        void IFdMailFormProxy.Save()
        {
            // Saving through the proxy interface is refused; saves go through the form's own save
            // path.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this form
        /// </summary>
        public void Send()
        {
            // Sending is not available through this base form.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets access to BodyControl
        /// </summary>
        public BodyControl BodyControl
        {
            // Exposes the designer-created body control used by load, save and drag-drop.
            get { return _BodyControl; }
        }

        /// <summary>
        /// Gets or sets outbound body
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Explicit implementation mapping the proxy's Visible onto the control's own Visible
        /// property.
        /// </summary>
        bool IFdMailFormProxy.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        /// <summary>
        /// Gets or sets whether to show mail recipients container after load
        /// </summary>
        public bool ShowAddressBookAfterLoad
        {
            // Stored here only; nothing in this class reads it.
            get;
            set;
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Dispose all disposable objects
        /// </summary>
        /// <param name="disposing">whether to dispose or not</param>
        protected override void Dispose(bool disposing)
        {
            // Managed clean-up only happens on explicit disposal, not from a finalizer.
            if (disposing)
            {
                // Detaches the child handlers again in case Shutdown was never called.
                _UnadviseEvents();

                // The menu item exists only if the context menu was built.
                if (_FindRelatedMessagesItem != null)
                {
                    _FindRelatedMessagesItem.Click -= control_ContextMenuClick;
                }

                // Disposes designer-registered components; the child controls are released by the
                // base control disposal.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Base disposal always runs, whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// body drag and drop handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void _BodyControl_DragDrop(object sender, DragEventArgs e)
        {
            // The wait cursor covers the whole drop, including the attachment add.
            using (new SystemWaitCursor())
            {
                // Any error from enabling the panel or adding files is shown in a dialog with the
                // form text as caption.
                try
                {
                    // If hidden, show attachments panel
                    if (AttachmentsFormView != null && !AttachmentsFormView.Enabled)
                    {
                        // A disabled attachments panel is enabled before files are added, so
                        // dropped files become visible.
                        AttachmentsFormView.Enabled = true;
                    }

                    // Only file drops are handled; any other dragged data is ignored.
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        // The whole data object is passed, so the collection reads the file list
                        // from it.
                        AttachmentsCollection.Add(e.Data);
                    }
                }
                catch (Exception exception)
                {
                    ExceptionForm.ShowException(exception, this.FormText);
                }
            }
        }

        /// <summary>
        /// Get message importance
        /// </summary>
        /// <returns>Returns value of the importance</returns>
        protected virtual MessageImportance _MessageImportance()
        {
            // The base form reports Medium importance; derived forms override it to report their
            // own state.
            return MessageImportance.Medium;
        }

        /// <summary>
        /// Update importance buttions state
        /// </summary>
        /// <param name="importance">The new value</param>
        protected virtual void _UpdateImportanceButtonsState(MessageImportance importance)
        {
        }

        /// <summary>
        /// Show message properties
        /// </summary>
        protected void _ActionToolStripButtonParams_Click()
        {
            // The dialog is seeded with the current importance, receipt flags and sensitivity.
            MessageImportance currentImportance = _MessageImportance();

            // Inbound messages are detected by category, including categories inherited from the
            // inbound message category.
            bool isInbox = ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.CategoryOID);

            // For inbound messages the dialog shows the original read-receipt request; others show
            // the current request flag. ReadOnly is passed so the dialog can follow the form's
            // mode.
            using (MessagePropertiesForm form = new MessagePropertiesForm((int)currentImportance, GetCurrentValue<bool>(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED), GetCurrentValue<bool>(isInbox ? Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_READ_RECEIPT_REQUESTED_ORIGINAL : Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_READ_RECEIPT_REQUESTED), GetCurrentValue<int>(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENSITIVITY), ReadOnly, false))
            {
                // Cancel, or any inbound message, ends here, so inbound message properties are
                // view-only and never written back.
                if (form.ShowDialog() != DialogResult.OK || isInbox)
                {
                    return;
                }

                IObjectPropertyHolder priority = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_IMPORTANCE];
                // A missing property is treated as Medium so the change is compared against that
                // default.
                MessageImportance currentPriorityValue = MessageImportance.Medium;
                if (priority.Exists)
                {
                    currentPriorityValue = (MessageImportance)priority.IntValue;
                }

                // Each value is handed to ProcessValueChanged with its old and new values; the
                // button state is then updated from the dialog's choice.
                ProcessValueChanged<MessageImportance>(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_IMPORTANCE, currentPriorityValue, (MessageImportance)form.Priority);
                _UpdateImportanceButtonsState((MessageImportance)form.Priority);

                // An absent delivery report property counts as false.
                bool isDeliveryReportRequested = false;
                IObjectPropertyHolder isDeliveryReportRequestedProperty = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED];
                if (isDeliveryReportRequestedProperty.Exists)
                {
                    isDeliveryReportRequested = isDeliveryReportRequestedProperty.BoolValue;
                }

                ProcessValueChanged<bool>(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED, isDeliveryReportRequested, form.IsDeliveryReportRequested);

                // An absent read receipt property counts as false; the non-original property is
                // the one written for outgoing messages.
                bool isReadReceiptRequested = false;
                IObjectPropertyHolder isReadReceiptRequestedProperty = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_READ_RECEIPT_REQUESTED];
                if (isReadReceiptRequestedProperty.Exists)
                {
                    isReadReceiptRequested = isReadReceiptRequestedProperty.BoolValue;
                }

                ProcessValueChanged<bool>(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_READ_RECEIPT_REQUESTED, isReadReceiptRequested, form.IsReadReportRequested);

                // An absent sensitivity counts as 0; the dialog's label is cast to int for the
                // stored value.
                int sensitivity = 0;
                IObjectPropertyHolder sensitivityProperty = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENSITIVITY];
                if (sensitivityProperty.Exists)
                {
                    sensitivity = sensitivityProperty.IntValue;
                }

                ProcessValueChanged<int>(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENSITIVITY, sensitivity, (int)form.Label);
            }
        }

        /// <summary>
        /// Perform action setted in the intialization stage.
        /// </summary>
        /// <param name="actionUniqueName">The action name</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles its standard actions first, then the message actions below are
            // matched by name.
            base.ActionPerform(actionUniqueName);

            // Names not in this chain are left to the base alone; at most one handler runs per
            // call.
            if (actionUniqueName == ActionNames.Reply)
            {
                _ActionReply_Perform();
            }
            else if (actionUniqueName == ActionNames.ReplyToAll)
            {
                _ActionReplyToAll_Perform();
            }
            else if (actionUniqueName == ActionNames.Forward)
            {
                _ActionForward_Perform();
            }
            else if (actionUniqueName == ActionNames.Print)
            {
                _ActionPrint_Perform();
            }
            else if (actionUniqueName == ActionNames.SaveAs)
            {
                _ActionSaveAs_Perform();
            }
            else if (actionUniqueName == ActionNames.MoveToWastebasket)
            {
                _ActionMoveToWastebasket_Perform();
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer-created children; the recipients, body and subject controls are the
        /// data-bearing ones the form logic uses.
        /// </summary>
        private MailRecipientsContainer _MailRecipientsContainer;
        private BodyControl _BodyControl;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// The send panel's visibility is driven by the ReadOnly setter.
        /// </summary>
        private System.Windows.Forms.Panel _SendPanel;
        private System.Windows.Forms.Button _SendButton;
        private System.Windows.Forms.Panel _RecipientsAnsSubjectPanel;
        private SubjectControl _SubjectControl;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMailForm));
            this._RecipientsAnsSubjectPanel = new System.Windows.Forms.Panel();
            this._SubjectControl = new SubjectControl();
            this._MailRecipientsContainer = new MailRecipientsContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this._SendPanel = new System.Windows.Forms.Panel();
            this._SendButton = new System.Windows.Forms.Button();
            this._BodyControl = new BodyControl();
            this._RecipientsAnsSubjectPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this._SendPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _RecipientsAnsSubjectPanel
            // 
            resources.ApplyResources(this._RecipientsAnsSubjectPanel, "_RecipientsAnsSubjectPanel");
            this._RecipientsAnsSubjectPanel.Controls.Add(this._SubjectControl);
            this._RecipientsAnsSubjectPanel.Controls.Add(this._MailRecipientsContainer);
            this._RecipientsAnsSubjectPanel.Name = "_RecipientsAnsSubjectPanel";
            // 
            // _SubjectControl
            // 
            resources.ApplyResources(this._SubjectControl, "_SubjectControl");
            this._SubjectControl.Name = "_SubjectControl";
            // 
            // _MailRecipientsContainer
            // 
            resources.ApplyResources(this._MailRecipientsContainer, "_MailRecipientsContainer");
            this._MailRecipientsContainer.DocumentToAddInAddressSelectionForm = null;
            this._MailRecipientsContainer.EnableShowAddressBook = true;
            this._MailRecipientsContainer.FormManager = null;
            this._MailRecipientsContainer.IsModeSelection = false;
            this._MailRecipientsContainer.Name = "_MailRecipientsContainer";
            this._MailRecipientsContainer.ReadOnly = false;
            this._MailRecipientsContainer.SelectedRecipientControl = null;
            this._MailRecipientsContainer.SettingsKey = "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailRecipientsContainer";
            this._MailRecipientsContainer.ShowAddresBookToAfterActivationForm = false;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this._RecipientsAnsSubjectPanel);
            this.panel2.Controls.Add(this._SendPanel);
            this.panel2.Name = "panel2";
            // 
            // _SendPanel
            // 
            this._SendPanel.Controls.Add(this._SendButton);
            resources.ApplyResources(this._SendPanel, "_SendPanel");
            this._SendPanel.Name = "_SendPanel";
            // 
            // _SendButton
            // 
            resources.ApplyResources(this._SendButton, "_SendButton");
            this._SendButton.Image = Resource.SendMail;
            this._SendButton.Name = "_SendButton";
            this._SendButton.UseVisualStyleBackColor = true;
            this._SendButton.Click += new System.EventHandler(this._SendButton_Click);
            // 
            // _BodyControl
            // 
            this._BodyControl.BodyLocation = BodyLocation.Message;
            this._BodyControl.BodyType = BodyType.Html;
            this._BodyControl.DefaultEditorFont = new System.Drawing.Font("Calibri", 12F);
            resources.ApplyResources(this._BodyControl, "_BodyControl");
            this._BodyControl.IsBodyLoaded = false;
            this._BodyControl.Name = "_BodyControl";
            this._BodyControl.DragDrop += new System.Windows.Forms.DragEventHandler(this._BodyControl_DragDrop);
            // 
            // BaseMailForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._BodyControl);
            this.Controls.Add(this.panel2);
            this.Name = "BaseMailForm";
            this._RecipientsAnsSubjectPanel.ResumeLayout(false);
            this._RecipientsAnsSubjectPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this._SendPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
