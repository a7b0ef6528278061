/*
 * Adds an "email to user" command to a sibling contacts container view and opens a new outgoing
 * message addressed to the contact selected there. Init finds that sibling, the first other
 * container form whose container attribute is MessagesFolder PR_CONTAINER_CONTENTS, and subscribes
 * to its selection changes. LoadObject then appends the action to the sibling's action manager in
 * a hidden state. Each selection change shows the action only for a single selected object in one
 * of four address-like categories. ActionPerform builds the message in the Outbox from the
 * selection's addresses, and Shutdown removes the action and the subscription before the base
 * shutdown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.FUIS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Address;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.DistributionLists;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using Dravodor.JalmeZo.Messaging.Plugin.Recipient;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using System.Linq;

namespace Dravodor.JalmeZo.Messaging.Plugin.ContactsContainer
{
    public class ContactsContainerInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// ActionEmailToUserName is built from this type's full name, and
        /// ContactsContainerInplaceFormInfo registers the action under the same constant, so both
        /// sides always agree on the key.
        /// </summary>
        public static String UniqueName = typeof(ContactsContainerInplaceForm).FullName;
        public static String ActionEmailToUserName = UniqueName + ".ActionEmailToUser";
        /// <summary>
        /// One of the four category OIDs tested in InternalUpdateActionsButtons when deciding
        /// whether the action is visible.
        /// </summary>
        private static OID _GALVINOR_ADDRESS = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F9366ED2E6114633B29EC996103E87E4");
        /// <summary>
        /// The sibling view that hosts the action; when it is null the form does nothing beyond the
        /// base behaviour, and Shutdown sets it back to null.
        /// </summary>
        private IInplaceFormView _ContactsForm;

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        /// <summary>
        /// Returns null, so this form contributes no control of its own and only acts through the
        /// sibling view.
        /// </summary>
        public override Control Control
        {
            get
            {
                return null;
            }
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            // The base initialisation runs before the sibling lookup, which reads
            // InplaceFormCollectionContainer.
            base.Init(objectHolder, objectSite, creation);

            _InitializeContactForms();
        }

        /// <summary>
        /// When no sibling is found, or its form is not a container form, no selection handler is
        /// attached and the action's visibility is never refreshed.
        /// </summary>
        private void _InitializeContactForms()
        {
            _ContactsForm = FindContactsForm();
            if (_ContactsForm == null)
                return;
            
            IObjectContainerInplaceForm form = _ContactsForm.InplaceForm as IObjectContainerInplaceForm;
            if (form == null)
                return;

            form.ObjectContainerView.SelectionChanged += new EventHandler(ObjectContainerView_SelectionChanged);
        }

        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            InternalUpdateActionsButtons();
        }

        /// <summary>
        /// The action is visible only when exactly one row is selected and that object belongs to
        /// the MailUser, CategoryDistributionEDMSGroup, DistributionList or _GALVINOR_ADDRESS
        /// category; for example, selecting two rows gives a count of 2, so the flag stays false
        /// and the action is hidden.
        /// </summary>
        protected void InternalUpdateActionsButtons()
        {
            IAction emailToUser = _FindActionByName(ActionEmailToUserName);

            if (_ContactsForm == null)
            {
                if (emailToUser != null)
                    emailToUser.Visible = false;
                return;
            }

            IObjectContainerInplaceForm form = _ContactsForm.InplaceForm as IObjectContainerInplaceForm;
            if (form == null)
            {
                if (emailToUser != null)
                    emailToUser.Visible = false;
                return;
            }

            Boolean emailToUserVisible = false;
            if (form.ObjectContainerView.Selection.GetSelectedRowCount() == 1)
            {
                OID oid = form.ObjectContainerView.Selection.GetObjectOID(form.ObjectContainerView.Selection.GetFirstSelectedIndex());
                // The chained || stops at the first category that matches, so later category
                // checks are skipped.
                emailToUserVisible =
                    ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(oid, MailUser.Category.OID) || 
                    ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(oid, CategoryDistributionEDMSGroup) ||
                    ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(oid, DistributionList.CategoryOID) ||
                    ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(oid, _GALVINOR_ADDRESS);
            }
                
            if (emailToUser != null)
                emailToUser.Visible = emailToUserVisible;
        }

        /// <summary>
        /// Looks the action up as an IAction through GetActionManager, so it returns null whenever
        /// the sibling, its form or its manager is missing.
        /// </summary>
        private JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(String name)
        {
            ActionManager actionManager = GetActionManager();
            if (actionManager == null)
                return null;

            return actionManager.FindAction(name);
        }

        /// <summary>
        /// Takes the manager as an argument, so callers choose which manager is searched.
        /// </summary>
        private FUIS.Action _FindFUISActionByName(ActionManager actionManager, String name)
        {
            if (actionManager == null)
                return null;
            return actionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Installation happens after the base load and only when Init found a sibling view.
        /// </summary>
        public override void LoadObject(IObjectHolder loadedObject,
            IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            if (_ContactsForm == null)
                return;

            InstallCommandsInToolbar();
        }

        /// <summary>
        /// Walks the sibling views and skips this form and any that are not container forms. A view
        /// matches when its container attribute tag equals PR_CONTAINER_CONTENTS; when the form has
        /// no attribute yet, the tag is read from the view's IInplaceContainerInfo instead. The
        /// first match wins, and null means none matched. Because the method is virtual, a derived
        /// class can replace the lookup.
        /// </summary>
        protected virtual IInplaceFormView FindContactsForm()
        {
            foreach (IInplaceFormView inplaceForm in InplaceFormCollectionContainer)
            {
                IObjectContainerInplaceForm form = inplaceForm.InplaceForm as IObjectContainerInplaceForm;
                if (form == null || form == this)
                    continue;

                if (form.ContainerAttribute != null)
                {
                    if (form.ContainerAttribute.Tag.IsEquals(MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag))
                        return inplaceForm;
                }
                else
                {
                    IInplaceContainerInfo formInfo = inplaceForm.FormInfo as IInplaceContainerInfo;
                    if (formInfo == null)
                        continue;
                    if (formInfo.ContainerAttribute.Tag.IsEquals(MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag))
                        return inplaceForm;
                }
            }
            return null;
        }

        private void InstallCommandsInToolbar()
        {
            ActionManager actionManager = GetActionManager();
            if (actionManager == null)
                return;

            FUIS.Action emailToUser = _FindFUISActionByName(_ActionManager, ActionEmailToUserName);
            if (emailToUser == null)
                return;
            
            // The action is appended hidden, so it stays invisible until a selection change passes
            // the single-row category test.
            emailToUser.Visible = false;
            actionManager.AppendAction(emailToUser);            
        }

        /// <summary>
        /// Follows _ContactsForm to its InplaceForm and then to its ActionManager cast to the
        /// concrete type, returning null at the first missing link.
        /// </summary>
        private ActionManager GetActionManager()
        {
            if (_ContactsForm == null)
                return null;
            IObjectContainerInplaceForm form = _ContactsForm.InplaceForm as IObjectContainerInplaceForm;
            if (form == null)
                return null;
            ActionManager actionManager = form.ActionManager as ActionManager;
            if (actionManager == null)
                return null;
            return actionManager;
        }

        /// <summary>
        /// Collects addresses first, and returns without opening any form when there are none, for
        /// example after the chooser is cancelled. It throws InvalidOperationException when the
        /// outbound message category cannot be resolved, then creates the message under the
        /// logged-in user's Outbox with To recipients and shows it modally.
        /// </summary>
        private void _ActionEmailToUser_Perform()
        {
            AddressDescription2[] addressDescriptions = GetSelectedAddressDescription();

            if (addressDescriptions == null || addressDescriptions.Length == 0)
            {
                return;
            }

            ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.GetCategories(
                new OID[] { OutboundMessage.CategoryOID });
            if (categories == null || categories.Length == 0 || categories[0] == null)
                throw new InvalidOperationException("Outbound message category not found!");
            ICategoryDescriptionHolder category = categories[0];

            IAttributeDescriptionHolder attribute = ObjectHolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS];

            IJalmeZoSession session;
            // The session returned here is used both to locate the Outbox and to expand
            // distribution lists below.
            SendRepresentingHelper.GetLoggedInUserSessionAndFormManager(ObjectHolder, ViewSite, out session);

            OID outboundFolder = session.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
            
            // The Outbox holder and the message form are both disposed once the modal dialog
            // closes.
            using (IObjectHolder outbound = session.OpenObject(outboundFolder))
            {
                IObjectHolder messageHolder;
                // The new message uses this object's PR_CONTAINER_CONTENTS attribute and the
                // outbound message category; messageHolder receives the object that recipients are
                // added to.
                using (IWindowForm form = FormManager.CreateNewForm(
                    outbound, attribute, category, this, false, out messageHolder))
                {
                    if (form == null)
                        return;

                    foreach (AddressDescription2 addressDescription in addressDescriptions)
                    {
                        // An entry typed "MAPIPDL" is passed to DistributionListHelper.Expand, and
                        // each returned address becomes its own To recipient; an empty expansion
                        // adds nothing for that entry.
                        if (addressDescription.Type == "MAPIPDL")
                        {
                            AddressDescription2[] inner = DistributionListHelper.Expand(session.Session, new AddressDescription2[] { addressDescription });
                            if (inner == null || inner.Length == 0)
                                continue;
                            for (int i = 0; i < inner.Length; i++)
                            {
                                RecipientHelper.CreateRecipient(messageHolder, RecipientType.To, inner[i]);
                            }
                        }
                        else
                        {
                            RecipientHelper.CreateRecipient(messageHolder, RecipientType.To, addressDescription);
                        }
                    }

                    // All recipients are added before the form is centred on its parent and shown
                    // modally.
                    form.Form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowModal();
                }
            }

        }
        
        /// <summary>
        /// Uses only the first selected row and loads its Address0 to Address3 slots, keeping the
        /// ones that are not null. With more than one address, an AddressChooseForm lists each one
        /// under DisplayName[0]: OK returns the chosen addresses, and anything else returns an
        /// empty array. With zero or one address, that list is returned directly, so an object with
        /// one address skips the dialog.
        /// </summary>
        private AddressDescription2[] GetSelectedAddressDescription()
        {
            IObjectContainerInplaceForm form = _ContactsForm.InplaceForm as IObjectContainerInplaceForm;
            if (form == null)
                return new AddressDescription2[]{};

            Int32 selectedIndex = form.ObjectContainerView.Selection.GetFirstSelectedIndex();
            // An index of -1 means nothing is selected, and the empty array makes the caller stop.
            if (selectedIndex == -1)
                return new AddressDescription2[]{};

            OID selection = form.ObjectContainerView.Selection.GetObjectOID(selectedIndex);

            MailAddressesHelper helper = new MailAddressesHelper(ObjectHolder.Session.Session);
            helper.Load(new OID[] {selection });

            List<AddressDescription2> result = new List<AddressDescription2>();
            List<AddressDescription2> addresses = new List<AddressDescription2>();

            // The helper was loaded with one OID, so index 0 of each address array refers to that
            // object.
            if (helper.Address0[0] != null)
                addresses.Add(helper.Address0[0]);
            if (helper.Address1[0] != null)
                addresses.Add(helper.Address1[0]);
            if (helper.Address2[0] != null)
                addresses.Add(helper.Address2[0]);
            if (helper.Address3[0] != null)
                addresses.Add(helper.Address3[0]);

            if (addresses.Count > 1)
            {
                using (AddressChooseForm dialog = new AddressChooseForm())
                {
                    dialog.Initialize(addresses.Select(address => new AddressInformation()
                    {
                        Name = helper.DisplayName[0],
                        Address = address
                    }).ToArray());
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        AddressDescription2[] selectedAddressInformations = dialog.SelectedAddressInformations;
                        if (selectedAddressInformations.Length > 0)
                            result.AddRange(selectedAddressInformations);
                    }
                }
            }
            else
            {
                result.AddRange(addresses);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Removes the action and then unsubscribes, before the base shutdown. The new EventHandler
        /// built over the same method and target compares equal to the one added in Init, so the -=
        /// removes that subscription.
        /// </summary>
        public override void Shutdown()
        {
            ActionManager actionManager = GetActionManager();
            if (actionManager != null)
            {
                FUIS.Action emailToUser = _FindFUISActionByName(actionManager, ActionEmailToUserName);
                if (emailToUser != null)
                    actionManager.RemoveAction(emailToUser);
            }
            
            if (_ContactsForm != null)
            {
                IObjectContainerInplaceForm form = _ContactsForm.InplaceForm as IObjectContainerInplaceForm;
                if (form != null)
                {
                    form.ObjectContainerView.SelectionChanged
                        -= new EventHandler(ObjectContainerView_SelectionChanged);
                }
                _ContactsForm = null;
            }
            base.Shutdown();
        }

        /// <summary>
        /// The base class handles the name first; only the email action name is handled here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionEmailToUserName)
            {
                _ActionEmailToUser_Perform();
                return;
            }

        }
        /// <summary>
        /// Instance field holding the category OID tested together with the other three in
        /// InternalUpdateActionsButtons.
        /// </summary>
        private OID CategoryDistributionEDMSGroup = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004965CE00B9254467DA7CD989FE6875E15");
    }
}
