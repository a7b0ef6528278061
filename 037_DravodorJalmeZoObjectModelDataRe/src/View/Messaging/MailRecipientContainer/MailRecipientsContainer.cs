/*
 * Holds five recipient boxes (From, on-behalf, To, Cc, Bcc) for a message object and moves
 * addresses between them, the stored recipient table and the message properties. ActivateRoutine
 * loads the table and sender data into the boxes and then subscribes to their events; Shutdown
 * unsubscribes and clears them. One context menu, addressed by item position, runs clipboard
 * actions, distribution-list expansion, the properties form and the new-contact form for the last
 * right-clicked box and item. The address book opens in a modal form, and its accept handler
 * copies that form's boxes back here. SaveRoutine resolves recipients, expands distribution lists,
 * merges duplicate addresses and writes the changed fields back to the object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.SuggestedContacts;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using DS;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
    /// <summary>
    /// Контрол для работы с группой контролов, принимающих адреса адресатов писма.
    /// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.ToolboxItem(false)]
    public class MailRecipientsContainer : ObjectModel.DataRepresentation.View.BasePropertiesControl, IMailRecipientsContainer, ObjectModel.DataRepresentation.IPersistObject
    {
        #region Fields
        /// <summary>
        /// Backing value for ReadOnly. The setter copies it to the To, Cc, Bcc and From boxes.
        /// </summary>
        private bool _ReadOnly;

        /// <summary>
        /// Autocompletion caches keyed by the acting user's OID. The field is static, so all
        /// containers in the process share one cache per user, and _PopulateAutocompletion builds a
        /// cache only on the first activation for that user.
        /// </summary>
        private static readonly Dictionary<DS.OID, SuggestedContactsCache> _SuggestedContactsCache = new Dictionary<DS.OID, SuggestedContactsCache>();
        /// <summary>
        /// Maps each MailField to its box. The constructor fills it for all five fields, and
        /// GetRecipientControl reads it.
        /// </summary>
        private readonly Dictionary<MailField, IRecipientListControl> _MailFieldToControls = new Dictionary<MailField, IRecipientListControl>();
        /// <summary>
        /// Контекстное меню.
        /// </summary>
        private readonly ContextMenuStrip _Menu;
        /// <summary>
        /// Выбранный элемент
        /// </summary>
        private RichEditItem _SelectedItem;
        /// <summary>
        /// Винформа адресной книги.
        /// </summary>
        private IWindowForm _WindowForm;
        /// <summary>
        /// The box that raised the last right-click. The clipboard and distribution-list menu
        /// handlers act on this box. It is null when the sender was not an IRichTextBox.
        /// </summary>
        private IRichTextBox _RichTextBox;
        /// <summary>
        /// Set when the address book accepts a selection. It makes SaveRoutine write every field,
        /// and SaveCompleted and Shutdown clear it.
        /// </summary>
        private bool _Dirty;
        /// <summary>
        /// Класс для работы с предложенными контактами.
        /// </summary>
        private SuggestedContactsHelper _SuggestedContactsHelper;
        /// <summary>
        /// The address book view found inside the form that _ShowAddressBook opens. The accept
        /// handler reads its boxes.
        /// </summary>
        private IAddressBookView _AddressBookView;
        /// <summary>
        /// OIDs of distribution lists already expanded in the current pass, compared with the OID
        /// equality comparer. When Add returns false, a second copy of the same list in one box is
        /// dropped instead of expanded again. ClearDistributionListsList empties the set after each
        /// menu action.
        /// </summary>
        private HashSet<DS.OID> _ExpandedDistributionList = new HashSet<DS.OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        #region Helpers
        /// <summary>
        /// Класс для работы с таблицами получателей.
        /// </summary>
        private PersistRecipientTable _PersistRecipientTable = new PersistRecipientTable();
        /// <summary>
        /// True while the address book is open to pick the sender. addressBookView_AcceptClick then
        /// fills From instead of the three recipient fields.
        /// </summary>
        private bool _IsSelectingFrom;
        #endregion Helpers
        /// <summary>
        /// Maps display text to addresses for autocompletion. _PopulateAutocompletion replaces it
        /// with the per-user cache's dictionary, so anything added through AutoCompletionSource
        /// lands in that shared cache.
        /// </summary>
        protected Dictionary<string, AddressDescription2> _AutoComplitonSource = new Dictionary<string, AddressDescription2>();
        /// <summary>
        /// The To, Cc or Bcc box that last got focus through Enter. _ShowAddressBook selects the
        /// matching field inside the address book view.
        /// </summary>
        private IRecipientListControl _SelectedRecipientControl;
        private System.ComponentModel.IContainer components;
        private RecipientListControl _RecipientControlFrom;
        private RecipientListControl _RecipientControlTo;
        private RecipientListControl _RecipientControlCopy;
        private RecipientListControl _RecipientControlBCopy;
        private ContextMenuStrip RecipientsContextMenuStrip;
        private RecipientListControl _RecipientControlOnBenaf;
        #endregion Fields

        #region .ctor
        public MailRecipientsContainer()
            : base()
        {
            // The child boxes must exist before the back references and field mapping below are
            // set.
            this.InitializeComponent();
            // Each box gets a back reference to this container.
            this._RecipientControlTo.MailRecipientsContainer = this;
            this._RecipientControlOnBenaf.MailRecipientsContainer = this;
            this._RecipientControlFrom.MailRecipientsContainer = this;
            this._RecipientControlCopy.MailRecipientsContainer = this;
            this._RecipientControlBCopy.MailRecipientsContainer = this;

            // The on-behalf box starts hidden. _ReloadFromField shows it only when the sender and
            // sent-representing addresses differ.
            this._RecipientControlOnBenaf.Visible = false;

            // Each box is told its field and registered in the map, so GetRecipientControl can
            // find any of the five.
            this._RecipientControlOnBenaf.SetMailField(MailField.OnBenaf);
            _MailFieldToControls[MailField.OnBenaf] = this._RecipientControlOnBenaf;
            this._RecipientControlTo.SetMailField(MailField.To);
            _MailFieldToControls[MailField.To] = this._RecipientControlTo;
            this._RecipientControlFrom.SetMailField(MailField.From);
            _MailFieldToControls[MailField.From] = this._RecipientControlFrom;
            this._RecipientControlCopy.SetMailField(MailField.Copy);
            _MailFieldToControls[MailField.Copy] = this._RecipientControlCopy;
            this._RecipientControlBCopy.SetMailField(MailField.BCopy);
            _MailFieldToControls[MailField.BCopy] = this._RecipientControlBCopy;

            // The menu is owned by components, so Dispose releases it. The order of the Add calls
            // fixes the item positions: 0 copy, 1 paste, 2 cut, 3 separator, 4 open list, 5 check
            // and open list, 6 separator, 7 properties, 8 add to contacts. The right-click handler
            // and _AdviseEvents use these indexes, so any reordering here must be matched there.
            this._Menu = new ContextMenuStrip(this.components);
            _Menu.Items.Add(Resource.CopyText, Resource.CopyImage);
            _Menu.Items.Add(Resource.PasteText, Resource.PasteImage);
            _Menu.Items.Add(Resource.CutText, Resource.CutImage);
            _Menu.Items.Add(new ToolStripSeparator());
            _Menu.Items.Add(Resource.OpenDistributionList, Resource.OpenDistributionListImage);
            _Menu.Items.Add(Resource.CheckAndOpenDistributionList, Resource.CheckAndOpenDistributionListImage);
            _Menu.Items.Add(new ToolStripSeparator());
            _Menu.Items.Add(Resource.ShowPropertiesText, Resource.ImageFileOpen);
            _Menu.Items.Add(Resource.AddInContactsText, Resource.ImageAddInContacts);

            // The address book button is enabled by default. Callers can switch it off through
            // EnableShowAddressBook.
            this.AutoSize = true;
            this.EnableShowAddressBook = true;
        }
        #endregion .ctor

        /// <summary>
        /// Sets up and shows the shared menu for the box and item under the right click. It stores
        /// the box in _RichTextBox and the item in _SelectedItem, and the menu click handlers read
        /// both later.
        /// </summary>
        private void RichTextBox_MouseRightButtonDown(object sender, ItemMouseDownEventArgs e)
        {
            _RichTextBox = sender as IRichTextBox;
            // With no item and no box there is nothing to act on, and no menu is shown.
            if (e.Item == null && _RichTextBox == null)
            {
                return;
            }
            // Click on empty space: only paste can be enabled, and only when the clipboard holds
            // text and the box is editable.
            if (e.Item == null && _RichTextBox != null)
            {
                this._Menu.Items[0].Enabled = false;
                this._Menu.Items[1].Enabled = Clipboard.ContainsText() && !_RichTextBox.RichTextBox.ReadOnly;
                this._Menu.Items[2].Enabled = false;
                this._Menu.Items[3].Enabled = false;
                this._Menu.Items[4].Enabled = false;
                this._Menu.Items[5].Enabled = false;
            }
            else if (this._RichTextBox != null)
            {
                // Copy needs selected text. Cut also needs an editable box.
                this._Menu.Items[0].Enabled = !string.IsNullOrEmpty(this._RichTextBox.RichTextBox.SelectedText);
                this._Menu.Items[1].Enabled = Clipboard.ContainsText() && !_RichTextBox.RichTextBox.ReadOnly;
                this._Menu.Items[2].Enabled = !string.IsNullOrEmpty(this._RichTextBox.RichTextBox.SelectedText) && !_RichTextBox.RichTextBox.ReadOnly;

                // The separator and both list entries start enabled. The visibility set below
                // decides whether they appear.
                this._Menu.Items[3].Enabled = this._Menu.Items[4].Enabled = this._Menu.Items[5].Enabled = true;
                var adr = e.Item.Tag as AddressDescription2;
                if (adr == null)
                {
                    // An item without an address description hides the separator and both list
                    // actions.
                    this._Menu.Items[3].Visible = this._Menu.Items[4].Visible = this._Menu.Items[5].Visible = false;
                }
                else
                {
                    // Only items whose type equals "MAPIPDL" in a case-sensitive compare count as
                    // distribution lists. The address goes into the Tag of entries 4 and 5, so
                    // their click handlers know which list to expand.
                    var distributionList = string.Compare("MAPIPDL", adr.Type) == 0;
                    this._Menu.Items[3].Visible = distributionList;
                    this._Menu.Items[4].Visible = distributionList;
                    this._Menu.Items[4].Tag = adr;
                    this._Menu.Items[5].Visible = distributionList;
                    this._Menu.Items[5].Tag = adr;
                }
            }

            // Properties and add-to-contacts need an item under the cursor.
            this._Menu.Items[7].Enabled = this._Menu.Items[8].Enabled = (e.Item != null);

            this._SelectedItem = e.Item;
            // The menu opens at the screen cursor position.
            this._Menu.Show(Control.MousePosition);
        }

        /// <summary>
        /// Lets the user pick members of the list stored in the menu item's Tag, in the last
        /// right-clicked box. It then empties the expanded-lists set so later expansions start
        /// fresh.
        /// </summary>
        private void CheckAndOpenDistributionList_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }
            var adr = item.Tag as AddressDescription2;
            if (adr == null)
            {
                return;
            }
            CheckAndExpandDistributionList(adr, _RichTextBox);
            ClearDistributionListsList();
        }
        /// <summary>
        /// Like the check-and-open handler, but it asks for confirmation in a warning box and
        /// inserts every member without a picker.
        /// </summary>
        private void OpenDistributionList_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }
            var adr = item.Tag as AddressDescription2;
            if (adr == null)
            {
                return;
            }
            // Any answer other than OK leaves the box unchanged.
            if (MessageBox.Show(Resource.OpenDistributionListText, Resource.OpenDistributionListCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            ExpandDistributionList(adr, _RichTextBox);
            ClearDistributionListsList();
        }

        /// <summary>
        /// Проверяет и открывате переданный список рассылки.
        /// </summary>
        /// <param name="distributionList">Список рассылки.</param>
        /// <param name="richTextBox">Обработчик.</param>
        public void CheckAndExpandDistributionList(AddressDescription2 distributionList, IRichTextBox richTextBox)
        {
            // The box is rebuilt from this list. Items other than the given list are copied over,
            // and the list item is replaced by the members the user checks.
            var items = new List<RichEditItem>();

            // Typed text is moved into Items first so it survives the rebuild. Painting stays
            // suspended until the finally block.
            richTextBox.SyncTextToItems();
            richTextBox.Suspend();
            try
            {
                foreach (var item in richTextBox.Items)
                {
                    var adr = item.Tag as AddressDescription2;
                    if (adr != null && adr.Equals(distributionList))
                    {
                        // Only the first occurrence of this list's OID is expanded. A later
                        // occurrence fails Add and is dropped without adding members.
                        if (_ExpandedDistributionList.Add(distributionList.ObjectOID))
                        {
                            // Loads the list's members from the server through the current
                            // session.
                            var distrListHelper = new ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper(ObjectHolder.Session.Session);
                            distrListHelper.Load(distributionList.ObjectOID);
                            var distrListMembers = new List<AddressDescription2>();
                            foreach (var member in distrListHelper.Members)
                            {
                                var memberWasFounded = false;
                                foreach (var existMember in richTextBox.Items)
                                {
                                    var foundedMember = existMember.Tag as AddressDescription;
                                    if (foundedMember != null && String.Compare(foundedMember.Address, member.Address, true) == 0 && !(String.Compare(foundedMember.Type, "MAPIPDL") == 0 || String.Compare(member.Type, "MAPIPDL") == 0))
                                    {
                                        memberWasFounded = true;
                                        break;
                                    }
                                }
                                if (!memberWasFounded)
                                {
                                    distrListMembers.Add(member);
                                }
                            }

                            //Проверим, имеются ли адресаты  в объекте рассылки.
                            if (distrListMembers.Count > 0)
                            {
                                // The picker shows only the remaining members. If all members are
                                // already in the box, no dialog appears and the list item is
                                // simply dropped.
                                using (var form = new SelectRecipientsForm(distrListMembers.ToArray()))
                                {
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var addressDouble = form.CheckedAddress;
                                        // With nothing checked, continue moves to the next box
                                        // item, so the list item is removed and nothing takes its
                                        // place.
                                        if (addressDouble == null || addressDouble.Length == 0)
                                        {
                                            continue;
                                        }
                                        for (var i = 0; i < addressDouble.Length; i++)
                                        {
                                            // Each checked member becomes an underlined item where
                                            // the list stood.
                                            items.Add(new RichEditItem
                                            {
                                                IsUnderlined = true,
                                                Tag = addressDouble[i]
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // Cancel returns before the rebuild, so the box keeps its
                                        // items. The finally block still resumes painting.
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        items.Add(item);
                    }
                }
                // Both the item list and the raw text are cleared before refilling, so no leftover
                // text stays in the box.
                richTextBox.Items.Clear();
                richTextBox.RichTextBox.Clear();
                foreach (var item in items)
                {
                    richTextBox.Items.Add(item);
                }
            }
            finally
            {
                richTextBox.Resume();
            }
        }
        /// <summary>
        /// Replaces the given distribution list in the box with all of its members. It uses the
        /// same scan, once-per-pass guard, duplicate check and rebuild as
        /// CheckAndExpandDistributionList, without a picker dialog.
        /// </summary>
        public void ExpandDistributionList(AddressDescription2 distributionList, IRichTextBox richTextBox)
        {
            var items = new List<RichEditItem>();

            richTextBox.SyncTextToItems();
            richTextBox.Suspend();
            try
            {
                foreach (var item in richTextBox.Items)
                {
                    var adr = item.Tag as AddressDescription2;
                    if (adr != null && adr.Equals(distributionList))
                    {
                        if (_ExpandedDistributionList.Add(distributionList.ObjectOID))
                        {
                            var distrListHelper = new ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper(ObjectHolder.Session.Session);
                            distrListHelper.Load(distributionList.ObjectOID);
                            foreach (var member in distrListHelper.Members)
                            {
                                // A member is a duplicate when an existing entry has the same
                                // address ignoring case and neither side is of type MAPIPDL.
                                var memberWasFounded = false;
                                foreach (var existMember in richTextBox.Items)
                                {
                                    var foundedMember = existMember.Tag as AddressDescription;
                                    if (foundedMember != null && String.Compare(foundedMember.Address, member.Address, true) == 0 && !(String.Compare(foundedMember.Type, "MAPIPDL") == 0 || String.Compare(member.Type, "MAPIPDL") == 0))
                                    {
                                        memberWasFounded = true;
                                        break;
                                    }
                                }
                                if (!memberWasFounded)
                                {
                                    items.Add(new RichEditItem
                                    {
                                        IsUnderlined = true,
                                        Tag = member
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        items.Add(item);
                    }
                }
                // Refills the box from the collected list, so the members take the position the
                // list item had.
                richTextBox.Items.Clear();
                richTextBox.RichTextBox.Clear();
                foreach (var item in items)
                {
                    richTextBox.Items.Add(item);
                }
            }
            finally
            {
                richTextBox.Resume();
            }
        }

        /// <summary>
        /// Acts on the item stored by the last right-click. ShowPropertiesForm returns at once when
        /// that item is null.
        /// </summary>
        private void PropertiesMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowPropertiesForm(_SelectedItem);
        }

        /// <summary>
        /// Copy, paste and cut act on the last right-clicked box. Each does nothing when no box was
        /// recorded.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            if (_RichTextBox == null)
            {
                return;
            }
            this._RichTextBox.CopyToClipboard();
        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            if (_RichTextBox == null)
            {
                return;
            }
            this._RichTextBox.PasteFromClipBoard();
        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            if (_RichTextBox == null)
            {
                return;
            }
            this._RichTextBox.Cut();
        }

        /// <summary>
        /// Double-clicking an item in any of the five boxes opens the same properties view as the
        /// menu entry.
        /// </summary>
        private void RichTextBox_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            ShowPropertiesForm(e.Item);
        }

        /// <summary>
        /// Opens a properties view for an item's address. Without an object OID, a simple form
        /// shows the name, address and type. With an OID, the object's category decides which form
        /// opens.
        /// </summary>
        public void ShowPropertiesForm(RichEditItem item)
        {
            // Null items and items without an address description are ignored.
            if (item == null)
            {
                return;
            }
            var fadr = item.Tag as AddressDescription2;
            if (fadr == null)
            {
                return;
            }
            // The address is not tied to a stored object, for example when it was typed by hand,
            // so only the simple form is shown.
            if (fadr.ObjectOID.IsEmptyOrUnspecified())
            {
                using (var propertiesForm = new OneOfAddressPropertiesForm(fadr.Name, fadr.Address, fadr.Type) { StartPosition = FormStartPosition.CenterParent })
                {
                    propertiesForm.ShowDialog(this);
                }
                return;
            }

            using (new SystemWaitCursor())
            {
                if (fadr.ObjectOID.IsEmptyOrUnspecified())
                {
                    return;
                }
                // The object is opened to read its category, and the holder is disposed
                // afterwards.
                using (var objHolder = Session.OpenObject(fadr.ObjectOID))
                {
                    // объект категории "Группа рассылки"
                    if (objHolder.Category.IsOrInheritedFrom(ApplicationServer.Messaging.Schema.DistributionList.CategoryOID))
                    {
                        // A distribution list gets its category's window form. The form is sited,
                        // loaded with the object and shown modally.
                        using (var form = (IWindowForm)((IInfoManagerSupport)objHolder.Category).FormInfoManager.OpenForm(FormContext.Window, null))
                        {
                            // Returns quietly when no form is produced or the form cannot load
                            // objects.
                            if (form == null)
                            {
                                return;
                            }
                            var formSite = form as IPersistObject;
                            if (formSite == null)
                            {
                                return;
                            }
                            form.SetSite(Session.ViewSite);
                            IObjectSite site;
                            Session.ViewSite.GetObjectSite(formSite, objHolder, out site);
                            formSite.LoadObject(objHolder, null, site);
                            form.Form.StartPosition = FormStartPosition.CenterParent;
                            form.ShowModal();
                        }
                    }
                    else if (objHolder.Category.IsOrInheritedFrom(ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID) || objHolder.Category.IsOrInheritedFrom(ApplicationServer.Messaging.Schema.Address.CategoryOID))
                    {
                        // Users and address objects get the simple form. Objects of other
                        // categories show no form.
                        using (var propertiesForm = new OneOfAddressPropertiesForm(fadr.Name, fadr.Address, fadr.Type) { StartPosition = FormStartPosition.CenterParent })
                        {
                            propertiesForm.ShowDialog(this);
                        }
                    }
                }
            }
        }

        #region IMailRecipientsContainer Members
        public IObjectHolder DocumentToAddInAddressSelectionForm { get; set; }

        /// <summary>
        /// Forwards a box's dirty change as this container's own DirtyChanged notification.
        /// </summary>
        private void _RecipientControlFrom_DirtyChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override bool ReadOnly
        {
            get { return _ReadOnly; }
            // Applies the value to the To, Cc, Bcc and From boxes.
            set
            {
                _ReadOnly = value;
                _RecipientControlTo.ReadOnly = value;
                _RecipientControlCopy.ReadOnly = value;
                _RecipientControlBCopy.ReadOnly = value;
                _RecipientControlFrom.ReadOnly = value;
            }
        }
        /// <summary>
        /// When false, the To, Cc and Bcc buttons and ShowAddressBook do nothing.
        /// </summary>
        public bool EnableShowAddressBook { get; set; }
        #endregion

        #region BasePropertiesControl overriding
        public override bool Dirty
        {
            get
            {
                // Nothing is loaded without an object holder, so there is nothing to save.
                if (this.ObjectHolder == null)
                {
                    return false;
                }

                // The container is dirty when the base, any of four boxes or the recipient table
                // reports a change, or when an address book selection was accepted.
                return base.Dirty ||
                    _RecipientControlTo.Dirty ||
                    _RecipientControlFrom.Dirty ||
                    _RecipientControlCopy.Dirty ||
                    _RecipientControlBCopy.Dirty ||
                    _PersistRecipientTable.Dirty ||
                    _Dirty;
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Stored data is loaded first, then the flags raised by loading are cleared, then
            // events are subscribed. This order keeps the filling of the boxes from counting as a
            // user change.
            this._ReloadRecipientTable();
            this._RecipientControlTo.Dirty = false;
            this._RecipientControlFrom.Dirty = false;
            this._RecipientControlCopy.Dirty = false;
            this._RecipientControlBCopy.Dirty = false;
            this._AdviseEvents();
            // The helper must exist before _PopulateAutocompletion runs, because a new cache is
            // built from it.
            _SuggestedContactsHelper = new SuggestedContactsHelper(this.ObjectHolder.Session);
            _PopulateAutocompletion();
            // Lets the caller open the address book right after activation.
            if (ShowAddresBookToAfterActivationForm)
            {
                _AddressBook_Click(null, null);
            }
        }

        private void _PopulateAutocompletion()
        {
            SuggestedContactsCache cache;
            // On a cache hit, the container points at the cached dictionary itself, so later
            // additions are shared.
            if (_SuggestedContactsCache.TryGetValue(this.ObjectHolder.Session.ActAsUserOID, out cache))
            {
                _AutoComplitonSource = cache.AutoComplitonSource;
                return;
            }
            // The first activation for a user builds the cache and registers it under the acting
            // user's OID.
            cache = new SuggestedContactsCache(_SuggestedContactsHelper);
            _AutoComplitonSource = cache.AutoComplitonSource;
            _SuggestedContactsCache[ObjectHolder.Session.ActAsUserOID] = cache;
        }

        /// <summary>
        /// Returns null for a field that has no box. The constructor maps all five fields.
        /// </summary>
        public IRecipientListControl GetRecipientControl(MailField mailField)
        {
            IRecipientListControl recipientListControl;
            _MailFieldToControls.TryGetValue(mailField, out recipientListControl);
            return recipientListControl;
        }

        /// <summary>
        /// ActivateRoutine reads this to open the address book right after activation.
        /// </summary>
        public bool ShowAddresBookToAfterActivationForm { get; set; }

        public override void Shutdown()
        {
            // Handlers are removed before the boxes are emptied, so clearing them reaches none of
            // this container's handlers.
            this._UnadviseEvents();
            this.SelectedRecipientControl = null;
            this._RecipientControlBCopy.RichTextBox.Items.Clear();
            this._RecipientControlCopy.RichTextBox.Items.Clear();
            this._RecipientControlFrom.RichTextBox.Items.Clear();
            this._RecipientControlOnBenaf.RichTextBox.Items.Clear();
            // The on-behalf box is hidden again and the accepted-selection flag is cleared,
            // matching the state after construction, ready for the next ActivateRoutine.
            this._RecipientControlOnBenaf.Visible = false;
            this._RecipientControlTo.RichTextBox.Items.Clear();
            _Dirty = false;
            base.Shutdown();
        }

        #region  Functions
        /// <summary>
        /// Called from ActivateRoutine. Every subscription here has a removal in _UnadviseEvents. A
        /// new subscription needs both, or a second activation would attach the handler twice.
        /// </summary>
        private void _AdviseEvents()
        {
            // The To, Cc and Bcc buttons open the address book. The From button raises
            // FromButtonClick instead.
            _RecipientControlBCopy.Button.Click += _AddressBook_Click;
            _RecipientControlCopy.Button.Click += _AddressBook_Click;
            _RecipientControlTo.Button.Click += _AddressBook_Click;
            _RecipientControlFrom.Button.Click += _AddressBook_ClickFrom;

            // Dirty changes of To, Cc, Bcc and From are forwarded as this container's
            // DirtyChanged.
            _RecipientControlTo.DirtyChanged += _RecipientControl_DirtyChanged;
            _RecipientControlCopy.DirtyChanged += _RecipientControl_DirtyChanged;
            _RecipientControlBCopy.DirtyChanged += _RecipientControl_DirtyChanged;
            _RecipientControlFrom.DirtyChanged += _RecipientControl_DirtyChanged;

            // Double-click and right-click are wired for all five boxes.
            _RecipientControlTo.RichTextBox.ItemDoubleClick += RichTextBox_ItemDoubleClick;
            _RecipientControlFrom.RichTextBox.ItemDoubleClick += RichTextBox_ItemDoubleClick;
            _RecipientControlOnBenaf.RichTextBox.ItemDoubleClick += RichTextBox_ItemDoubleClick;
            _RecipientControlCopy.RichTextBox.ItemDoubleClick += RichTextBox_ItemDoubleClick;
            _RecipientControlBCopy.RichTextBox.ItemDoubleClick += RichTextBox_ItemDoubleClick;

            _RecipientControlTo.RichTextBox.MouseRightButtonDown += RichTextBox_MouseRightButtonDown;
            _RecipientControlFrom.RichTextBox.MouseRightButtonDown += RichTextBox_MouseRightButtonDown;
            _RecipientControlOnBenaf.RichTextBox.MouseRightButtonDown += RichTextBox_MouseRightButtonDown;
            _RecipientControlCopy.RichTextBox.MouseRightButtonDown += RichTextBox_MouseRightButtonDown;
            _RecipientControlBCopy.RichTextBox.MouseRightButtonDown += RichTextBox_MouseRightButtonDown;

            // A selection change in any box clears the selection in the other four, so only one
            // box shows a selection at a time.
            _RecipientControlBCopy.SelectedItemChanged += _RecipientControlBCopy_SelectedItemChanged;
            _RecipientControlCopy.SelectedItemChanged += _RecipientControlCopy_SelectedItemChanged;
            _RecipientControlOnBenaf.SelectedItemChanged += _RecipientControlOnBenaf_SelectedItemChanged;
            _RecipientControlFrom.SelectedItemChanged += _RecipientControlFrom_SelectedItemChanged;
            _RecipientControlTo.SelectedItemChanged += _RecipientControlTo_SelectedItemChanged;

            // The separators at positions 3 and 6 get no handler. These indexes must match the Add
            // order in the constructor.
            _Menu.Items[0].Click += CopyMenuItem_Click;
            _Menu.Items[1].Click += PasteMenuItem_Click;
            _Menu.Items[2].Click += CutMenuItem_Click;
            _Menu.Items[4].Click += OpenDistributionList_Click;
            _Menu.Items[5].Click += CheckAndOpenDistributionList_Click;
            _Menu.Items[7].Click += PropertiesMenuItem_Click;
            _Menu.Items[8].Click += AddInContactsMenuItem_Click;
        }

        private void _RecipientControlTo_SelectedItemChanged(object sender, EventArgs e)
        {
            _ClearSelection(_RecipientControlCopy, _RecipientControlBCopy, _RecipientControlFrom, _RecipientControlOnBenaf);
        }

        private void _RecipientControlFrom_SelectedItemChanged(object sender, EventArgs e)
        {
            _ClearSelection(_RecipientControlCopy, _RecipientControlBCopy, _RecipientControlTo, _RecipientControlOnBenaf);
        }

        private void _RecipientControlOnBenaf_SelectedItemChanged(object sender, EventArgs e)
        {
            _ClearSelection(_RecipientControlCopy, _RecipientControlBCopy, _RecipientControlTo, _RecipientControlFrom);
        }

        private void _RecipientControlCopy_SelectedItemChanged(object sender, EventArgs e)
        {
            _ClearSelection(_RecipientControlBCopy, _RecipientControlOnBenaf, _RecipientControlTo, _RecipientControlFrom);
        }

        private void _RecipientControlBCopy_SelectedItemChanged(object sender, EventArgs e)
        {
            _ClearSelection(_RecipientControlCopy, _RecipientControlOnBenaf, _RecipientControlTo, _RecipientControlFrom);
        }


        /// <summary>
        /// Collapses each given box's selection to an empty range at position 0.
        /// </summary>
        private void _ClearSelection(params RecipientListControl[] recipientControls)
        {
            foreach (var recipientControl in recipientControls)
            {
                recipientControl.RichTextBox.SetSelection(new CHARRANGEEx(0, 0));
            }
        }

        /// <summary>
        /// Removes the handlers attached in _AdviseEvents. Shutdown calls it.
        /// </summary>
        private void _UnadviseEvents()
        {
            this._RecipientControlTo.DirtyChanged -= _RecipientControl_DirtyChanged;
            this._RecipientControlCopy.DirtyChanged -= _RecipientControl_DirtyChanged;
            this._RecipientControlBCopy.DirtyChanged -= _RecipientControl_DirtyChanged;
            this._RecipientControlFrom.DirtyChanged -= _RecipientControl_DirtyChanged;

            this._RecipientControlBCopy.Button.Click -= _AddressBook_Click;
            this._RecipientControlCopy.Button.Click -= _AddressBook_Click;
            this._RecipientControlTo.Button.Click -= _AddressBook_Click;
            this._RecipientControlFrom.Button.Click -= _AddressBook_ClickFrom;

            this._RecipientControlFrom.DirtyChanged -= _RecipientControlFrom_DirtyChanged;
            this._RecipientControlTo.DirtyChanged -= _RecipientControlFrom_DirtyChanged;
            this._RecipientControlCopy.DirtyChanged -= _RecipientControlFrom_DirtyChanged;
            this._RecipientControlBCopy.DirtyChanged -= _RecipientControlFrom_DirtyChanged;
            this._RecipientControlTo.RichTextBox.ItemDoubleClick -= RichTextBox_ItemDoubleClick;
            this._RecipientControlFrom.RichTextBox.ItemDoubleClick -= RichTextBox_ItemDoubleClick;
            this._RecipientControlOnBenaf.RichTextBox.ItemDoubleClick -= RichTextBox_ItemDoubleClick;
            this._RecipientControlCopy.RichTextBox.ItemDoubleClick -= RichTextBox_ItemDoubleClick;
            this._RecipientControlBCopy.RichTextBox.ItemDoubleClick -= RichTextBox_ItemDoubleClick;

            this._RecipientControlTo.RichTextBox.MouseRightButtonDown -= RichTextBox_MouseRightButtonDown;
            this._RecipientControlFrom.RichTextBox.MouseRightButtonDown -= RichTextBox_MouseRightButtonDown;
            this._RecipientControlOnBenaf.RichTextBox.MouseRightButtonDown -= RichTextBox_MouseRightButtonDown;
            this._RecipientControlCopy.RichTextBox.MouseRightButtonDown -= RichTextBox_MouseRightButtonDown;
            this._RecipientControlBCopy.RichTextBox.MouseRightButtonDown -= RichTextBox_MouseRightButtonDown;

            this._RecipientControlBCopy.SelectedItemChanged -= _RecipientControlBCopy_SelectedItemChanged;
            this._RecipientControlCopy.SelectedItemChanged -= _RecipientControlCopy_SelectedItemChanged;
            this._RecipientControlOnBenaf.SelectedItemChanged -= _RecipientControlOnBenaf_SelectedItemChanged;
            this._RecipientControlFrom.SelectedItemChanged -= _RecipientControlFrom_SelectedItemChanged;
            this._RecipientControlTo.SelectedItemChanged -= _RecipientControlTo_SelectedItemChanged;

            // The guard lets the menu handlers be removed only when the menu exists and has items.
            if (_Menu != null && _Menu.Items.Count > 0)
            {
                this._Menu.Items[0].Click -= CopyMenuItem_Click;
                this._Menu.Items[1].Click -= PasteMenuItem_Click;
                this._Menu.Items[2].Click -= CutMenuItem_Click;
                this._Menu.Items[4].Click -= OpenDistributionList_Click;
                this._Menu.Items[5].Click -= CheckAndOpenDistributionList_Click;
                this._Menu.Items[7].Click -= PropertiesMenuItem_Click;
                this._Menu.Items[8].Click -= AddInContactsMenuItem_Click;
            }
        }

        /// <summary>
        /// Raised instead of opening the address book when the From button is clicked.
        /// </summary>
        public event EventHandler FromButtonClick;
        private void _AddressBook_ClickFrom(object sender, EventArgs e)
        {
            // Ignored in read-only mode. Otherwise the event is raised with the From button as the
            // sender.
            if (this.ReadOnly)
            {
                return;
            }
            if (FromButtonClick != null)
                FromButtonClick(_RecipientControlFrom.Button, EventArgs.Empty);
        }

        /// <summary>
        /// Raises AddressBookShowing. A handler can set Cancel to stop the address book before it
        /// is shown.
        /// </summary>
        protected virtual void OnAddressBookShowing(AddressBookShowingCancelEventArgs e)
        {
            if (AddressBookShowing != null)
            {
                AddressBookShowing(this, e);
            }
        }

        private void _AddressBook_Click(object sender, EventArgs e)
        {
            // Opens the book in recipient mode, and only when showing is enabled and the container
            // is not read-only.
            if (this.EnableShowAddressBook && !this.ReadOnly)
            {
                this._ShowAddressBook(false);
            }
        }

        /// <summary>
        /// Opens the address book container in a modal selection form and connects its address book
        /// view to this container. In recipient mode, the current To, Cc and Bcc are copied into
        /// the view, and addressBookView_AcceptClick copies them back. The form is disposed once
        /// ShowModal returns or an early exit occurs.
        /// </summary>
        private void _ShowAddressBook(bool isSelectingFrom)
        {
            if (this.ObjectHolder == null)
            {
                return;
            }
            // Stored for the accept handler, which runs while ShowModal is still on the stack.
            _IsSelectingFrom = isSelectingFrom;
            _AddressBookView = null;
            using (new SystemWaitCursor())
            {
                // The container is opened with both the window and the selection-provider context.
                using (var adrBookContainerHolder = Session.OpenObject(ApplicationServer.Messaging.Schema.AddressBookContainer.OID))
                {
                    _WindowForm = (IWindowForm)((IInfoManagerSupport)adrBookContainerHolder.Category).FormInfoManager.OpenForm(FormContext.Window | FormContext.SelectionProvider, null);
                    try
                    {
                        // If no form is produced or the form cannot load objects, the method
                        // returns, and the outer finally disposes whatever was created.
                        if (_WindowForm == null)
                        {
                            return;
                        }
                        var dataObj = _WindowForm as IPersistObject;
                        if (dataObj == null)
                        {
                            return;
                        }
                        _WindowForm.SetSite(Session.ViewSite);
                        IObjectSite filterObjectSite;
                        Session.ViewSite.GetObjectSite(dataObj, adrBookContainerHolder, out filterObjectSite);
                        dataObj.LoadObject(adrBookContainerHolder, null, filterObjectSite);

                        // Each view that receives the AcceptClick handler is recorded, so the
                        // finally block can detach it from all of them, not only from the one held
                        // in _AddressBookView.
                        var subscribedViews = new List<IAddressBookView>();
                        try
                        {
                            var defWinForm = _WindowForm as IDefaultWindowForm;
                            if (defWinForm != null)
                            {
                                // Every in-place view registered under the address book view's
                                // unique name is examined.
                                var formViews = defWinForm.InplaceFormCollectionContainer.FindFormView(View.Messaging.AddressBooksView.AddressesBookView.UniqueName);
                                if (formViews != null)
                                {
                                    foreach (var formView in formViews)
                                    {
                                        this._AddressBookView = formView.InplaceForm as View.Messaging.IAddressBookView;
                                        if (_AddressBookView != null)
                                        {
                                            // If a handler cancels, the method returns before the
                                            // form is shown. Both finally blocks still detach
                                            // handlers and dispose the form.
                                            var showingArgs = new AddressBookShowingCancelEventArgs(_AddressBookView);
                                            OnAddressBookShowing(showingArgs);
                                            if (showingArgs.Cancel)
                                            {
                                                return;
                                            }
                                            // The user's own contacts folder is added as an extra
                                            // book, named after the acting user. It is skipped
                                            // when the session has no such folder.
                                            var myAdrBookOID = Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Contacts);
                                            if (!myAdrBookOID.IsEmptyOrUnspecified())
                                            {
                                                var addWabContainer = _AddressBookView.AdditionalAddressBooks;
                                                var wabContainer = new AddressBookContainerInfo();
                                                wabContainer.DisplayName = this.Session.GetObjectsDisplayNames(new[] { this.Session.ActAsUserOID })[0];
                                                wabContainer.Object = this.Session.OpenObject(myAdrBookOID);
                                                wabContainer.ContainerTag = ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Folders.Tag;
                                                addWabContainer.Add(wabContainer);
                                            }
                                            // The suggested-contacts folder is added the same way,
                                            // using the folder object's display name.
                                            var sharedAdrBookOID = Session.GetSpecialMessagingFolder(SpecialMessagingFolder.SuggestedContacts);
                                            if (!sharedAdrBookOID.IsEmptyOrUnspecified())
                                            {
                                                var addWabContainer = _AddressBookView.AdditionalAddressBooks;
                                                var wabContainer = new AddressBookContainerInfo();
                                                wabContainer.DisplayName = this.Session.GetObjectsDisplayNames(new[] { sharedAdrBookOID })[0];
                                                wabContainer.Object = this.Session.OpenObject(sharedAdrBookOID);
                                                wabContainer.ContainerTag = ApplicationServer.Messaging.Schema.AddressBookFolder.Attributes.Folders.Tag;
                                                addWabContainer.Add(wabContainer);
                                            }
                                            // When the view has no preselected book, the own
                                            // contacts folder becomes the default. That OID may
                                            // itself be empty.
                                            if (_AddressBookView.SelectedAddressBookOID.IsEmptyOrUnspecified())
                                            {
                                                _AddressBookView.SelectedAddressBookOID = myAdrBookOID;
                                            }
                                            _AddressBookView.IsModeSelection = true;
                                            _AddressBookView.AcceptClick += addressBookView_AcceptClick;
                                            subscribedViews.Add(_AddressBookView);
                                            // Sender mode allows one selected address and keeps
                                            // looping over the remaining views. Recipient mode
                                            // fills the first view and leaves the loop with break.
                                            if (isSelectingFrom)
                                            {
                                                _AddressBookView.MultiSelection = false;
                                            }
                                            else
                                            {
                                                // The flag is false, so copying into the view does
                                                // not feed autocompletion. Only the copy back on
                                                // accept does.
                                                _CopyCollection(this.RecipientListControlBlindCopy, _AddressBookView.MailRecipientsContainer.RecipientListControlBlindCopy, false);
                                                _CopyCollection(this.RecipientListControlCopy, _AddressBookView.MailRecipientsContainer.RecipientListControlCopy, false);
                                                _CopyCollection(this.RecipientListControlTo, _AddressBookView.MailRecipientsContainer.RecipientListControlTo, false);
                                                // Selects the view's field that matches the box the
                                                // user was last in, for example Cc.
                                                var rlContrl = SelectedRecipientControl as RecipientListControl;
                                                if (rlContrl != null)
                                                {
                                                    _AddressBookView.MailRecipientsContainer.SelectedRecipientControl = _AddressBookView.MailRecipientsContainer.GetRecipientControl(rlContrl.MailField);
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                // A library attribute read from the server can hide the internal
                                // actors dictionary from the view. When the attribute does not
                                // exist, the flag stays false.
                                var denyAccessToInternalAddresses = false;
                                var attrDmp = this.Session.GetObjectsProperties(new[] { JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary.Objects.LibraryOID }, new[] { JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag });
                                if (attrDmp != null && attrDmp.Length > 0 && attrDmp[0][0].Exists)
                                {
                                    denyAccessToInternalAddresses = attrDmp[0][0].Property.GetbVal();
                                }
                                if (denyAccessToInternalAddresses && _AddressBookView != null)
                                {
                                    _AddressBookView.ExcludeAddressBooks.Add(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
                                }
                                // Blocks until the form closes. AcceptClick fires during this
                                // call.
                                _WindowForm.ShowModal();
                            }
                        }
                        finally
                        {
                            // The handler is detached from the last view and from every recorded
                            // view. Removing a delegate that is not attached has no effect.
                            if (_AddressBookView != null)
                                _AddressBookView.AcceptClick -= addressBookView_AcceptClick;
                            foreach (var subscribedView in subscribedViews)
                                subscribedView.AcceptClick -= addressBookView_AcceptClick;
                        }
                    }
                    finally
                    {
                        // The form created above is disposed here, whether or not it was shown.
                        if (_WindowForm != null)
                        {
                            _WindowForm.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the items of dst with the items of src and optionally adds each one to
        /// autocompletion.
        /// </summary>
        private void _CopyCollection(IRecipientListControl src, IRecipientListControl dst, bool addToAutocompletion)
        {
            // Typed text in src is turned into items first. Without this step, text not yet
            // converted would not be copied.
            src.RichTextBox.SyncTextToItems();
            dst.RichTextBox.Suspend();
            try
            {
                // Both the item list and the raw text of dst are cleared, so nothing stale
                // remains.
                dst.RichTextBox.Items.Clear();
                dst.RichTextBox.RichTextBox.Clear();
                for (var i = 0; i < src.RichTextBox.Items.Count; i++)
                {
                    dst.RichTextBox.Items.Add(src.RichTextBox.Items[i]);
                    if (addToAutocompletion)
                    {
                        // With the flag set, each item also goes into the autocompletion source,
                        // and SaveRoutine later turns that source into suggested contacts.
                        ResolveRecipientsHelper.AddToAutoComplition(src.RichTextBox.Items[i], AutoCompletionSource);
                    }
                }
            }
            finally
            {
                dst.RichTextBox.Resume();
            }
        }
        /// <summary>
        /// Runs while the address book form is modal. It copies the user's choice back, marks the
        /// container dirty, and closes the form unless the user cancels the form's save prompt.
        /// </summary>
        private void addressBookView_AcceptClick(object sender, EventArgs e)
        {
            if (_WindowForm == null)
            {
                return;
            }
            if (_AddressBookView != null)
            {
                if (_IsSelectingFrom)
                {
                    _AddressBookView.MailRecipientsContainer.RecipientListControlFrom.RichTextBox.SyncTextToItems();
                    // Sender mode builds the From item from the view's selected OID. When that
                    // object has no usable address, From is left as it was.
                    var newItem = _CreateItemFromOID(_AddressBookView.SelectedOID);
                    if (newItem != null)
                    {
                        // Passed as the sender only, so it lands in the From box and the on-behalf
                        // box is emptied.
                        _ReloadFromField(newItem, null);
                    }
                }
                else
                {
                    // Recipient mode copies the three fields back and adds every item to
                    // autocompletion.
                    _CopyCollection(_AddressBookView.MailRecipientsContainer.RecipientListControlBlindCopy, this.RecipientListControlBlindCopy, true);
                    _CopyCollection(_AddressBookView.MailRecipientsContainer.RecipientListControlCopy, this.RecipientListControlCopy, true);
                    _CopyCollection(_AddressBookView.MailRecipientsContainer.RecipientListControlTo, this.RecipientListControlTo, true);
                    // The Bcc box is made visible when the selection put anything into it.
                    if (_AddressBookView.MailRecipientsContainer.RecipientListControlBlindCopy.RichTextBox.Items.Count > 0)
                        if (!RecipientListControlBlindCopy.Control.Visible)
                            RecipientListControlBlindCopy.Control.Visible = true;
                }
                // Forces SaveRoutine to write every field, because the boxes were replaced
                // wholesale.
                _Dirty = true;
                RaiseDirtyChanged(EventArgs.Empty);
            }

            // The form closes unless its save prompt is cancelled.
            if (_WindowForm.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
            {
                _WindowForm.Shutdown();
            }
        }

        /// <summary>
        /// Fills From and on-behalf from a sender item and a sent-representing item, either of
        /// which may be null. Both boxes are cleared first and resumed in finally.
        /// </summary>
        private void _ReloadFromField(RichEditItem itemSender, RichEditItem itemSentRepresenting)
        {
            RecipientListControlFrom.RichTextBox.Suspend();
            this.RecipientListControlOnBenaf.RichTextBox.Suspend();
            try
            {
                RecipientListControlFrom.RichTextBox.Items.Clear();
                RecipientListControlOnBenaf.RichTextBox.Items.Clear();
                // With both items present, From gets the sender. The on-behalf box is shown with
                // the representing item only when the address or type differ. Example: sender
                // "a@x" SMTP and representing "b@x" SMTP give one item in each box; two identical
                // "a@x" SMTP items leave on-behalf empty. Both tags are cast to AddressDescription
                // here.
                if (itemSender != null && itemSentRepresenting != null)
                {
                    RecipientListControlFrom.RichTextBox.Items.Add(itemSender);
                    if (!(((AddressDescription)itemSender.Tag).Address.CompareTo(((AddressDescription)itemSentRepresenting.Tag).Address) == 0 && ((AddressDescription)itemSender.Tag).Type.CompareTo(((AddressDescription)itemSentRepresenting.Tag).Type) == 0))
                    {
                        _RecipientControlOnBenaf.Visible = true;
                        RecipientListControlOnBenaf.RichTextBox.Items.Add(itemSentRepresenting);
                    }
                }
                else if (itemSender != null)
                {
                    RecipientListControlFrom.RichTextBox.Items.Add(itemSender);
                }
                else if (itemSentRepresenting != null)
                {
                    // With only the representing item, that item goes into From.
                    RecipientListControlFrom.RichTextBox.Items.Add(itemSentRepresenting);
                }
            }
            finally
            {
                RecipientListControlFrom.RichTextBox.Resume();
                RecipientListControlOnBenaf.RichTextBox.Resume();
            }
        }

        private RichEditItem _CreateItemFromOID(DS.OID objOID)
        {
            // Uses this container's session.
            return CreateItemFromOID(Session, objOID);
        }

        /// <summary>
        /// The recipient item of an object: an employee's JALMEZO address, otherwise the object's
        /// own address; null when it has none. Also used by the address book view.
        /// </summary>
        internal static RichEditItem CreateItemFromOID(IJalmeZoSession session, DS.OID objOID)
        {
            AddressDescription foundedAddressDescripion = null;
            // For an employee, the JALMEZO address is taken, matched case-insensitively. If
            // several exist, the last one in the list wins because the loop does not stop.
            if (session.ObjectDataCategoriesManager.IsObjectBelongsToCategory(objOID, JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, false))
            {
                // The result array has one entry per requested OID, so index 0 holds this
                // employee's addresses.
                var addressDescriptions = session.MessagingManager.GetUsersAddressDescriptions(new[] { objOID });
                for (var i = 0; i < addressDescriptions[0].Length; i++)
                {
                    if (String.Compare(addressDescriptions[0][i].Type, "JALMEZO", true) == 0)
                    {

                        foundedAddressDescripion = addressDescriptions[0][i];
                    }
                }

            }
            else if (session.MessagingManager.GetAddressDescriptions(new[] { objOID }).Length > 0)
            {
                // A non-employee object takes the first address description returned for it.
                foundedAddressDescripion = session.MessagingManager.GetAddressDescriptions(new[] { objOID })[0];
            }
            // A missing address, or one whose text form is empty, produces no item.
            if (foundedAddressDescripion == null || string.IsNullOrEmpty(foundedAddressDescripion.ToString()))
            {
                return null;
            }
            var recipientsItem = new RichEditItem()
            {
                IsUnderlined = true,
                Tag = foundedAddressDescripion
            };
            return recipientsItem;
        }

        /// <summary>
        /// Forwards a dirty change of To, Cc, Bcc or From as this container's DirtyChanged.
        /// </summary>
        private void _RecipientControl_DirtyChanged(Object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        protected override void SaveRoutine()
        {
            // Recipients are resolved first, so the boxes hold address descriptions before they
            // are read. Entries that cannot be resolved are ignored rather than stopping the save.
            this.ResolveRecipients(true);
            // Autocompletion entries collected while editing become suggested contacts.
            this._SaveSuggestedContacts();
            // The sent-representing properties are written only when From holds exactly one item
            // with an address description. The OID is written only when the sender is a stored
            // object.
            if (this._RecipientControlFrom.Dirty || _Dirty)
            {
                if (this._RecipientControlFrom.RichTextBox.Items.Count == 1)
                {
                    var sender = _RecipientControlFrom.RichTextBox.Items[0].Tag as AddressDescription2;
                    if (sender != null)
                    {
                        ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_NAME].StringValue = sender.Name;
                        ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS].StringValue = sender.Address;
                        ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_ADDRTYPE].StringValue = sender.Type;
                        if (!sender.ObjectOID.IsEmptyOrUnspecified())
                        {
                            ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_OID].OID = sender.ObjectOID;
                        }
                    }
                }
            }
            // A field is copied into the table when its box changed or the address book replaced
            // the boxes. Reading each property expands distribution lists and merges duplicate
            // addresses.
            if (this._RecipientControlTo.Dirty || _Dirty)
            {
                this._PersistRecipientTable.ToAddresses = this.ToAddresses;
            }
            if (this._RecipientControlCopy.Dirty || _Dirty)
            {
                this._PersistRecipientTable.CopyAddresses = this.CopyAddresses;
            }
            if (this._RecipientControlBCopy.Dirty || _Dirty)
            {
                this._PersistRecipientTable.BCopyAddresses = this.BCopyAddresses;
            }
            // The display strings are rewritten on every save from the visible text.
            this.SaveMembers();
            // The table is written to the object only when it reports changes.
            if (this._PersistRecipientTable.Dirty)
            {
                _PersistRecipientTable.Save(this.ObjectHolder);
            }
            base.SaveRoutine();
        }

        private void _SaveSuggestedContacts()
        {
            // The helper is normally created in ActivateRoutine. It is created here when that has
            // not happened.
            if (_SuggestedContactsHelper == null)
            {
                _SuggestedContactsHelper = new SuggestedContactsHelper(ObjectHolder.Session);
            }
            // All autocompletion values are passed in. The helper returns the contacts it actually
            // added, and these are merged into this user's cache when one exists.
            var autocomplitionAddresses = Sets.GetValueArray(_AutoComplitonSource);
            var addedContacts = _SuggestedContactsHelper.AddContacts(autocomplitionAddresses);
            SuggestedContactsCache suggestedContactsCache;
            if (addedContacts != null && addedContacts.Length > 0 && _SuggestedContactsCache.TryGetValue(ObjectHolder.Session.ActAsUserOID, out suggestedContactsCache))
            {
                suggestedContactsCache.AddToCache(addedContacts);
            }
        }

        public AddressDescription[] ToAddresses
        {
            // Each read expands distribution lists through the server and merges duplicate
            // addresses, so this getter is not cheap.
            get { return this._Collection2Addresses(_RecipientControlTo.RichTextBox.Items); }
        }

        public AddressDescription[] CopyAddresses
        {
            get { return this._Collection2Addresses(_RecipientControlCopy.RichTextBox.Items); }
        }

        public AddressDescription[] BCopyAddresses
        {
            get { return this._Collection2Addresses(_RecipientControlBCopy.RichTextBox.Items); }
        }

        public override bool CanSave
        {
            get
            {
                // Reading the three address lists runs list expansion and any reporting through
                // RemovedAddressReporter. The answer returned is the base class's.
                var toAddresses = ToAddresses;
                var copyAddresses = CopyAddresses;
                var bcopyAdrresses = BCopyAddresses;
                return base.CanSave;
            }
        }

        public override void SaveCompleted()
        {
            // Clears every flag that feeds Dirty, so the container reads as clean after a save.
            _RecipientControlFrom.Dirty = false;
            _RecipientControlTo.Dirty = false;
            _RecipientControlBCopy.Dirty = false;
            _RecipientControlCopy.Dirty = false;
            _Dirty = false;
            base.SaveCompleted();
        }

        public void SaveMembers()
        {
            // The plain text of each box is stored as the display string for that field.
            this.ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_SENDER_NAME].StringValue =
                this._RecipientControlFrom.RichTextBox.RichTextBox.Text;
            this.ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_DISPLAY_TO].StringValue =
                this._RecipientControlTo.RichTextBox.RichTextBox.Text;
            this.ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_DISPLAY_CC].StringValue =
                this._RecipientControlCopy.RichTextBox.RichTextBox.Text;
            this.ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_DISPLAY_BCC].StringValue =
                this._RecipientControlBCopy.RichTextBox.RichTextBox.Text;
        }

        /// <summary>
        /// Deleting is not offered from this control.
        /// </summary>
        public override bool DeleteAllowed { get { return false; } }

        public bool ResolveRecipients(bool ignoreNonResolvable)
        {
            // Resolves To, Cc and Bcc against the session using the autocompletion source; From is
            // not included. DirtyChanged is then raised whatever the result, because items may
            // have been replaced.
            var result = ResolveRecipientsHelper.ResolveRecipients(Session, ignoreNonResolvable, false, this._AutoComplitonSource, this, this.RecipientListControlTo, RecipientListControlCopy, RecipientListControlBlindCopy);
            RaiseDirtyChanged(EventArgs.Empty);
            return result;
        }

        /// <summary>
        /// Returns the same dictionary instance as the field, which can be the shared per-user
        /// cache's dictionary.
        /// </summary>
        public Dictionary<string, AddressDescription2> AutoCompletionSource { get { return this._AutoComplitonSource; } }
        #endregion

        #region Helpers
        private void _ReloadRecipientTable()
        {
            // Loads the stored table into To, Cc and Bcc and the sender data into From and
            // on-behalf. Without an object holder it does nothing.
            if (ObjectHolder == null)
            {
                return;
            }
            _PersistRecipientTable.Load(ObjectHolder);
            // Blank names are filled before the items are built, so every item has text to show.
            _FixPersistRecipientTable();
            this._RecipientControlTo.RichTextBox.Suspend();
            this._RecipientControlCopy.RichTextBox.Suspend();
            this._RecipientControlBCopy.RichTextBox.Suspend();
            try
            {
                // The From text is cleared here. The From and on-behalf items are replaced at the
                // end by _ReloadFromField.
                this._RecipientControlFrom.RichTextBox.RichTextBox.Text = String.Empty;
                this._RecipientControlTo.RichTextBox.RichTextBox.Text = String.Empty;
                this._Addresses2Collection(this._PersistRecipientTable.ToAddresses,
                    this._RecipientControlTo.RichTextBox.Items);
                this._RecipientControlBCopy.RichTextBox.RichTextBox.Text = String.Empty;
                this._Addresses2Collection(this._PersistRecipientTable.BCopyAddresses,
                    this._RecipientControlBCopy.RichTextBox.Items);
                this._RecipientControlCopy.RichTextBox.RichTextBox.Text = String.Empty;
                this._Addresses2Collection(this._PersistRecipientTable.CopyAddresses,
                    this._RecipientControlCopy.RichTextBox.Items);
            }
            finally
            {
                // Each box is resumed and its flag cleared even when filling threw.
                this._RecipientControlTo.RichTextBox.Resume();
                this._RecipientControlTo.Dirty = false;
                this._RecipientControlCopy.RichTextBox.Resume();
                this._RecipientControlCopy.Dirty = false;
                this._RecipientControlBCopy.RichTextBox.Resume();
                this._RecipientControlBCopy.Dirty = false;
            }
            // The sender and sent-representing addresses are read from the message object.
            // Whichever is missing stays null and yields no item.
            var helper = new SenderAddressDescriptionHelper(ObjectHolder);
            helper.LoadAddressDescriptionInformation();

            RichEditItem itemSender = null;
            RichEditItem itemSentRepresenting = null;
            if (helper.Sender != null)
            {
                itemSender = new RichEditItem()
                {
                    IsUnderlined = true,
                    Tag = helper.Sender
                };
            }
            if (helper.SentRepresenting != null)
            {
                itemSentRepresenting = new RichEditItem()
                {
                    IsUnderlined = true,
                    Tag = helper.SentRepresenting
                };
            }
            _ReloadFromField(itemSender, itemSentRepresenting);
        }

        private void _FixPersistRecipientTable()
        {
            _FixAddressesCollection(_PersistRecipientTable.ToAddresses);
            _FixAddressesCollection(_PersistRecipientTable.CopyAddresses);
            _FixAddressesCollection(_PersistRecipientTable.BCopyAddresses);
        }

        private void _FixAddressesCollection(AddressDescription[] addressDescription)
        {
            // Changes the descriptions in place: a name that is empty or whitespace takes the
            // address. Example: name "" with address "a@x" becomes name "a@x".
            foreach (var adrDescr in addressDescription)
            {
                if (String.IsNullOrWhiteSpace(adrDescr.Name))
                {
                    adrDescr.Name = adrDescr.Address;
                }
            }
        }
        private void _Addresses2Collection(IEnumerable<AddressDescription> addresses, IList<RichEditItem> collection)
        {
            // Replaces the collection's content. An entry is underlined only when both its type
            // and address are set; an address with no type shows plain.
            collection.Clear();
            foreach (var address in addresses)
            {
                var item = new RichEditItem()
                {
                    IsUnderlined = (!String.IsNullOrEmpty(address.Type) && !String.IsNullOrEmpty(address.Address)),
                    Tag = address
                };
                collection.Add(item);
            }
        }

        private AddressDescription[] _Collection2Addresses(IList<RichEditItem> collection)
        {
            // Converts a box's items to addresses. Items whose tag is not an AddressDescription2
            // are left out. A non-empty result goes through list expansion and duplicate merging.
            if (collection == null || collection.Count == 0)
            {
                return new AddressDescription2[0];
            }
            var eAddress = new List<AddressDescription2>();
            foreach (var item in collection)
            {
                var address = item.Tag as AddressDescription2;
                if (address != null)
                {
                    eAddress.Add(address);
                }
            }
            var result = this._ExpandDistributionGroupsAndUnionRecpipent(ObjectHolder.Session, eAddress.ToArray());
            return result;
        }

        private AddressDescription2[] _ExpandDistributionGroupsAndUnionRecpipent(IJalmeZoSession jalmeZoSession, AddressDescription2[] address)
        {
            if (address == null || address.Length == 0)
            {
                return new AddressDescription2[0];
            }

            var result = new List<AddressDescription2>();
            // With a reporter set, addresses are expanded one at a time so the members of each
            // MAPIPDL entry can be checked for existence. Without a reporter, the whole array is
            // expanded in one call. The else below belongs to this if, not to the inner one.
            if (RemovedAddressReporter != null)
                for (var i = 0; i < address.Length; i++)
                {
                    // Exact, case-sensitive match on the type.
                    if (address[i].Type == "MAPIPDL")
                    {
                        var adr = ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper.Expand(jalmeZoSession.Session, new AddressDescription2[] { address[i] });
                        if (adr != null && adr.Length > 0)
                        {
                            var adrOIDs = new List<DS.OID>();
                            for (int jj = 0; jj < adr.Length; jj++)
                                adrOIDs.Add(adr[jj].ObjectOID);
                            // The existence flags line up with adr by index.
                            var adrOidsErs = jalmeZoSession.ObjectDataManager.GetExistance(adrOIDs.ToArray());

                            // Members are added even when they are reported as removed. Each
                            // report names the list and the missing member's address.
                            result.AddRange(adr);
                            for (var j = 0; j < adr.Length; j++)
                            {
                                if (!adrOidsErs[j])
                                    RemovedAddressReporter.ReportAboutRemovedAddressed(address[i].Name, adr[j].Address);
                            }

                        }
                    }
                    else
                        result.AddRange(ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper.Expand(jalmeZoSession.Session, new AddressDescription2[] { address[i] }));
                }
            else
                result.AddRange(ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper.Expand(jalmeZoSession.Session, address));
            // The expanded addresses are merged so each address appears once.
            return _UninonRecipientAddress(result.ToArray());
        }

        private AddressDescription2[] _UninonRecipientAddress(AddressDescription2[] address)
        {
            // Merges entries by address ignoring case; a later entry replaces an earlier one with
            // the same address. Example: "Ann@x" followed by "ann@x" keeps the second.
            if (address == null || address.Length == 0)
            {
                return new AddressDescription2[0];
            }
            var set = new Dictionary<string, AddressDescription2>(StringComparer.OrdinalIgnoreCase);
            foreach (var addr in address)
            {
                set[addr.Address] = addr;
            }
            return Sets.GetValueArray(set);
        }

        /// <summary>
        /// When set, list expansion reports distribution-list members whose objects no longer
        /// exist.
        /// </summary>
        public IRemovedAddressReporter RemovedAddressReporter { get; set; }

        #endregion

        public bool IsModeSelection { get; set; }

        public IRecipientListControl SelectedRecipientControl
        {
            get { return _SelectedRecipientControl; }
            set
            {
                _SelectedRecipientControl = value;
            }
        }

        /// <summary>
        /// The Enter handlers of To, Cc and Bcc, wired in InitializeComponent, record the focused
        /// box here.
        /// </summary>
        private void _RecipientControls_Enter(object sender, EventArgs e)
        {
            var senderAsRecipientCyrre = sender as IRecipientListControl;
            this.SelectedRecipientControl = senderAsRecipientCyrre;
        }

        public event AddressBookShowingCancelEventHandler AddressBookShowing;

        public void ShowAddressBook()
        {
            // The container is disabled while the address book is up and re-enabled in finally,
            // even if showing throws. EnableShowAddressBook and ReadOnly still apply.
            using (new SystemWaitCursor())
            {
                try
                {
                    this.Enabled = false;
                    _AddressBook_Click(null, null);
                }
                finally
                {
                    this.Enabled = true;
                }
            }
        }

        public IRecipientListControl RecipientListControlTo
        {
            get
            {
                return this._RecipientControlTo;
            }
        }

        public IRecipientListControl RecipientListControlFrom
        {
            get
            {
                return this._RecipientControlFrom;
            }
        }

        public IRecipientListControl RecipientListControlOnBenaf
        {
            get
            {
                return this._RecipientControlOnBenaf;
            }
        }

        public IRecipientListControl RecipientListControlCopy
        {
            get
            {
                return this._RecipientControlCopy;
            }
        }

        public IRecipientListControl RecipientListControlBlindCopy
        {
            get
            {
                return this._RecipientControlBCopy;
            }
        }

        /// <summary>
        /// The component settings methods keep no stored state, and reset simply calls load.
        /// </summary>
        public void LoadComponentSettings()
        {
        }

        public void ResetComponentSettings()
        {
            LoadComponentSettings();
        }

        public void SaveComponentSettings()
        {
        }

        /// <summary>
        /// The default key is the class name string.
        /// </summary>
        private string _SettingsKey = "MailRecipientsContainer";
        public string SettingsKey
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
        public void ClearDistributionListsList()
        {
            // Called after each menu-driven expansion, so the once-per-pass guard does not block a
            // later expansion of the same list.
            _ExpandedDistributionList.Clear();
        }


        private void AddInContactsMenuItem_Click(object sender, EventArgs e)
        {
            // Starts a new contact from the right-clicked item.
            this.ShowContactForm(_SelectedItem);
        }
        private void ShowContactForm(RichEditItem item)
        {
            // Creates a new object in the user's contacts folder and opens its form with the
            // item's address filled in. It does nothing when the item has no address description
            // or the session has no contacts folder.
            if (item == null)
            {
                return;
            }
            var addressDescription = item.Tag as AddressDescription2;
            if (addressDescription == null)
            {
                return;
            }
            var oidContactObject = Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Contacts);         // новый контакт
            if (oidContactObject.IsEmptyOrUnspecified())
            {
                return;
            }
            using (var contactFolderHolder = Session.OpenObject(oidContactObject))
            {
                // The contact is created in the folder's contents attribute, using that
                // attribute's contained category.
                using (var contactHolder = contactFolderHolder.CreateObject(contactFolderHolder.Category[ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS], contactFolderHolder.Category[ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS].ContainedCategory))
                {
                    using (var addContactForm = (IWindowForm)((IInfoManagerSupport)contactHolder.Category).FormInfoManager.OpenForm(FormContext.Window, null))
                    {
                        if (addContactForm == null)
                        {
                            return;
                        }
                        var defWinForm = addContactForm as IDefaultWindowForm;
                        if (defWinForm != null)
                        {
                            // Filling in the email is best effort: any exception is swallowed, and
                            // the form opens without the address.
                            try
                            {
                                var formViews = defWinForm.InplaceFormCollectionContainer.FindFormView(View.Messaging.MailUser.MailUser.UniqueName);
                                if (formViews != null)
                                {
                                    // Only the first matching view receives the address.
                                    var mailUserView = formViews[0].InplaceForm as View.Messaging.MailUser.MailUser;
                                    if (mailUserView != null)
                                    {
                                        mailUserView.EmailAddress = (AddressDescription)item.Tag;
                                    }
                                }
                            }
                            catch { }
                        }
                        var formSite = addContactForm as IPersistObject;
                        if (formSite == null)
                        {
                            return;
                        }


                        addContactForm.SetSite(Session.ViewSite);
                        IObjectSite site;
                        Session.ViewSite.GetObjectSite(formSite, contactHolder, out site);

                        // InitNewObject is used instead of LoadObject because the holder is a new
                        // object in the folder.
                        formSite.InitNewObject(contactHolder, contactFolderHolder.Category[ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS], site);

                        addContactForm.Form.StartPosition = FormStartPosition.CenterParent;
                        addContactForm.ShowModal();
                    }
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposing components also releases the context menus that were created with that
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _RecipientControlBCopy = new RecipientListControl();
            _RecipientControlCopy = new RecipientListControl();
            _RecipientControlTo = new RecipientListControl();
            _RecipientControlFrom = new RecipientListControl();
            this.RecipientsContextMenuStrip = new ContextMenuStrip(this.components);
            _RecipientControlOnBenaf = new RecipientListControl();

            this.SuspendLayout();
            //
            // _RecipientControlBCopy
            //
            _RecipientControlBCopy.Cursor = Cursors.Default;
            _RecipientControlBCopy.Dirty = false;
            _RecipientControlBCopy.Dock = DockStyle.Top;
            _RecipientControlBCopy.Location = new System.Drawing.Point(0, 100);
            _RecipientControlBCopy.MinimumSize = new System.Drawing.Size(358, 25);
            _RecipientControlBCopy.Name = "_RecipientControlBCopy";
            _RecipientControlBCopy.ReadOnly = true;
            _RecipientControlBCopy.Size = new System.Drawing.Size(432, 25);
            _RecipientControlBCopy.TabIndex = 4;
            _RecipientControlBCopy.Enter += this._RecipientControls_Enter;
            //
            // _RecipientControlCopy
            //
            _RecipientControlCopy.Dirty = false;
            _RecipientControlCopy.Dock = DockStyle.Top;
            _RecipientControlCopy.Location = new System.Drawing.Point(0, 75);
            _RecipientControlCopy.MinimumSize = new System.Drawing.Size(358, 25);
            _RecipientControlCopy.Name = "_RecipientControlCopy";
            _RecipientControlCopy.ReadOnly = true;
            _RecipientControlCopy.Size = new System.Drawing.Size(432, 25);
            _RecipientControlCopy.TabIndex = 3;
            _RecipientControlCopy.Enter += this._RecipientControls_Enter;
            //
            // _RecipientControlTo
            //
            _RecipientControlTo.Dirty = false;
            _RecipientControlTo.Dock = DockStyle.Top;
            _RecipientControlTo.Location = new System.Drawing.Point(0, 50);
            _RecipientControlTo.MinimumSize = new System.Drawing.Size(358, 25);
            _RecipientControlTo.Name = "_RecipientControlTo";
            _RecipientControlTo.ReadOnly = true;
            _RecipientControlTo.Size = new System.Drawing.Size(432, 25);
            _RecipientControlTo.TabIndex = 2;
            _RecipientControlTo.Enter += this._RecipientControls_Enter;
            //
            // _RecipientControlFrom
            //
            _RecipientControlFrom.Dirty = false;
            _RecipientControlFrom.Dock = DockStyle.Top;
            _RecipientControlFrom.Location = new System.Drawing.Point(0, 0);
            _RecipientControlFrom.MinimumSize = new System.Drawing.Size(358, 25);
            _RecipientControlFrom.Name = "_RecipientControlFrom";
            _RecipientControlFrom.ReadOnly = true;
            _RecipientControlFrom.Size = new System.Drawing.Size(432, 25);
            _RecipientControlFrom.TabIndex = 0;
            //
            // RecipientsContextMenuStrip
            //
            this.RecipientsContextMenuStrip.Name = "RecipientsContextMenuStrip";
            this.RecipientsContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            //
            // _RecipientControlOnBenaf
            //
            _RecipientControlOnBenaf.Dirty = false;
            _RecipientControlOnBenaf.Dock = DockStyle.Top;
            _RecipientControlOnBenaf.Location = new System.Drawing.Point(0, 25);
            _RecipientControlOnBenaf.MinimumSize = new System.Drawing.Size(358, 25);
            _RecipientControlOnBenaf.Name = "_RecipientControlOnBenaf";
            _RecipientControlOnBenaf.ReadOnly = true;
            _RecipientControlOnBenaf.Size = new System.Drawing.Size(432, 25);
            _RecipientControlOnBenaf.TabIndex = 1;
            //
            // MailRecipientsContainer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._RecipientControlBCopy);
            this.Controls.Add(this._RecipientControlCopy);
            this.Controls.Add(this._RecipientControlTo);
            this.Controls.Add(this._RecipientControlOnBenaf);
            this.Controls.Add(this._RecipientControlFrom);
            this.Margin = new Padding(0);
            this.Name = "MailRecipientsContainer";
            this.Size = new System.Drawing.Size(432, 131);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
