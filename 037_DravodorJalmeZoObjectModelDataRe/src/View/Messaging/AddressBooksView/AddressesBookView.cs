namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.AddressBooksView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2;
    using DS;
    using OID = DS.OID;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

    /// <summary>
    /// The address book: the form of the address books container object. The system address
    /// books (the container's AddressBooks) and the books callers add (AdditionalAddressBooks,
    /// e.g. the user's contacts) are the roots of the tree; the list shows the entries of the
    /// selected book.
    /// In selection mode (opened from a message's To/Cc/Bcc buttons) the view carries its own
    /// recipient fields: a field's button, or a double click in the list, adds the selected
    /// entries to the field, and OK raises AcceptClick, on which the caller copies the fields
    /// back. With MultiSelection off (picking the sender) OK takes the entry selected in the list
    /// (SelectedOID). Opened from a distribution list, the view shows one members field
    /// (DistributionActorsPanel) instead.
    /// Written for the rebuild from its callers (MailRecipientsContainer, DistributionList, part
    /// 075's OtherEmailAddressForm) and its registration (a selection form of the
    /// "Address books container" category with ObjectContainerSelectionForm2's actions).
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class AddressesBookView : ObjectContainerSelectionForm2, IAddressBookView
    {
        public new static readonly string UniqueName = typeof(AddressesBookView).FullName;

        private readonly HashSet<AddressBookContainerInfo> _AdditionalAddressBooks = new HashSet<AddressBookContainerInfo>();
        private readonly List<OID> _ExcludeAddressBooks = new List<OID>();

        private readonly Panel _RecipientsPanel = new Panel();
        private readonly MailRecipientsContainer _MailRecipientsContainer = new MailRecipientsContainer();
        private readonly RecipientListControl _DistributionActorsPanel = new RecipientListControl();

        private bool _IsModeSelection;
        private bool _OpenedFromDistributionList;
        private OID _SelectedOID = OIDConverter.Unspecified;

        public AddressesBookView()
        {
            // The tree of books is the point of this form, so it is always shown.
            this.ShowTreeViewPanel = true;
            this.SelectionMode = SelectionModeEnum.MultiSelect;

            this._InitializeRecipientsPanel();

            this.SelectedObjectsChoosed += this._AddressesBookView_SelectedObjectsChoosed;
            this._OKButton.EnabledChanged += this._OKButton_EnabledChanged;
        }

        #region IAddressBookView

        /// <summary>
        /// Raised by OK in selection mode or when opened from a distribution list; the caller
        /// reads the fields (or SelectedOID) and closes the window.
        /// </summary>
        public event EventHandler AcceptClick;

        public bool IsModeSelection
        {
            get { return this._IsModeSelection; }
            set
            {
                this._IsModeSelection = value;
                this._UpdateRecipientsPanel();
            }
        }

        public bool OpenedFromDistributionList
        {
            get { return this._OpenedFromDistributionList; }
            set
            {
                this._OpenedFromDistributionList = value;
                this._UpdateRecipientsPanel();
            }
        }

        public TableRestriction Restriction
        {
            get { return this.ContentsRestriction ?? default(TableRestriction); }
            set { this.ContentsRestriction = value; }
        }

        public IRecipientListControl DistributionActorsPanel
        {
            get { return this._DistributionActorsPanel; }
        }

        public IMailRecipientsContainer MailRecipientsContainer
        {
            get { return this._MailRecipientsContainer; }
        }

        /// <summary>
        /// False lets only one entry be selected (picking the sender); the recipient fields are
        /// then hidden.
        /// </summary>
        bool IAddressBookView.MultiSelection
        {
            get { return this.SelectionMode == SelectionModeEnum.MultiSelect; }
            set
            {
                this.SelectionMode = value ? SelectionModeEnum.MultiSelect : SelectionModeEnum.SingleSelect;
                this.MultiSelection = value;
                this._UpdateRecipientsPanel();
            }
        }

        /// <summary>
        /// The entry chosen with OK in single selection; setting it selects the entry in the list.
        /// </summary>
        public OID SelectedOID
        {
            get
            {
                List<OID> selected = this._GetSelectedOIDs();
                return selected.Count > 0 ? selected[0] : this._SelectedOID;
            }
            set
            {
                this._SelectedOID = value;
                if (!value.IsEmptyOrUnspecified())
                {
                    this.SetSelection(new OID[] { value });
                }
            }
        }

        public HashSet<AddressBookContainerInfo> AdditionalAddressBooks
        {
            get { return this._AdditionalAddressBooks; }
        }

        public List<OID> ExcludeAddressBooks
        {
            get { return this._ExcludeAddressBooks; }
        }

        /// <summary>
        /// The book shown; set before the form is shown, it is the one selected first.
        /// </summary>
        public OID SelectedAddressBookOID
        {
            get { return this.SelectedRoot; }
            set
            {
                if (!value.IsEmptyOrUnspecified())
                {
                    this.SelectedRoot = value;
                }
            }
        }

        #endregion

        #region Overrides

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            this._UpdateRecipientsPanel();
        }

        public override void InstallInContainerComplete(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            // The window lays the book out in its own area: scrolled to the designer places of its hidden bars, the fields and OK
            // stood below the window.
            ScrollableControl container = this.InplaceFormCollectionContainer as ScrollableControl;
            if (container != null)
            {
                container.AutoScroll = false;
            }
        }

        /// <summary>
        /// The roots are the books, not the container object the form is opened on.
        /// </summary>
        protected override void InitializeObjectContainerSelectionForm2()
        {
            base.InitializeObjectContainerSelectionForm2();

            // The container object stays the caller's; only the books are roots (and are
            // disposed by the base form with the roots).
            this.ObjectHolderToContainerTag.Remove(this.ObjectHolder);

            this._LoadSystemAddressBooks();

            TPropertyTag foldersTag = AddressBookFolder.Attributes.Folders.Tag;
            foreach (AddressBookContainerInfo info in this._AdditionalAddressBooks)
            {
                if (info == null || info.Object == null)
                {
                    continue;
                }
                this.ObjectHolderToContainerTag[info.Object] = foldersTag;
                // A book given by its folders tag lists its records, otherwise the given
                // container.
                this.ObjectOIDToContainerTag[info.Object.Id] = PropertyTag.Equals(info.ContainerTag, foldersTag)
                    ? this.DefaultContainerContentsTag
                    : info.ContainerTag;
            }

            this._IsTreeViewPopulated = false;
        }

        /// <summary>
        /// OK accepts: in selection mode or from a distribution list it raises AcceptClick (with
        /// the list's entry as SelectedOID when picking one); otherwise it chooses the selected
        /// entries as any selection form does.
        /// </summary>
        protected override void InternalProcessOkButtonClick()
        {
            if (this.AcceptClick == null || (!this._IsModeSelection && !this._OpenedFromDistributionList))
            {
                base.InternalProcessOkButtonClick();
                return;
            }

            List<OID> selected = this._GetSelectedOIDs();
            if (selected.Count > 0)
            {
                this._SelectedOID = selected[0];
            }

            this.AcceptClick(this, EventArgs.Empty);
        }

        #endregion

        #region Recipients panel

        private void _InitializeRecipientsPanel()
        {
            this.SuspendLayout();

            this._MailRecipientsContainer.Dock = DockStyle.Top;
            // The fields of this view add the list's entries; they never open another address book.
            this._MailRecipientsContainer.EnableShowAddressBook = false;
            this._MailRecipientsContainer.RecipientListControlFrom.Control.Visible = false;
            this._MailRecipientsContainer.RecipientListControlOnBenaf.Control.Visible = false;
            this._MailRecipientsContainer.RecipientListControlBlindCopy.Control.Visible = true;
            // No message is loaded into these fields, so they are made editable here: each shows its button, which adds the entries.
            this._MailRecipientsContainer.ReadOnly = false;
            this._MailRecipientsContainer.RecipientListControlTo.LabelText = MailRecipientContainer.Resource.RecipientControlTo_Caption;
            this._MailRecipientsContainer.RecipientListControlCopy.LabelText = MailRecipientContainer.Resource.RecipientControlCopy_Caption;
            this._MailRecipientsContainer.RecipientListControlBlindCopy.LabelText = MailRecipientContainer.Resource.RecipientControlBCopy_Caption;

            this._DistributionActorsPanel.Dock = DockStyle.Top;
            this._DistributionActorsPanel.LabelText = Resource.MembersLabelText;
            this._DistributionActorsPanel.MailRecipientsContainer = this._MailRecipientsContainer;
            this._DistributionActorsPanel.SetMailField(MailField.To);

            this._RecipientsPanel.Dock = DockStyle.Bottom;
            this._RecipientsPanel.AutoSize = true;
            this._RecipientsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._RecipientsPanel.Name = "_RecipientsPanel";
            this._RecipientsPanel.Controls.Add(this._DistributionActorsPanel);
            this._RecipientsPanel.Controls.Add(this._MailRecipientsContainer);
            this._RecipientsPanel.Visible = false;

            this.Controls.Add(this._RecipientsPanel);
            // Above the OK/Cancel panel.
            this.Controls.SetChildIndex(this._RecipientsPanel, this.Controls.GetChildIndex(this._ButtonsPanel));

            this._MailRecipientsContainer.RecipientListControlTo.Button.Click += this._FieldButton_Click;
            this._MailRecipientsContainer.RecipientListControlCopy.Button.Click += this._FieldButton_Click;
            this._MailRecipientsContainer.RecipientListControlBlindCopy.Button.Click += this._FieldButton_Click;
            this._DistributionActorsPanel.Button.Click += this._FieldButton_Click;

            this.ResumeLayout(false);
        }

        private bool _ShowsRecipientFields
        {
            get { return this._IsModeSelection && !this._OpenedFromDistributionList && this.SelectionMode == SelectionModeEnum.MultiSelect; }
        }

        private void _UpdateRecipientsPanel()
        {
            bool recipients = this._ShowsRecipientFields;

            this._MailRecipientsContainer.Visible = recipients;
            this._DistributionActorsPanel.Visible = this._OpenedFromDistributionList;
            this._RecipientsPanel.Visible = recipients || this._OpenedFromDistributionList;

            if (this._RecipientsPanel.Visible)
            {
                // Filled fields can be accepted with nothing selected in the list.
                this._OKButton.Enabled = true;
            }
        }

        private void _OKButton_EnabledChanged(object sender, EventArgs e)
        {
            // The base form enables OK only while entries are selected in the list.
            if (this._RecipientsPanel.Visible && !this._OKButton.Enabled)
            {
                this._OKButton.Enabled = true;
            }
        }

        private void _FieldButton_Click(object sender, EventArgs e)
        {
            IRecipientListControl field = this._FindField(sender as Control);
            if (field != null)
            {
                this._AddSelectedEntries(field);
            }
        }

        private IRecipientListControl _FindField(Control button)
        {
            if (button == null)
            {
                return null;
            }
            foreach (IRecipientListControl field in new IRecipientListControl[]
                {
                    this._MailRecipientsContainer.RecipientListControlTo,
                    this._MailRecipientsContainer.RecipientListControlCopy,
                    this._MailRecipientsContainer.RecipientListControlBlindCopy,
                    this._DistributionActorsPanel
                })
            {
                if (field.Button == button)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// A double click in the list: adds the entries to the members field, or to the recipient
        /// field last worked in (To by default); when picking one entry, accepts it.
        /// </summary>
        private void _AddressesBookView_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            if (this._OpenedFromDistributionList)
            {
                this._AddSelectedEntries(this._DistributionActorsPanel);
            }
            else if (this._ShowsRecipientFields)
            {
                IRecipientListControl field = this._MailRecipientsContainer.SelectedRecipientControl;
                if (field == null || field.MailField == MailField.From || field.MailField == MailField.OnBenaf)
                {
                    field = this._MailRecipientsContainer.RecipientListControlTo;
                }
                this._AddSelectedEntries(field);
            }
            else if (this._IsModeSelection && this.AcceptClick != null)
            {
                this.InternalProcessOkButtonClick();
            }
        }

        /// <summary>
        /// Adds the list's selected entries to a field, each as its e-mail address; entries
        /// without one, and addresses already in the field, are skipped.
        /// </summary>
        private void _AddSelectedEntries(IRecipientListControl field)
        {
            List<OID> selected = this._GetSelectedOIDs();
            if (selected.Count == 0 || this.ObjectHolder == null)
            {
                return;
            }

            IRichTextBox richTextBox = field.RichTextBox;
            richTextBox.SyncTextToItems();

            int withoutAddress = 0;
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                foreach (OID oid in selected)
                {
                    RichEditItem item = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailRecipientsContainer.CreateItemFromOID(this.Session, oid);
                    AddressDescription address = item == null ? null : item.Tag as AddressDescription;
                    if (address == null)
                    {
                        withoutAddress++;
                        continue;
                    }

                    // Distribution list members are read as AddressDescription2 with the entry's id.
                    AddressDescription2 address2 = address as AddressDescription2;
                    if (address2 == null)
                    {
                        address2 = new AddressDescription2(address);
                        item.Tag = address2;
                    }
                    if (address2.ObjectOID.IsEmptyOrUnspecified())
                    {
                        address2.ObjectOID = oid;
                    }

                    if (!_Contains(richTextBox, address2))
                    {
                        richTextBox.Items.Add(item);
                    }
                }
            }
            // The field's text shows the added entries (OK copies the fields back from their text).
            richTextBox.SyncItemsToText();

            field.Dirty = true;

            if (withoutAddress > 0 && withoutAddress == selected.Count)
            {
                MessageBox.Show(this, Resource.NoAddressText, Resource.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private static bool _Contains(IRichTextBox richTextBox, AddressDescription address)
        {
            foreach (RichEditItem existing in richTextBox.Items)
            {
                AddressDescription existingAddress = existing.Tag as AddressDescription;
                if (existingAddress != null
                    && string.Compare(existingAddress.Address, address.Address, StringComparison.OrdinalIgnoreCase) == 0
                    && string.Compare(existingAddress.Type, address.Type, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private List<OID> _GetSelectedOIDs()
        {
            if (this._ObjectContainerInplaceForm == null || this._ObjectContainerInplaceForm.ObjectContainerView == null)
            {
                return new List<OID>();
            }
            return SelectionProviderHelper.GetSelectedOIDs(this._ObjectContainerInplaceForm.ObjectContainerView.Selection);
        }

        #endregion

        #region Address books

        /// <summary>
        /// The system books: the AddressBooks container of the form's object, less the excluded
        /// ones. They show their folders in the tree and their users in the list.
        /// </summary>
        private void _LoadSystemAddressBooks()
        {
            IObjectHolder container = this.ObjectHolder;
            if (container == null)
            {
                return;
            }

            container.ReSetFetchedAttributes(AddressBookContainer.Attributes.AddressBooks.Tag);
            IObjectPropertyHolder booksProperty = container[AddressBookContainer.Attributes.AddressBooks.Tag];
            if (booksProperty == null || booksProperty.Attribute == null || !booksProperty.Exists)
            {
                return;
            }

            using (IObjectContainer booksContainer = booksProperty.OpenChildrenObjectsContainer())
            {
                // The holders become roots, which the base form disposes.
                booksContainer.AutoDisposeQueryObjects = false;
                IObjectHolder[] books = booksContainer.QueryObjects(0, true);
                if (books == null)
                {
                    return;
                }

                foreach (IObjectHolder book in books)
                {
                    if (this._IsExcluded(book.Id))
                    {
                        book.Dispose();
                        continue;
                    }
                    this.ObjectHolderToContainerTag[book] = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FoldersContainer;
                    this.ObjectOIDToContainerTag[book.Id] = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
                }
            }
        }

        private bool _IsExcluded(OID oid)
        {
            foreach (OID excluded in this._ExcludeAddressBooks)
            {
                if (OIDConverter.Equals(excluded, oid))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
