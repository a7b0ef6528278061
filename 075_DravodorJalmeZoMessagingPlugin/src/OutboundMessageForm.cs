/*
 * Composes and shows an outgoing mail message on top of a base mail form and a shared recipient
 * container (MailContainer). Activation loads the user's mail settings, wires body-editor events
 * and sets toolbar action states. It also queues a background lookup of sendable addresses, whose
 * result comes back on the UI thread to build the sender menu and pick a default From address.
 * Saving marks a new message as unsent and read and writes display strings for the To, Cc and Bcc
 * fields. Sending runs BeforeSend, resolves and expands recipients, saves through the object site,
 * submits the message, then makes the form read-only and asks the host window to close. Signatures
 * are listed by priority and appended as plain text or HTML; temporary image files made for HTML
 * signatures are deleted on shutdown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.BodyEditor;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin.Tracking;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;
using Dravodor.JalmeZo.Messaging.Plugin.Exceptions;
using Dravodor.JalmeZo.Messaging.Plugin.OtherAddress;
using Dravodor.JalmeZo.Messaging.Plugin.Recipient;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using IPersistObject = Dravodor.JalmeZo.ObjectModel.DataRepresentation.IPersistObject;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.Plugin.Properties;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using String = System.String;
using MailTextBox = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using MailLibrary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Implements IPersistComponentSettings, so the host can load, reset and save per-user view
	/// settings through the members near the end of the class: From and BCC visibility, default
	/// report flags, sensitivity and importance.
	/// </summary>
	public class OutboundMessageForm : BaseMailForm, IOutboundMessageForm, System.Configuration.IPersistComponentSettings
	{
        public OutboundMessageForm()
        {
        }

        /// <summary>
        /// Action names that ActionPerform compares against and that the finders pass to the action
        /// manager. They are public static and not readonly, so assigning one changes the lookup
        /// for every instance of this form.
        /// </summary>
        public static string ActionOpenRecipientsName = "OutboundMessageForm.ActionOpenRecipients";
        public static string ActionResolveName = "OutboundMessageForm.ActionResolve";
        public static string ActionPriorityMaxName = "OutboundMessageForm.ActionPriorityMax";
        public static string ActionPriorityMinName = "OutboundMessageForm.ActionPriorityMin";
        public static string ActionFromName = "OutboundMessageForm.ActionToolStripButtonShowFrom";
        public static string ActionBCCName = "OutboundMessageForm.ActionToolStripButtonShowBCC";
        public static string ActionSignMessageName = "OutboundMessageForm.ActionSignMessage";
        public static string ActionSignaturesName = "OutboundMessageForm.ActionSignatures";
        /// <summary>
        /// The field name and its string differ. ActionPerform routes this name to
        /// _ActionToolStripButtonParams_Click.
        /// </summary>
        public static string ActionParametrsName = "OutboundMessageForm.ActionComboRecipientsControlView";

        /// <summary>
        /// Extra dirty flag ORed into Dirty. Init sets it from IsNew, so a new unsaved message
        /// counts as dirty before any edit, and SaveCompleted clears it.
        /// </summary>
        private bool _IsDirty;
        /// <summary>
        /// The sign-message split button and main-menu item are filled by
        /// _FindSignMessageButtonAndMenuItem. Either can stay null when the tool strip or menu has
        /// no such item, and every use checks for null.
        /// </summary>
        private ToolStripSplitButton _ActionSignMessageButton;
        private ToolStripMenuItem _ActionSignMessageMenuItem;
        protected MailUserSettingsHelper _MailUserSettingsHelper;
        /// <summary>
        /// Keeps BodyControl_DocumentLoaded from adding the default signature again when the
        /// document loads a second time. It is set only after a default signature was actually
        /// appended.
        /// </summary>
        private bool _DefaultSignatureAppended;
        /// <summary>
        /// Set in ActivateRoutine and cleared on the first DocumentLoaded, so focus moves to the To
        /// field once per activation and not on later reloads.
        /// </summary>
        private bool _SetFocusOnTo;
        /// <summary>
        /// Sender menu, created on first use when the address lookup returns at least one address.
        /// FromButton_Click shows it under the From button.
        /// </summary>
        private ContextMenuStrip _Menu;
        /// <summary>
        /// True when the lookup found more than one address. InternalLoadComponentSettings then
        /// forces the From field visible and hides its toggle action, instead of following the
        /// user's setting.
        /// </summary>
        private bool _ShowRecipientListControlFrom;
        /// <summary>
        /// Maps an attachment content ID to the path of an image file extracted for an HTML
        /// signature. BodyControl.MatchAttachmentIDsToImages fills it; Shutdown deletes the files
        /// and their folders and empties it.
        /// </summary>
        private Dictionary<string, string> _HtmlAttachmentContentIDs = new Dictionary<string, string>();
        /// <summary>
        /// When true, SendingMessagePerform skips both resolving and expanding recipients and
        /// treats the items already in the fields as the final recipient list.
        /// </summary>
        protected bool _AlreadyExpandedAndReplaced;

        /// <summary>
        /// Children container of the signatures folder. It is replaced each time a signature
        /// drop-down opens and disposed in Shutdown.
        /// </summary>
        private IObjectContainer _Container;
        /// <summary>
        /// Cached charset name. Empty means the server setting has not been read yet; after the
        /// first read of BodyCharset it is never empty again.
        /// </summary>
        private string _BodyCharset = String.Empty;
        /// <summary>
        /// Fallback charset used when the server setting is missing, is not an 8-bit string, is
        /// empty or is a name Encoding.GetEncoding rejects.
        /// </summary>
        private const String _DefaultBodyCharset = "koi8-r";

        /// <summary>
        /// Save message
        /// </summary>
        protected override void SaveRoutine()
        {
            // The base save runs first; the additional message properties are then written onto
            // the same object holder.
            base.SaveRoutine();
            _SaveProperties();
        }

        protected override string CreationFormText
        {
            get
            {
                return Resource.OutboundFormCreationCaption;
            }
        }

        public override bool Dirty
        {
            get
            {
                // Dirty if the base reports changes or the local flag is set. A new, never-saved
                // message is therefore dirty even before any edit.
                return base.Dirty || _IsDirty;
            }
        }

        private void _FindSignMessageButtonAndMenuItem()
        {
            // Without a tool strip provider neither the button nor the menu item can be found, and
            // both fields keep their previous values.
            if(ToolStripProvider == null)
            {
                return;
            }
            if(ToolStripProvider.MainToolStrip != null)
            {
                // The item stored under this name is cast to a split button, so the tool strip
                // must hold a ToolStripSplitButton under ActionSignMessageName.
                if(ToolStripProvider.MainToolStrip.Items.ContainsKey(ActionSignMessageName))
                {
                    _ActionSignMessageButton = (ToolStripSplitButton)ToolStripProvider.MainToolStrip.Items[ActionSignMessageName];
                    if (_ActionSignMessageButton != null)
                    {
                        // Opening the drop-down rebuilds the signature entries from the server
                        // each time, in _ActionSigneMessage_DropDownOpening.
                        _ActionSignMessageButton.DropDownOpening += _ActionSigneMessage_DropDownOpening;
                    }
                }
            }
            Dravodor.FUIS.Action action;
            // The action object supplies the menu path. Its name is the key of the top-level
            // main-menu item whose drop-down holds the sign-message item.
            action = _FindFUISActionByName(ActionSignMessageName);
            if(action == null)
            {
                return;
            }

            // When MenuPath is null or the main menu has no item with that name, only the tool
            // strip button is wired and the menu field stays as it was.
            if(action.MenuPath != null && ToolStripProvider.MainMenu != null && ToolStripProvider.MainMenu.Items.ContainsKey(action.MenuPath.Name))
            {
                ToolStripMenuItem toolStrip = (ToolStripMenuItem)ToolStripProvider.MainMenu.Items[action.MenuPath.Name];
                if (toolStrip.DropDownItems.ContainsKey(ActionSignMessageName))
                {
                    _ActionSignMessageMenuItem = (ToolStripMenuItem)toolStrip.DropDownItems[ActionSignMessageName];
                    _ActionSignMessageMenuItem.DropDownOpening += _ActionSigneMessage_DropDownOpening;
                }
            }
        }

        /// <summary>
        /// Saving of additional message properties
        /// </summary>
        private void _SaveProperties()
        {
            // Message flags, object type and the read mark are set only on the first save of a new
            // message; later saves leave them alone.
            if (IsNew)
            {
                IObjectPropertyHolder flags = this.ObjectHolder[Message.PR_MESSAGE_FLAGS];
                if (flags.Exists)
                {
                    // Existing bits are kept and the unsent bit is added. If the stored flags are
                    // F and the unsent bit is U, the result is F | U, so a bit that was already
                    // set is never cleared.
                    flags.IntValue = flags.IntValue | (int)MessageFlags.MSGFLAG_UNSENT;
                }
                else
                {
                    flags.IntValue = (int)MessageFlags.MSGFLAG_UNSENT;
                }

                //Set the object type as 'message'
                this.ObjectHolder[JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag].IntValue = (int)ApplicationServer.Messaging.ObjectType.Message;

                //Set to readed
                ObjectHolder[PropertyTags.ObjectReaded].BoolValue = true;
            }//End of is new
            // Display strings are rewritten only for a new message or when the recipient container
            // reports changes, so a loaded, unchanged message keeps its stored strings.
            if (IsNew || MailContainer.Dirty)
            {
                // For each field, an empty or null address list leaves the stored display string
                // as it was rather than writing an empty one.
                _SaveRecipientsStrings(Message.PR_DISPLAY_TO, MailContainer.ToAddresses);
                _SaveRecipientsStrings(Message.PR_DISPLAY_CC, MailContainer.CopyAddresses);
                _SaveRecipientsStrings(Message.PR_DISPLAY_BCC, MailContainer.BCopyAddresses);
            }
        }

        private void _SaveRecipientsStrings(DS.TPropertyTag stringTag, AddressDescription[] addreses)
        {
            if(addreses == null || addreses.Length == 0)
            {
                return;
            }

            // A null holder for the tag also skips the write.
            IObjectPropertyHolder holder = ObjectHolder[stringTag];
            if(holder == null)
            {
                return;
            }

            // The helper turns the whole address array into one string, which is stored on the
            // display property.
            holder.StringValue = BaseMailMessageHelper.RecipientsToString(addreses);
        }

        #region BaseMessageForm

        /// <summary>
        /// The full type name serves as the form's unique name. FormUniqueName returns it for
        /// instances, and other code can read it without an instance.
        /// </summary>
        public static string UniqueName
        {
            get
            {
                return typeof(OutboundMessageForm).FullName;
            }
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        public override void SaveCompleted()
        {
            // The local dirty flag is cleared before base completion, so Dirty reads false
            // afterwards. The caption's body-format suffix is then refreshed.
            _IsDirty = false;
            base.SaveCompleted();
            BodyControl_BodyFormatChanged(null, EventArgs.Empty);
        }

        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            // The container is initialised with the holder, context attribute and site that the
            // base call has just stored, so this line must follow the base call.
            MailContainer.InitNewObject(ObjectHolder, ContextContainerAttribute, ObjectSite);
        }

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            // As with InitNewObject, this must run after the base call, which sets ObjectHolder,
            // ContextContainerAttribute and ObjectSite.
            MailContainer.LoadObject(ObjectHolder, ContextContainerAttribute, ObjectSite);
        }

        protected override void LoadBody()
        {
            // The body is loaded read-only whenever the form itself is read-only.
            BodyControl.LoadBody(ObjectHolder, ReadOnly);
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            // New objects start dirty and loaded ones start clean, until SaveCompleted resets the
            // flag.
            _IsDirty = this.ObjectHolder.IsNew;
            // A message detected as already submitted and sent opens read-only. This later hides
            // the send panel and the sign action, disables the From and BCC toggles and switches
            // the recipient captions to their inbound variants.
            if(BaseMailMessageHelper.DetectWasSubmittedAndSended(ObjectHolder))
            {
                ReadOnly = true;
            }
        }

        protected override void ActivateRoutine()
        {
            // A new settings helper is made for the session on each activation. If loading throws,
            // the error is ignored and the helper's MailSettings are used as they are.
            _MailUserSettingsHelper = new MailUserSettingsHelper(ObjectHolder.Session);
            try
            {
                _MailUserSettingsHelper.LoadSettings();
            }
            catch
            { 
            }
            _SetFocusOnTo = true;
            // Only a new message takes its body type and default font from the user's settings; a
            // loaded message keeps the format it was stored with.
            if (IsNew && BodyControl != null)
            {
                BodyControl.BodyType = _MailUserSettingsHelper.MailSettings.BodyType;
                BodyControl.DefaultEditorFont = _MailUserSettingsHelper.MailSettings.BodyFont;
            }

            if (BodyControl != null)
            {
                // Both handlers are attached before the base activation runs, so a DocumentLoaded
                // or BodyFormatChanged raised during that call is already handled.
                BodyControl.DocumentLoaded += BodyControl_DocumentLoaded;
                BodyControl.BodyFormatChanged += new EventHandler(BodyControl_BodyFormatChanged);
            }

            base.ActivateRoutine();

            // Runs after the base activation. It reads the tool strip provider and the action
            // manager through _FindFUISActionByName.
            _FindSignMessageButtonAndMenuItem();

            Dravodor.FUIS.Action action;
            // Both priority actions are cleared first and then set from the stored importance. A
            // message without PR_IMPORTANCE shows neither checked, which matches Medium.
            action = _FindFUISActionByName(ActionPriorityMaxName);
            if(action != null)
            {
                action.Checked = false;
            }

            action = _FindFUISActionByName(ActionPriorityMinName);
            if(action != null)
            {
                action.Checked = false;
            }

            IObjectPropertyHolder importanceHolder = ObjectHolder[Message.PR_IMPORTANCE];
            if(importanceHolder.Exists)
            {
                MessageImportance importance = (MessageImportance)importanceHolder.IntValue;
                _UpdateImportanceButtonsState(importance);
            }

            // A read-only message shows only the recipient fields that hold items. For example, a
            // sent mail with To and Cc but no Bcc hides the Bcc field; From and on-behalf appear
            // only if they hold addresses.
            if(ReadOnly)
            {
                MailContainer.RecipientListControlCopy.Control.Visible = MailContainer.RecipientListControlCopy.RichTextBox.Items.Count > 0;
                MailContainer.RecipientListControlBlindCopy.Control.Visible = MailContainer.RecipientListControlBlindCopy.RichTextBox.Items.Count > 0;
                MailContainer.RecipientListControlTo.Control.Visible = MailContainer.RecipientListControlTo.RichTextBox.Items.Count > 0;
                MailContainer.RecipientListControlFrom.Control.Visible = MailContainer.RecipientListControlFrom.RichTextBox.Items.Count > 0;
                MailContainer.RecipientListControlOnBenaf.Control.Visible = MailContainer.RecipientListControlOnBenaf.RichTextBox.Items.Count > 0;
            }

            // The From and BCC toggle actions are checked to match the current visibility of their
            // fields.
            action = _FindFUISActionByName(ActionFromName);
            if (action != null)
            {
                action.Checked = MailContainer.RecipientListControlFrom.Control.Visible;
            }

            action = _FindFUISActionByName(ActionBCCName);
            if (action != null)
            {
                action.Checked = MailContainer.RecipientListControlBlindCopy.Control.Visible;
            }

            // Starts the background address lookup. Its result arrives later on the UI thread and
            // can make the From field visible after the rest of this method has run.
            DetermineRecipientListControlFromBehavior();
            
            // A read-only form gets the inbound captions with left-aligned button text; an
            // editable form gets the outbound captions, centred.
            MailContainer.RecipientListControlTo.LabelText = ReadOnly ? Resource.RecipientControlTo_CaptionInb : Resource.RecipientControlTo_CaptionOutb;
            MailContainer.RecipientListControlTo.Button.TextAlign = ReadOnly ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            MailContainer.RecipientListControlCopy.LabelText = ReadOnly ? Resource.RecipientControlCopy_CaptionInb : Resource.RecipientControlCopy_CaptionOutb;
            MailContainer.RecipientListControlCopy.Button.TextAlign = ReadOnly ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            MailContainer.RecipientListControlBlindCopy.LabelText = ReadOnly ? Resource.RecipientControlBCopy_CaptionInb : Resource.RecipientControlBCopy_CaptionOutb;
            MailContainer.RecipientListControlBlindCopy.Button.TextAlign = ReadOnly ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            // The on-behalf field uses the inbound caption and left alignment in both modes.
            MailContainer.RecipientListControlOnBenaf.LabelText = Resource.RecipientControlOnBenaf_CaptionInb;
            MailContainer.RecipientListControlOnBenaf.Button.TextAlign = ContentAlignment.MiddleLeft;
            
            CustomizeRecipientListControlFrom();

            if(AfterShow != null)
            {
                AfterShow(this, new EventArgs());
            }

            // The tracking in-place form is enabled only when the message's icon index is exactly
            // 270. With no icon property the index stays -1, so tracking is disabled.
            int icon = -1;
            IObjectPropertyHolder iconHolder = ObjectHolder[Message.PR_ICON_INDEX];
            if (iconHolder.Exists)
            {
                icon = iconHolder.IntValue;
            }
            foreach (object inplaceObject in InplaceFormCollectionContainer)
            {
                IInplaceFormView inplaceForm = inplaceObject as IInplaceFormView;
                if (inplaceForm == null)
                    continue;
                // Only the in-place form whose unique name equals TrackingForm.UniqueName is
                // touched; other in-place forms keep their Enabled state.
                if (inplaceForm.FormUniqueName.CompareTo(TrackingForm.UniqueName) == 0)
                {
                    inplaceForm.Enabled = icon == 270;
                }
            }
            // Sets the caption's body-format suffix once activation has finished.
            BodyControl_BodyFormatChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Updates the caption of the window form, appending the current body format
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BodyControl_BodyFormatChanged(object sender, EventArgs e)
        {
            // Only a host window that implements IDefaultWindowForm gets its caption changed;
            // other hosts are left alone.
            IDefaultWindowForm form = this.ViewSite.ContextForm as IDefaultWindowForm;
            if (form == null)
                return;
            string filteredText = form.Text;
            string newText = string.Empty;
            // The caption is cut back so it ends right after the last occurrence of the creation
            // caption, dropping any old suffix. Example: with creation caption "New message", the
            // text "Re: New message(Html)" gives index 4 and end 15, so it becomes "Re: New
            // message", and then "Re: New message(Rtf)" after a switch to RTF.
            if (string.Compare(filteredText, Resource.OutboundFormCreationCaption, true) == 0)
            {
                newText = filteredText;
            }
            else
            {
                int index = filteredText.LastIndexOf(Resource.OutboundFormCreationCaption);
                // If the caption does not contain the creation caption at all, the method returns
                // and leaves both the window text and InplaceFormView.Caption unchanged.
                if (index == -1)
                    return;
                // CreationFormText returns the same resource string, so its length is the length
                // of the text just matched.
                int lastSymbolIndex = index + CreationFormText.Length;
                if (lastSymbolIndex < filteredText.Length)
                    newText = filteredText.Remove(lastSymbolIndex);
                else
                    newText = filteredText;
            }
            InplaceFormView.Caption = Resource.OutboundFormCreationCaption;
            // The suffix is the BodyType enum value in parentheses, with no space before it.
            form.Text = String.Format("{0}({1})", newText, BodyControl.BodyType);
        }

        /// <summary>
        /// Appending of default signature
        /// </summary>
        private void _AppendDefaultSignature()
        {
            if(_DefaultSignatureAppended)
            {
                return;
            }

            // Asks the server for children of the user's private root under the signatures
            // attribute, restricted to Default equal to true. Only the first match is used if
            // several are marked default.
            DS.OID[] signture = ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { ObjectHolder.Session.UserPrivateRootOID }, 
                                    new DS.TPropertyTag[] { ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag }, 
                                    new JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, 
                                            new JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] { new JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(ApplicationServer.Messaging.Schema.Signature.Attributes.Default.Tag, true, DS.relopEQ.ConstVal) }).GetTableRestriction(), true, true);
            if (signture != null && signture.Length > 0)
            {
                // The opened holder is disposed after its text has been appended. The flag is set
                // only when a default signature exists, so a later document load queries the
                // server again if none was found.
                using (IObjectHolder objectHolder = ObjectHolder.OpenObject(null, signture[0]))
                {
                    _AppendSignature(objectHolder);
                    _DefaultSignatureAppended = true;
                }
            }
        }

        private void BodyControl_DocumentLoaded(object sender, EventArgs e)
        {
            // Only new messages get the default signature, and only at the point the body document
            // has loaded.
            if (IsNew)
                _AppendDefaultSignature();
            if (_SetFocusOnTo)
            {
                _SetFocusOnTo = false;
                MailContainer.RecipientListControlTo.Control.Focus();
            }
        }

        private void CustomizeRecipientListControlFrom()
        {
            // A read-only form shows a plain left-aligned label with no image. An editable form
            // shows centred text followed by a down arrow on the From button, which opens the
            // sender menu.
            MailContainer.RecipientListControlFrom.LabelText = ReadOnly ? Resource.RecipientControlFrom_CaptionInb : Resource.RecipientControlFrom_CaptionOutb;
            MailContainer.RecipientListControlFrom.Button.TextAlign = ReadOnly ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            MailContainer.RecipientListControlFrom.Button.Image = ReadOnly ? null : Resource.ArrowDown;
            MailContainer.RecipientListControlFrom.Button.ImageAlign = ContentAlignment.MiddleCenter;
            MailContainer.RecipientListControlFrom.Button.TextImageRelation = TextImageRelation.TextBeforeImage;
            MailContainer.FromButtonClick += new EventHandler(FromButton_Click);
        }

        private void FromButton_Click(object sender, EventArgs e)
        {
            // Does nothing until the background lookup has created and filled the menu.
            if(_Menu == null || _Menu.Items.Count == 0)
            {
                return;
            }
            // The menu opens at the bottom-left corner of the From button, converted to screen
            // coordinates.
            Point point = MailContainer.RecipientListControlFrom.Button.PointToScreen(new Point(0, MailContainer.RecipientListControlFrom.Button.Height));
            _Menu.Show(point);
        }

        private void DetermineRecipientListControlFromBehavior()
        {
            // The lookup runs on a monitored pool thread, so server calls do not block the UI. Any
            // exception inside it is swallowed, which leaves the From menu unbuilt and the From
            // field unfilled.
            MonitoredThreadPoolLocalized.QueueUserWorkItem(
            delegate
            {
                try
                {
                    AddressDescription3[] addresses3;
                    AddressDescription3 defaultAddress;

                    // When acting is not preserved, only the act-as user's addresses and that
                    // user's default are fetched. Otherwise the act-as user plus every user the
                    // current user can act as are queried, and the current user's default address
                    // is used.
                    IManager manager = Session.MessagingManager;

                    //Получаем адреса всех аккаунтов, от имени которых можно действовать
                    //Отправлять сообщение от имени можно даже если нет адресов
                    if (SendRepresentingHelper.GetDontPreserveActing(Session))
                    {
                        addresses3 = manager.GetUsersAddressDiscriptions3(new DS.OID[]{Session.ActAsUserOID});
                        defaultAddress = manager.GetUserDefaultAddressDescription(Session.ActAsUserOID);
                    }
                    else
                    {
                        List<DS.OID> users = new List<DS.OID>();
                        users.Add(Session.ActAsUserOID);
                        users.AddRange(Session.UsersCurrentUserCanActAs);

                        addresses3 = manager.GetUsersAddressDiscriptions3(users.ToArray());
                        try
                        {
                            defaultAddress = manager.GetCurrentUserDefaultAddressDescription();
                        }
                        catch (omg.org.CORBA.BAD_OPERATION)
                        {
                            defaultAddress = null;
                        }
                    }

                    // The result touches controls, so it is applied on the UI thread.
                    // SynchronizeInvoker marshals the call when this runs on the pool thread.
                    if (InvokeRequired)
                    {
                        SynchronizeInvoker.Invoke(this,
                            delegate
                            {
                                _UpdateRecipientListControlFromVisibility(addresses3, defaultAddress);
                            });
                    }
                    else
                    {
                        _UpdateRecipientListControlFromVisibility(addresses3, defaultAddress);
                    }

                }
                catch
                {
                }
            }, "DetermineRecipientListControlFromBehavior");
        }

        /// <summary>
        /// Builds the sender menu, chooses the default sender and, for a new message, puts it into
        /// the From field and records its send account.
        /// </summary>
        private void _UpdateRecipientListControlFromVisibility(AddressDescription3[] addresses3, AddressDescription3 userDefaultAddress)
        {
            //Показываем меню выбора адреса только, когда есть выбор
            _ShowRecipientListControlFrom = addresses3.Length > 1;
            // Example: three addresses make the From field forced visible later, while one address
            // builds a one-item menu and leaves _ShowRecipientListControlFrom false. An empty
            // result returns before the menu exists, so a new message gets no sender at all.
            if (addresses3.Length == 0)
	            //Если адресов нет, то меню мы тоже не создаем
		            return;
            if (_Menu == null)
            {
                _Menu = new ContextMenuStrip();
            }

            //Определяем адрес, который будет отображаться по умолчанию
            MailTextBox.RichEditItem defaultRecipient = null;
            // The sender of the message being replied to becomes the default when it has both an
            // address and a type. Otherwise the user's default address is used, if there is one.
            if (ReplyInfo != null && ReplyInfo.RecipientFrom != null && !string.IsNullOrEmpty(ReplyInfo.RecipientFrom.Address) && !string.IsNullOrEmpty(ReplyInfo.RecipientFrom.Type))
            {
                defaultRecipient = new MailTextBox.RichEditItem { Tag = ReplyInfo.RecipientFrom, IsUnderlined = true };
            }
            else if (userDefaultAddress != null)
                defaultRecipient = new MailTextBox.RichEditItem { Tag = userDefaultAddress, IsUnderlined = true };

            // The menu is cleared on every run, so a repeated lookup does not duplicate entries.
            _Menu.Items.Clear();

            bool onlyInternalSend = false;
            // Reads the library flag that denies internal sending. When the property is missing or
            // no results come back, the flag stays false.
            IPropertyValueHolder[][] oPRefResults = Session.GetObjectsProperties(new DS.OID[] { MailLibrary.Objects.LibraryOID }, new DS.TPropertyTag[] {MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag});
            if (oPRefResults != null)
            {
                if (oPRefResults.Length > 0)
                {
                    if (oPRefResults[0][0].Exists)
                    {
                        onlyInternalSend = oPRefResults[0][0].Property.GetbVal();
                    }
                }
            }
            // Entries are grouped by owning user: a separator goes in whenever the user OID
            // differs from that of the previous listed address. For users A, A, B this gives A1,
            // A2, separator, B1. Addresses of one user are expected to arrive together; otherwise
            // that user appears in several groups.
            DS.OID accountId = addresses3[0].UserOID;
            foreach (AddressDescription3 address in addresses3)
            {
                // When the library denies internal sending, addresses of type JALMEZO are left
                // out of the menu. They can still be picked as the default below and then get
                // replaced.
                if ((!onlyInternalSend) || (address.Type != "JALMEZO"))
                {
                    if (!OID.Equals(accountId, address.UserOID))
                    {
                        accountId = address.UserOID;
                        _Menu.Items.Add(new ToolStripSeparator());
                    }

                    //Переопределяем адрес, который будет отображаться по умолчанию                
                    if (defaultRecipient != null
                        && String.Compare(address.Address, ((AddressDescription2)defaultRecipient.Tag).Address, true) == 0) 
                    {
                        // A listed address whose text matches the default, compared
                        // case-insensitively, replaces the default's tag. The From field then
                        // holds the full description taken from the list rather than the reply or
                        // default one.
                        defaultRecipient.Tag = address;
                    }
                    // The menu text comes from the address's ToString, and the tag carries the
                    // address for menuItem_Click.
                    ToolStripItem menuItem = _Menu.Items.Add(address.ToString());
                    menuItem.Tag = address;
                    menuItem.Click += new EventHandler(menuItem_Click);
                }
            }
            //Если это новое сообщение, то определяем адрес, который нужно отображать при создании нового сообщения
            if (IsNew)
            {
                //Определяем адрес по умолчанию.
                if (defaultRecipient == null)
                {
                    //Адрес по умолчанию для пользователя не указан
                    //Выбираем первый адрес, полученный в этом методе
                    defaultRecipient = new MailTextBox.RichEditItem { Tag = addresses3[0], IsUnderlined = true };
                }
                else
                {
                    //Если выбранный адрес является JALMEZO, и внутренняя отправка запрещена, заменяем его на первый найденный
                    AddressDescription2 defaultAddress = (AddressDescription2)defaultRecipient.Tag;
                    // A JALMEZO default is replaced by the first address from the list, but only
                    // when internal sending is denied.
                    if (defaultAddress != null && defaultAddress.Type == "JALMEZO" && onlyInternalSend)
                        defaultRecipient = new MailTextBox.RichEditItem { Tag = addresses3[0], IsUnderlined = true };
                }

                //Проверяем, если возможно, то присваиваем адрес
                _SetAddressToSendAccountProperty((AddressDescription2)defaultRecipient.Tag);
                //Помещаем адрес в фрейм
                MailContainer.RecipientListControlFrom.RichTextBox.Items.Add(defaultRecipient);
            }//isNew

            // The field is forced visible only when the menu holds more than one item, separators
            // included. One address per user for two users gives three items and shows it; a
            // single address gives one item and leaves visibility to the user setting.
            if (_Menu.Items.Count > 1)
            {
                MailContainer.RecipientListControlFrom.Control.Visible = true;
            }
        }

        /// <summary>
        /// Запоминаем учетную запись отправки, если адрес не является внутренним
        /// </summary>
        /// <param name="addresses3"></param>
        private void _SetAddressToSendAccountProperty(AddressDescription2 addresses3)
        {
            //Если это адрес нашего сервевера и пустой ObjectOID, тогда он от текущего пользователя
            //пустое свойство - письмо отправится от имени настроек "Исходящей почты" 
            if ((addresses3 != null)
                && (!OID.IsEmptyOrUnspecified(addresses3.ObjectOID))
                && (addresses3.Type != "JALMEZO"))
            {
                // An address with a known object OID and a type other than JALMEZO becomes the
                // send account. Every other case, including the null passed after picking an other
                // address, deletes the property.
                ObjectHolder[OutboundMessage.SendAccountUidTag].OID = addresses3.ObjectOID;
            }
            else
            {
                ObjectHolder[OutboundMessage.SendAccountUidTag].DeleteValue();
            }
        }

        private void otherEmailMenuItem_Click(object sender, EventArgs e)
        {
            // After OK with a selected address, the From field holds only that address and the
            // send account property is removed.
            using (OtherEmailAddressForm form = new OtherEmailAddressForm(ObjectHolder.Session))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    if (form.SelectedAddress != null)
                    {
                        MailContainer.RecipientListControlFrom.RichTextBox.Items.Clear();
                        MailContainer.RecipientListControlFrom.RichTextBox.Items.Add(form.SelectedAddress);
                        _SetAddressToSendAccountProperty(null);
                    }
                }
            }
        }

        /// <summary>
        /// A menu click records the clicked address's send account first, then replaces whatever
        /// sender the From field held with that address.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if(item == null || item.Tag == null)
            {
                return;
            }
            // Only AddressDescription3 tags are accepted; clicks on items with other tags are
            // ignored.
            AddressDescription3 address3 = item.Tag as AddressDescription3;
            if(address3 == null)
            {
                return;
            }
            _SetAddressToSendAccountProperty(address3);
            MailTextBox.RichEditItem address = new MailTextBox.RichEditItem { Tag = address3, IsUnderlined = true };
            
            MailContainer.RecipientListControlFrom.RichTextBox.Items.Clear();
            MailContainer.RecipientListControlFrom.RichTextBox.Items.Add(address);
        }

        #endregion BaseMessageForm

        protected override bool SendPanelVisble
        {
            get
            {
                // The send panel is shown only for editable messages.
                return !ReadOnly;
            }
        }

        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
        {
            // Ctrl+Enter on key-down sends the message. The key message is still passed on to the
            // base preview afterwards, so it is not swallowed here.
            if (m.Msg == WinApi.WM_KEYDOWN)
                if ((ModifierKeys & Keys.Control) != 0)
                    if ((int)m.WParam == (int)Keys.Enter)
                        OnSendMessasgeButtonClick();

            return base.ProcessKeyPreview(ref m);
        }

        protected override void OnSendMessasgeButtonClick()
        {
            SendingMessagePerform();
        }

        protected override void UninstallCommands()
        {
            // Uninstalling is skipped entirely when there is no main tool strip.
            if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null)
            {
                return;
            }

            base.UninstallCommands();
        }

        protected override void InstallCommands()
        {
            // No commands are installed for a form without view context or when there is no status
            // strip.
            if (ViewContext == ViewContext.NoContext)
                return;

            if (ToolStripProvider == null || ToolStripProvider.MainStatusStrip == null)
                return;
            base.InstallCommands();
        }

        private IAction _FindActionByName(string name)
        {
            // Both finders return null before the action manager exists, and every caller in this
            // class checks the result for null.
            if(_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if(_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindFUISAction(name);
        }

        protected override void UpdateActionsButtons()
        {
            IAction resolveAction = _FindActionByName(ActionResolveName);
            IAction fromAction = _FindActionByName(ActionFromName);
            IAction bCCAction = _FindActionByName(ActionBCCName);
            IAction sendMessageButtonAction = _FindActionByName(ActionSignMessageName);

            // If any of the four core actions is missing, only the base update runs, so the
            // resolve, priority, sign and toggle states are not touched.
            if(resolveAction == null || sendMessageButtonAction == null || fromAction == null || bCCAction == null)
            {
                base.UpdateActionsButtons();
                return;
            }

            resolveAction.Enabled = !ReadOnly;

            IAction actionPriorityMax = _FindActionByName(ActionPriorityMaxName);
            IAction actionPriorityMin = _FindActionByName(ActionPriorityMinName);
            if(actionPriorityMax != null)
            {
                actionPriorityMax.Enabled = !ReadOnly;
            }
            if(actionPriorityMin != null)
            {
                actionPriorityMin.Enabled = !ReadOnly;
            }
            
            // The sign action is hidden, not just disabled, on read-only messages.
            sendMessageButtonAction.Visible = !ReadOnly;

            if(ReadOnly)
            {
                // The From and BCC toggles are disabled only for read-only messages; on editable
                // ones their Enabled state is left as it was.
                fromAction.Enabled = 
                bCCAction.Enabled = false;
            }
            base.UpdateActionsButtons();
        }

        private void ActionOpenRecipients_Perform()
        {
            if(ObjectHolder == null)
            {
                return;
            }
            // Recipients come from the message's recipient children on the server, not from the
            // recipient fields. When there are none, no dialog opens.
            DS.OID[] recipientsOIDs = Session.ObjectDataManager.GetChildren(ObjectHolder.Id, Message.PR_MESSAGE_RECIPIENTS);
            if(recipientsOIDs != null && recipientsOIDs.Length > 0)
            {
                RecipientsView recipientsView = new RecipientsView(recipientsOIDs, Session);
                recipientsView.ShowDialog();
            }
        }

        private void _ActionSignatures_Perform()
        {
            // Opens the window form of the user's private root modally under a wait cursor. The
            // form is sited, an object site is obtained for it and the root is loaded into it
            // before it is shown. The form and the root holder are disposed once the dialog
            // closes.
            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {
                using (IObjectHolder rootObject = Session.OpenObject(Session.UserPrivateRootOID))
                {
                    using(IWindowForm form = (IWindowForm)rootObject.Category.FormInfoManager.OpenForm(FormContext.Window, null))
                    {
                        if(form == null)
                            return;

                        IPersistObject formPersistObject = form as IPersistObject;
                        if(formPersistObject == null)
                        {
                            return;
                        }
                        form.SetSite(Session.ViewSite);
                        IObjectSite site;
			            Session.ViewSite.GetObjectSite(formPersistObject, rootObject, out site);
                        formPersistObject.LoadObject(rootObject, null, site);
                        form.ShowModal();
                    }
                }
            }
        }

        private void _ActionSigneMessage_DropDownOpening(object sender, EventArgs e)
        {
            // Every drop-down item except the last is removed, so the trailing fixed item survives
            // and the signature entries are rebuilt from scratch. For example, S1, S2, X becomes
            // X. The main-menu copy is treated the same way.
            if (_ActionSignMessageButton != null)
            {
                if (_ActionSignMessageButton.DropDownItems.Count > 1)
                {
                    do
                    {
                        _ActionSignMessageButton.DropDownItems.RemoveAt(0);
                    }
                    while (_ActionSignMessageButton.DropDownItems.Count > 1);
                }
            }
            if (_ActionSignMessageMenuItem != null)
            {
                if (_ActionSignMessageMenuItem.DropDownItems.Count > 1)
                {
                    do
                    {
                        _ActionSignMessageMenuItem.DropDownItems.RemoveAt(0);
                    }
                    while (_ActionSignMessageMenuItem.DropDownItems.Count > 1);
                }
            }
            using (IObjectHolder root2 = Session.OpenObject(Session.UserPrivateRootOID))
            {
                root2.ReSetFetchedAttributes(new DS.TPropertyTag[] { ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag });
                // Refetches the signatures attribute on a fresh root holder and stores the
                // children container, asking only for priority, body and display name.
                _Container = root2[ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag].OpenChildrenObjectsContainer();
                _Container.ReSetFetchedAttributes(new DS.TPropertyTag[]{ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag, ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag, PropertyTags.DisplayName});

                SortedDictionary<int, IObjectHolder> sortedSignatures = new SortedDictionary<int, IObjectHolder>();

                // Signatures without a priority get keys from 100 upward in query order. A stored
                // priority equal to a key already used overwrites that entry, so only one
                // signature per key is listed; for example, two signatures with priority 1 leave
                // only the later one.
                int undefinedPriority = 100;
                foreach (IObjectHolder holder in _Container.QueryObjects(0, true))
                {
                    if (holder[ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag].Exists)
                    {
                        sortedSignatures[holder[ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag].IntValue] = holder;
                    }
                    else
                    {
                        sortedSignatures[undefinedPriority++] = holder;
                    }
                }

                // Entries are inserted before the last, fixed item in ascending key order. Only
                // signatures that have a body get a tag; the others are listed but do nothing when
                // clicked, since _AppendSignature returns on null.
                if (_ActionSignMessageButton != null)
                {
                    foreach (KeyValuePair<int, IObjectHolder> item in sortedSignatures)
                    {
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Value.DisplayName);
                        if (item.Value[ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag] != null && item.Value[ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag].Exists)
                        {
                            menuItem.Tag = item.Value;
                        }
                        menuItem.Click += ToolStripItem_Click;
                        _ActionSignMessageButton.DropDownItems.Insert(_ActionSignMessageButton.DropDownItems.Count - 1, menuItem);
                    }
                }
                if (_ActionSignMessageMenuItem != null)
                {
                    foreach (KeyValuePair<int, IObjectHolder> item in sortedSignatures)
                    {
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Value.DisplayName);
                        if (item.Value[ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag] != null && item.Value[ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag].Exists)
                        {
                            menuItem.Tag = item.Value;
                        }
                        menuItem.Click += ToolStripItem_Click;
                        _ActionSignMessageMenuItem.DropDownItems.Insert(_ActionSignMessageMenuItem.DropDownItems.Count - 1, menuItem);
                    }
                }
            }
        }

        private void ToolStripItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }
            // The tag is the signature holder, or null for a signature without a body.
            _AppendSignature(item.Tag as IObjectHolder);
        }

        private void _AppendSignature(IObjectHolder signature)
        {
            if (signature == null)
            {
                return;
            }

            // The signature is converted to fit the current body format. RTF bodies get plain text
            // derived from the stored body; HTML bodies get the HTML with image references
            // rewritten. Any other body type appends nothing.
            switch (BodyControl.BodyType)
            {
                case JalmeZo.ApplicationServer.UserSettings.Mail.BodyType.Rtf:
                    {
                        // The body bytes are read with BodyCharset. A conversion failure yields an
                        // empty string, which is still passed to AppendSignature.
                        string plainText = _GetPlainTextFromHtml(signature[ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag].BinaryValue);
                        BodyControl.AppendSignature(plainText);
                    }
                    break;
                case JalmeZo.ApplicationServer.UserSettings.Mail.BodyType.Html:
                    {
                        string htmlText = _GetHtml(signature);
                        BodyControl.AppendSignature(htmlText);
                    }
                    break;
            }
        }

        private string _GetHtml(IObjectHolder signature)
        {
            // The source is read as UTF-8 unless the signature stores an internet code page, in
            // which case that code page decides the encoding.
            Encoding sourceEncoding = Encoding.UTF8;
            IObjectPropertyHolder internetCpidHolder = signature[Message.PR_INTERNET_CPID];
            if(internetCpidHolder != null && internetCpidHolder.Exists)
            {
                sourceEncoding = Encoding.GetEncoding(internetCpidHolder.IntValue);
            }

            string originalHtmlText = BaseMailMessageHelper.GetSourceBody(signature, sourceEncoding);
            
            // Attachment images are mapped to local files, and each "cid:" reference is replaced
            // by the file path; for example, cid:img1 becomes the path stored for img1. The
            // dictionary is shared across signatures, so earlier entries are applied again and
            // their files are deleted on shutdown.
            IObjectPropertyHolder attachmentPropertyAttributeHolder = signature[Message.PR_MESSAGE_ATTACHMENTS];
            if(attachmentPropertyAttributeHolder.Exists)
            {
                BodyControl.MatchAttachmentIDsToImages(attachmentPropertyAttributeHolder, _HtmlAttachmentContentIDs);
                foreach (KeyValuePair<string, String> attachmentIdFilePath in _HtmlAttachmentContentIDs)
                {
                    originalHtmlText = originalHtmlText.Replace("cid:" + attachmentIdFilePath.Key, attachmentIdFilePath.Value);
                }
            }
            return originalHtmlText;
        }

        /// <summary>
        /// Read from the server's messaging settings on first use, then cached. The default is
        /// cached before the query, so later reads never query again, even when no usable server
        /// value was found.
        /// </summary>
        public String BodyCharset
        {
            get
            {
                if (String.IsNullOrEmpty(_BodyCharset))
                {
                    _BodyCharset = _DefaultBodyCharset;
                    DS.ObjectProperty[] oPRefResults = ObjectHolder.Session.ObjectDataManager.GetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, new DS.TPropertyTag[] { MessagingSettings.Attributes.MessageBodyEncoding.Tag});
                    if (oPRefResults != null)
                    {
                        if (oPRefResults.Length > 0)
                        {
                            // Only an 8-bit string value is considered, and the name is kept only
                            // if Encoding.GetEncoding accepts it.
                            if (oPRefResults[0].Value.Discriminator == DS.ptString8.ConstVal)
                            {
                                String charsetName = oPRefResults[0].Value.GetstrVal();
                                if (!String.IsNullOrEmpty(charsetName))
                                {
                                    try
                                    {
                                        Encoding.GetEncoding(charsetName);
                                        _BodyCharset = charsetName;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                return _BodyCharset;
            }
        }

        private string _GetPlainTextFromHtml(byte[] source)
        {
            //Создаем конвертор
            HtmlToText converter = new HtmlToText();
            // The HTML bytes are decoded with BodyCharset, and the converter reads and writes in
            // that same charset.
            converter.InputEncoding = Encoding.GetEncoding(BodyCharset);
            string rVal;
            bool withImage = false;
            try
            {
                string htmlText;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(source, 0, source.Length, false, true))
                {
                    htmlText = Encoding.GetEncoding(BodyCharset).GetString(ms.ToArray());
                    // Each "<img" tag is removed up to the next ">". For example, a<img src=x>b
                    // becomes ab. An "<img" with no closing ">" ends the loop and keeps the rest
                    // of the text as it is.
                    int imgPos = htmlText.IndexOf("<img", StringComparison.InvariantCultureIgnoreCase);
                    // Every <img ...> tag is removed before conversion. The source bytes are
                    // re-encoded only when something was removed.
                    while (imgPos >= 0)
                    {
                        int imgEnd = htmlText.IndexOf(">", imgPos, StringComparison.InvariantCultureIgnoreCase);
                        if (imgEnd < 0)
                            break;
                        htmlText = htmlText.Remove(imgPos, imgEnd - imgPos + 1);
                        withImage = true;
                        imgPos = htmlText.IndexOf("<img", StringComparison.InvariantCultureIgnoreCase);
                    }
                }

                if (withImage)
                {
                    // Re-encoding happens only when a tag was removed. Characters BodyCharset
                    // cannot represent become the encoding's replacement character here.
                    source = Encoding.GetEncoding(BodyCharset).GetBytes(htmlText);
                }

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(source))
                {
                    using (System.IO.MemoryStream msOut = new System.IO.MemoryStream())
                    {
                        // The converter reads HTML bytes from one stream and writes text bytes to
                        // another, which are decoded with the same charset.
                        converter.Convert(ms, msOut);
                        rVal = Encoding.GetEncoding(BodyCharset).GetString(msOut.ToArray());
                    }
                }
            }
            catch
            {
                // Any failure in decoding or conversion returns an empty string.
                return String.Empty;
            }
            // NUL characters at either end of the converted text are trimmed.
            return rVal.Trim('\0');
        }

        /// <summary>
        /// При закрытии формы удаляем объектоконтейнер с подписями, летящий по памяти
        /// </summary>
        public override void Shutdown()
        {
            // The base shuts down first. Then the signature container is disposed and the
            // temporary image files are removed, and AfterShutDown is raised last.
            base.Shutdown();
            if(_Container != null)
            {
                _Container.Dispose();
                _Container = null;
            }

            _ClearHtmlAttachments();

            if (AfterShutDown != null)
            {
                AfterShutDown(this, new EventArgs());
            }
        }

        private void _ClearHtmlAttachments()
        {
            if (_HtmlAttachmentContentIDs.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<string, string> keyValue in _HtmlAttachmentContentIDs)
            {
                try
                {
                    // Each file is deleted, then its whole parent folder recursively, including
                    // anything else in it. Errors are ignored for each entry, so one failure does
                    // not stop the rest.
                    if (System.IO.File.Exists(keyValue.Value))
                    {
                        System.IO.File.Delete(keyValue.Value);
                    }
                    try
                    {
                        string path = System.IO.Path.GetDirectoryName(keyValue.Value);
                        if (!string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.Delete(path, true);
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                { 
                }
            }
            _HtmlAttachmentContentIDs.Clear();
        }

        /// <summary>
        /// BeforeSend can cancel sending by setting Cancel. AfterSend fires after the message is
        /// submitted, before the form turns read-only and closes.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler BeforeSend;
        public event EventHandler AfterSend;
        /// <summary>
        /// Applies the stored settings to the layout with layout suspended. With several sender
        /// addresses the From field is forced visible and its toggle hidden; otherwise the user's
        /// ShowFromControl setting decides both.
        /// </summary>
        protected virtual void InternalLoadComponentSettings()
        {
            SuspendLayout();

            //формируем видимость меню показа "От кого"
            Dravodor.FUIS.Action action;
            action = _FindFUISActionByName(ActionFromName);
            if (action != null)
            {
                if (_ShowRecipientListControlFrom)
                {
                    action.Checked = true;
                    action.Visible = false;
                    MailContainer.RecipientListControlFrom.Control.Visible = true;
                }
                else
                {
                    action.Checked = _MailUserSettingsHelper.MailSettings.ShowFromControl;
                    action.Visible = true;
                    MailContainer.RecipientListControlFrom.Control.Visible = _MailUserSettingsHelper.MailSettings.ShowFromControl;
                }
            }

            // BCC visibility follows the settings only for editable messages; read-only ones keep
            // the item-count rule from ActivateRoutine.
            if (!ReadOnly)
            {
                MailContainer.RecipientListControlBlindCopy.Control.Visible = _MailUserSettingsHelper.MailSettings.ShowBCopyControl;
            }
            // The container loads its own settings after these fields are set.
            MailContainer.LoadComponentSettings();

            action = _FindFUISActionByName(ActionBCCName);
            if (action != null)
            {
                action.Checked = _MailUserSettingsHelper.MailSettings.ShowBCopyControl;
            }

            // The default delivery and read report flags, sensitivity and importance are written
            // only onto a new object, and the priority actions then follow that importance.
            if (IsNewObject)
            {
                ObjectHolder[Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED].Value = _MailUserSettingsHelper.MailSettings.DeliveryReportRequested;
                ObjectHolder[Message.PR_READ_RECEIPT_REQUESTED].Value = _MailUserSettingsHelper.MailSettings.ReadReportRequested;
                ObjectHolder[Message.PR_SENSITIVITY].Value = _MailUserSettingsHelper.MailSettings.Label;
                ObjectHolder[Message.PR_IMPORTANCE].Value = _MailUserSettingsHelper.MailSettings.Importance;
                _UpdateImportanceButtonsState((MessageImportance)_MailUserSettingsHelper.MailSettings.Importance);
            }

            ResumeLayout(true);
        }

        /// <summary>
        /// Reloads settings from storage when activation has already created the helper, then
        /// applies them.
        /// </summary>
        public void LoadComponentSettings()
        {
            if (_MailUserSettingsHelper != null)
            {
                _MailUserSettingsHelper.LoadSettings();
            }
            InternalLoadComponentSettings();
        }

        /// <summary>
        /// Resets the stored settings, applies them again, then resets the container's own
        /// settings.
        /// </summary>
        public void ResetComponentSettings()
        {
            if (_MailUserSettingsHelper != null)
            {
                _MailUserSettingsHelper.ResetSettings();
            }

            LoadComponentSettings();
            MailContainer.ResetComponentSettings();
        }

        /// <summary>
        /// Stores the current From and BCC toggle states and saves them. The container saves its
        /// own settings even when the helper does not exist.
        /// </summary>
        public void SaveComponentSettings()
        {
            if (_MailUserSettingsHelper != null)
            {
                Dravodor.FUIS.Action action;
                action = _FindFUISActionByName(ActionFromName);
                if (action != null)
                {
                    _MailUserSettingsHelper.MailSettings.ShowFromControl = action.Checked;
                }

                action = _FindFUISActionByName(ActionBCCName);
                if (action != null)
                {
                    _MailUserSettingsHelper.MailSettings.ShowBCopyControl = action.Checked;
                }
                _MailUserSettingsHelper.SaveSettings();
            }
            MailContainer.SaveComponentSettings();
        }

        /// <summary>
        /// Plain backing value for IPersistComponentSettings; SettingsKey below starts as the
        /// form's own name.
        /// </summary>
        bool _SaveSettings = true;
        public virtual bool SaveSettings
        {
            get
            {
                return _SaveSettings;
            }
            set
            {
                _SaveSettings = value;
            }
        }

        String _SettingsKey = "OutboundMessageForm";
        public virtual String SettingsKey
        {
            get
            {
                return _SettingsKey;
            }
            set
            {
                _SettingsKey = value;
            }
        }

        /// <summary>
        /// Write-only pass-through to the recipient container's address selection form.
        /// </summary>
        public IObjectHolder DocumentToAddInAddressSelectionForm
        {
            set
            {
                MailContainer.DocumentToAddInAddressSelectionForm = value;
            }
        }

        public IMailRecipientsContainer MailRecipientsContainer
        {
            get
            {
                return MailContainer;
            }
        }

		public event EventHandler AfterShow;
		public event EventHandler AfterShutDown;
		/// <summary>
		/// When set with a From recipient that has an address and a type, ReplyInfo supplies the
		/// default sender chosen in _UpdateRecipientListControlFromVisibility.
		/// </summary>
		public ReplyInfo ReplyInfo { get;set;}

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OutboundMessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "OutboundMessageForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Importance comes from the two actions: Medium by default, High if max is checked, Low if
        /// min is checked. If both were checked, min wins because it is tested last.
        /// </summary>
        protected override MessageImportance _MessageImportance()
        {
            MessageImportance messageImportance = MessageImportance.Medium;
            Dravodor.FUIS.Action maxAction = _FindFUISActionByName(ActionPriorityMaxName);
            Dravodor.FUIS.Action minAction = _FindFUISActionByName(ActionPriorityMinName);
            if(maxAction != null && maxAction.Checked)
            {
                messageImportance = MessageImportance.High;
            }
            if(minAction != null && minAction.Checked)
            {
                messageImportance = MessageImportance.Low;
            }
            return messageImportance;
        }

        public override void ActionPerform(String actionUniqueName)
        {
            // The base handles its own actions first. The name is then matched against this form's
            // names, each match runs one handler and returns, and an unknown name does nothing
            // more.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionResolveName)
            {
                _ActionResolve_Perform();
                return;
            }
            if (actionUniqueName == ActionOpenRecipientsName)
            {
                ActionOpenRecipients_Perform();
                return;
            }
            if (actionUniqueName == ActionPriorityMaxName)
            {
                _ActionPriorityMax_Perform();
                return;
            }

            if (actionUniqueName == ActionPriorityMinName)
            {
                _ActionPriorityMin_Perform();
                return;
            }

            if (actionUniqueName == ActionFromName)
            {
                _ActionToolStripButtonShowFrom_Peform();
                return;
            }
            if (actionUniqueName == ActionBCCName)
            {
                _ActionToolStripButtonShowBC_Perform();
                return;
            }
           
            if (actionUniqueName == ActionSignaturesName)
            {
                _ActionSignatures_Perform();
                return;
            }

            if (actionUniqueName == ActionSignMessageName)
            {
                // The sign action only opens the button's drop-down, which raises DropDownOpening
                // and so rebuilds the signature list.
                if (_ActionSignMessageButton != null)
                {
                    _ActionSignMessageButton.ShowDropDown();
                }
                return;
            }

            if (actionUniqueName == ActionParametrsName)
            {
                _ActionToolStripButtonParams_Click();
                return;
            }
        }

        /// <summary>
        /// Изменени важности сообщений
        /// </summary>
        private void _ActionPriorityMin_Perform()
        {
            // Работа с кнопками меню
            Dravodor.FUIS.Action actionMax = _FindFUISActionByName(ActionPriorityMaxName);
            // Both actions are needed; if either is missing, neither the checks nor the stored
            // importance change.
            Dravodor.FUIS.Action actionMin = _FindFUISActionByName(ActionPriorityMinName);
            if(actionMax == null || actionMin == null)
            {
                return;
            }

            //Высчитываем состав кнопок
            actionMin.Checked = !actionMin.Checked;
            // Toggles Low: checking it unchecks High, and unchecking it returns to Medium. The
            // change goes through ProcessValueChanged with the old stored value. For example,
            // stored High plus a click gives old High and new Low.
            if(actionMin.Checked)
            {
                actionMax.Checked = false;
            }

             IObjectPropertyHolder importanceHolder = ObjectHolder[Message.PR_IMPORTANCE];
             MessageImportance importance = MessageImportance.Medium;
             if (importanceHolder.Exists)
             {
                 importance = (MessageImportance)importanceHolder.IntValue;
             }
             this.ProcessValueChanged<int>(Message.PR_IMPORTANCE, (int)importance, actionMin.Checked ? (int)MessageImportance.Low : (int)MessageImportance.Medium);
         }

        private void _ActionPriorityMax_Perform()
        {
            // Работа с кнопками меню
            Dravodor.FUIS.Action actionMax = _FindFUISActionByName(ActionPriorityMaxName);
            Dravodor.FUIS.Action actionMin = _FindFUISActionByName(ActionPriorityMinName);
            if (actionMax == null || actionMin == null)
            {
                return;
            }

            //Высчитываем состав кнопок
            actionMax.Checked = !actionMax.Checked;
            // Mirror of the Low toggle. Checking High unchecks Low, and unchecking it stores
            // Medium, with the previous stored importance (Medium if absent) passed as the old
            // value.
            if (actionMax.Checked)
            {
                actionMin.Checked = false;
            }

            IObjectPropertyHolder importanceHolder = ObjectHolder[Message.PR_IMPORTANCE];
            MessageImportance importance = MessageImportance.Medium;
            if (importanceHolder.Exists)
            {
                importance = (MessageImportance)importanceHolder.IntValue;
            }
            this.ProcessValueChanged<int>(Message.PR_IMPORTANCE, (int)importance, actionMax.Checked ? (int)MessageImportance.High : (int)MessageImportance.Medium);
        }

        /// <summary>
        /// Sets the two checks from an importance. Values other than Low, High and Medium leave
        /// both actions as they were, and a missing action is skipped.
        /// </summary>
        protected override void _UpdateImportanceButtonsState(MessageImportance importance)
        {
            // Работа с кнопками меню
            Dravodor.FUIS.Action actionMax = _FindFUISActionByName(ActionPriorityMaxName);
            Dravodor.FUIS.Action actionMin = _FindFUISActionByName(ActionPriorityMinName);
            switch (importance)
            {
                default:
                    break;
                case MessageImportance.Low:
                    {
                        if(actionMax != null)
                        {
                            actionMax.Checked = false;
                        }
                        if(actionMin != null)
                        {
                            actionMin.Checked = true;
                        }
                        break;
                    }
                case MessageImportance.High:
                    {
                        if(actionMax != null)
                        {
                            actionMax.Checked = true;
                        }
                        if (actionMin != null)
                        {
                            actionMin.Checked = false;
                        }
                        break;
                    }
                case MessageImportance.Medium:
                    {
                        if (actionMax != null)
                        {
                            actionMax.Checked = false;
                        }
                        if (actionMin != null)
                        {
                            actionMin.Checked = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Обработка команды на резолв
        /// </summary>
        private void _ActionResolve_Perform()
        {
            // Resolves recipient names under a wait cursor. Any error is shown in the exception
            // form rather than passed on to the caller.
            try
            {
                using (new SystemWaitCursor())
                {
                    MailContainer.ResolveRecipients(false);
                }
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, this.MessageBoxCaption);
            }
        }

        /// <summary>
        /// Hook for derived forms. It is called on every failed send path (failed save, failed
        /// resolve, cancelled send, any other exception), but not after a BeforeSend cancel or a
        /// declined empty subject.
        /// </summary>
        protected virtual void FailedToSendMessage()
        { 
        }


        protected virtual void ExpandDistributionGroupsAndUnionRecpipent(out AddressDescription2[] to, out AddressDescription2[] copy, out AddressDescription2[] bCopy)
        {
            // Each field's items are reduced to their AddressDescription2 tags and handed to
            // RecipientHelper with the session; the three results come back separately for To, Cc
            // and Bcc.
            to = Dravodor.JalmeZo.Messaging.Plugin.Recipient.RecipientHelper.ExpandDistributionGroupsAndUnionRecpipent(ObjectHolder.Session, _GetAddressDescription2(MailContainer.RecipientListControlTo.RichTextBox.Items));
            copy = Dravodor.JalmeZo.Messaging.Plugin.Recipient.RecipientHelper.ExpandDistributionGroupsAndUnionRecpipent(ObjectHolder.Session, _GetAddressDescription2(MailContainer.RecipientListControlCopy.RichTextBox.Items));
            bCopy = Dravodor.JalmeZo.Messaging.Plugin.Recipient.RecipientHelper.ExpandDistributionGroupsAndUnionRecpipent(ObjectHolder.Session, _GetAddressDescription2(MailContainer.RecipientListControlBlindCopy.RichTextBox.Items));
        }

        protected virtual void ReplaceRecipients(AddressDescription2[] to, AddressDescription2[] copy, AddressDescription2[] bCopy)
        {
            // A null array for a field leaves that field empty, because _ReplaceRecipientList
            // clears first.
            _ReplaceRecipientList(MailContainer.RecipientListControlTo, to);
            _ReplaceRecipientList(MailContainer.RecipientListControlCopy, copy);
            _ReplaceRecipientList(MailContainer.RecipientListControlBlindCopy, bCopy);
        }

        /// <summary>
        /// Steps run in a fixed order: BeforeSend may cancel, recipients are resolved and expanded
        /// unless _AlreadyExpandedAndReplaced is set, empty recipients abort, an empty subject asks
        /// for confirmation, and only then is the object saved and sent.
        /// </summary>
        protected virtual void SendingMessagePerform()
        {
            try
            {
                System.ComponentModel.CancelEventArgs beforSendArgs = new System.ComponentModel.CancelEventArgs();
                if (BeforeSend != null)
                {
                    BeforeSend(this, beforSendArgs);
                }
                if (beforSendArgs.Cancel)
                {
                    return;
                }

                // Unresolved names raise ResolveFailedException, which is caught below and calls
                // FailedToSendMessage without showing an error dialog.
                if (!_AlreadyExpandedAndReplaced && !MailContainer.ResolveRecipients(false))
                {
                    throw new ResolveFailedException(Resource.ResolveFailed);
                }

                AddressDescription2[] to = null;
                AddressDescription2[] copy = null;
                AddressDescription2[] bCopy = null;
                if (!_AlreadyExpandedAndReplaced)
                {
                    ExpandDistributionGroupsAndUnionRecpipent(out to, out copy, out bCopy);
                }

                // Two cases are told apart here. If all three fields are empty, nothing was
                // entered. If items exist but expansion produced nobody, the distribution groups
                // had no members; already expanded and replaced items are the recipients.
                if ((to == null || to.Length == 0) && (copy == null || copy.Length == 0) && (bCopy == null || bCopy.Length == 0))
                {
                    if(MailContainer.RecipientListControlTo.RichTextBox.Items.Count == 0
                        && MailContainer.RecipientListControlCopy.RichTextBox.Items.Count == 0
                        && MailContainer.RecipientListControlBlindCopy.RichTextBox.Items.Count == 0)
                    {
                        // Examples: no items in any field throws NoRecipients. Items whose groups
                        // expand to nobody throw NoUsersInDistributionGroups. With
                        // _AlreadyExpandedAndReplaced set the arrays stay null, so any items let
                        // sending go on.
                        throw new InvalidOperationException(Resource.NoRecipients);
                    }
                    if (!_AlreadyExpandedAndReplaced)
                    {
                        throw new InvalidOperationException(Resource.NoUsersInDistributionGroups);
                    }
                }

                // A null or empty subject asks Yes/No. Any answer but Yes stops without calling
                // FailedToSendMessage.
                if (String.IsNullOrEmpty(this.Subject))
                {
                    if (MessageBox.Show(Resource.SubjectEmpty, this.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                using (new SystemWaitCursor())
                {
                    // Saving through the object site must succeed before sending; a failed save
                    // stops here and calls the failure hook.
                    if (base.ObjectSite.SaveObject() == ActionStatus.Failed)
                    {
                        FailedToSendMessage();
                        return;
                    }
                    // SendMail submits the saved holder. An exception from it reaches the general
                    // catch, which shows the error and calls FailedToSendMessage.
                    BaseMessagingHelper.SendMail(ObjectHolder);
                    if (AfterSend != null)
                    {
                        AfterSend(this, EventArgs.Empty);
                    }

                    IDefaultWindowForm form = this.ViewSite.ContextForm as IDefaultWindowForm;
                    // The form becomes read-only before the host is asked to close. If the host
                    // refuses or is not an IDefaultWindowForm, the message stays open in read-only
                    // mode.
                    ReadOnly = true;

                    if (form != null && form.QueryShutdown(ShutdownMode.QuerySaveChanges) == ShutdownStatus.Done)
                        form.Shutdown();
                }
            }
            catch (ResolveFailedException)
            {
                FailedToSendMessage();
            }
            catch (Exceptions.MessageSendingCancelException)
            {
                // A send cancellation stays silent: no dialog is shown, only FailedToSendMessage
                // runs.
                FailedToSendMessage();
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, this.MessageBoxCaption);
                FailedToSendMessage();
            }
        }

        private void _ReplaceRecipientList(IRecipientListControl recipientListControl, AddressDescription2[] address)
        {
            // Clears first, so a null array empties the field. Each address becomes a new
            // underlined item.
            recipientListControl.RichTextBox.Items.Clear();
            if (address == null)
            {
                return;
            }
            foreach (AddressDescription2 add2 in address)
            {
                recipientListControl.RichTextBox.Items.Add(new MailTextBox.RichEditItem { Tag = add2, IsUnderlined = true });
            }
        }

        /// <summary>
        /// Items whose tag is not an AddressDescription2 are skipped. A null or empty list gives an
        /// empty array, never null.
        /// </summary>
        private AddressDescription2[] _GetAddressDescription2(IList<MailTextBox.RichEditItem> list)
        {
            if (list == null || list.Count == 0)
            {
                return new AddressDescription2[0];
            }
            List<AddressDescription2> tmp = new List<AddressDescription2>();
            foreach (MailTextBox.RichEditItem item in list)
            {
                AddressDescription2 add2 = item.Tag as AddressDescription2;
                if (add2 == null)
                {
                    continue;
                }
                tmp.Add(add2);
            }
            return tmp.ToArray();
        }

        private void ExpandDistributionGroupsWithClear(MailTextBox.IRichTextBox richTextBox)
        {
            // Expands groups in the box, then clears the container's list of distribution lists.
            ExpandDistributionGroups(richTextBox);
            MailContainer.ClearDistributionListsList();
        }

        /// <summary>
        /// Collects items of type MAPIPDL (case-sensitive), expands each through the container,
        /// then recurses so groups found inside expanded groups are expanded too. Recursion ends
        /// only when a pass finds no MAPIPDL item. For example, a group holding a subgroup takes
        /// two expanding passes plus a final empty pass.
        /// </summary>
        private void ExpandDistributionGroups(MailTextBox.IRichTextBox richTextBox)
        {
            if (richTextBox.Items.Count < 1)
            {
                return;
            }
            List<AddressDescription2> tmp = null;
            foreach (MailTextBox.RichEditItem item in richTextBox.Items)
            {
                AddressDescription2 add = item.Tag as AddressDescription2;
                if (add != null && String.Compare(add.Type, "MAPIPDL") == 0)
                {
                    if (tmp == null)
                    {
                        tmp = new List<AddressDescription2>();
                    }
                    tmp.Add(add);
                }
            }
            if (tmp == null)
            {
                return;
            }
            foreach (AddressDescription2 item in tmp)
            {
                MailContainer.ExpandDistributionList(item, richTextBox);
            }
            ExpandDistributionGroups(richTextBox);
        }

        /// <summary>
        /// Обработка показа/скрытия поля ОТ
        /// </summary>
        private void _ActionToolStripButtonShowFrom_Peform()
        {
            // The action check and the field visibility are each flipped on their own. The field's
            // new visibility is then stored as ShowFromControl and saved at once.
            Dravodor.FUIS.Action action = _FindFUISActionByName(ActionFromName);
            if (action != null)
            {
                action.Checked = !action.Checked;
            }

            MailContainer.RecipientListControlFrom.Control.Visible = !MailContainer.RecipientListControlFrom.Control.Visible;

            _MailUserSettingsHelper.MailSettings.ShowFromControl = this.MailContainer.RecipientListControlFrom.Control.Visible;
            _MailUserSettingsHelper.SaveSettings();
        }

        /// <summary>
        /// Обработчик Показа/сокрытия BCC-поля
        /// </summary>
        private void _ActionToolStripButtonShowBC_Perform()
        {
            // Same as the From toggle for the BCC field: flip the action, flip the field, then
            // store and save ShowBCopyControl from the field's new visibility.
            Dravodor.FUIS.Action action = _FindFUISActionByName(ActionBCCName);
            if (action != null)
            {
                action.Checked = !action.Checked;
            }

            MailContainer.RecipientListControlBlindCopy.Control.Visible = !MailContainer.RecipientListControlBlindCopy.Control.Visible;
            _MailUserSettingsHelper.MailSettings.ShowBCopyControl = this.MailContainer.RecipientListControlBlindCopy.Control.Visible;
            _MailUserSettingsHelper.SaveSettings();
        }
	}
}
