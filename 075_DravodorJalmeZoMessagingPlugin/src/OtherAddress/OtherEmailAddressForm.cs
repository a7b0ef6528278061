/*
 * A dialog in which the user types or picks exactly one email address for a From field, then
 * closes with OK so the caller can read SelectedAddress. Typing enables OK, and OK turns the text
 * into items, rejects more than one, and resolves it through ResolveRecipientsHelper. The From
 * control's button opens an address book window in selection mode, limited to distribution lists
 * and contacts. Its accept event replaces the field's content with a single item built from the
 * selected object's address description. WndProc also changes the window's edge behaviour so the
 * user can only resize it sideways.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.AddressBooksView;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using Dravodor.FUIS;
using OID = DS.OID;
using Object = System.Object;
using Message = System.Windows.Forms.Message;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.Messaging.Plugin.OtherAddress {
  public class OtherEmailAddressForm : Form {
    #region Fields

    /// <summary>
    /// The session is used to open objects, resolve recipients and look up address descriptions.
    /// </summary>
    private readonly IJalmeZoSession _Session;
    /// <summary>
    /// The window form and the view below are only assigned inside _ShowAddressBook and are read by
    /// addressBookView_AcceptClick while that window is open modally.
    /// </summary>
    private IWindowForm _WindowForm;
    private IAddressBookView _AddressBookView;
    private System.ComponentModel.IContainer components;
    private RecipientListControl _RecipientListControlFrom;
    private System.Windows.Forms.Button _OKButton;
    private System.Windows.Forms.Button _CancelButton;
    #endregion Fields

    #region Constructor

    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public OtherEmailAddressForm(IJalmeZoSession session)
    {
      InitializeComponent();
      this._Session = session;

      this._OKButton.Enabled = false;
      this._OKButton.Click += this._OKButton_Click;

      this._RecipientListControlFrom.ReadOnly = false;
      this._RecipientListControlFrom.LabelText = Resources.ButtunFromText;
      this._RecipientListControlFrom.Button.Click += this.Button_Click;
      this._RecipientListControlFrom.RichTextBox.RichTextBox.TextChanged += RichTextBox_TextChanged;
    }

    /// <summary>
    /// Syncing first makes the item count match the typed text, so two typed addresses give two
    /// items and the dialog stays open. If ResolveRecipients returns false, the dialog also stays
    /// open and its result is not set.
    /// </summary>
    void _OKButton_Click(object sender, EventArgs e) {
      _RecipientListControlFrom.RichTextBox.SyncTextToItems();
      if(_RecipientListControlFrom.RichTextBox.Items.Count > 1) {
        MessageBox.Show(Resources.OnlyOneEmailMessage, Resources.OnlyOneEmailCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if(!ResolveRecipientsHelper.ResolveRecipients(_Session, false, true, null, _RecipientListControlFrom))
        return;
      DialogResult = DialogResult.OK;
      Close();
    }

    void RichTextBox_TextChanged(object sender, EventArgs e)
    {
      UpdateOKButton();
    }

    /// <summary>
    /// Whitespace-only text counts as empty, so "   " leaves OK disabled.
    /// </summary>
    private void UpdateOKButton()
    {
      _OKButton.Enabled = !string.IsNullOrEmpty(_RecipientListControlFrom.RichTextBox.RichTextBox.Text.Trim());
    }
    #endregion Constructor

    #region Properties
    /// <summary>
    /// Returns the first item, or null when there are none. After OK succeeds, at most one item
    /// exists.
    /// </summary>
    public RichEditItem SelectedAddress
    {
      get {
        if (_RecipientListControlFrom.RichTextBox.Items == null || _RecipientListControlFrom.RichTextBox.Items.Count == 0)
          return null;
        return _RecipientListControlFrom.RichTextBox.Items[0];
      }
    }
    #endregion Properties

    #region Event Handlers

    [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Button")]
    private void Button_Click(Object sender, EventArgs e)
    {
      _ShowAddressBook();
    }
    #endregion Event Handlers

    #region Private Methods
    /// <summary>
    /// Opens the address book container as a selection window and loads it with a site. It stops
    /// quietly if the form is null or is not an IPersistObject. The first inplace view that is an
    /// IAddressBookView is configured, and the loop then breaks. The window is shown modally only
    /// when it is an IDefaultWindowForm.
    /// </summary>
    private void _ShowAddressBook()
    {
      using(new SystemWaitCursor()) {
        using(IObjectHolder objectHolder = _Session.OpenObject(AddressBookContainer.OID)) {
          using (_WindowForm = (IWindowForm)((IInfoManagerSupport)objectHolder.Category).FormInfoManager.OpenForm(FormContext.Window | FormContext.SelectionProvider, null)) {
            if(_WindowForm == null)
              return;
            IPersistObject pobj = _WindowForm as IPersistObject;
            if(pobj == null)
              return;
            _WindowForm.SetSite(_Session.ViewSite);
            IObjectSite os;
            _Session.ViewSite.GetObjectSite(pobj, objectHolder, out os);
            pobj.LoadObject(objectHolder, null, os);

            IDefaultWindowForm dwf = _WindowForm as IDefaultWindowForm;
            try {
              if (dwf != null) {
                IInplaceFormView[] inpViews = dwf.InplaceFormCollectionContainer.FindFormView(AddressesBookView.UniqueName);
                if (inpViews != null)
                  foreach (IInplaceFormView view in inpViews) {
                    _AddressBookView = view.InplaceForm as IAddressBookView;
                    if (_AddressBookView != null) {
                      // When the session has an Inbox folder, it is added as an extra address book
                      // named after the acting user, listing the folder's contents.
                      OID inboxOid = _Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
                      if (!inboxOid.IsEmptyOrUnspecified()) {
                        HashSet<AddressBookContainerInfo> additionalABContainers = _AddressBookView.AdditionalAddressBooks;
                        AddressBookContainerInfo additionalContainer = new AddressBookContainerInfo();
                        additionalContainer.DisplayName = _Session.GetObjectsDisplayNames(new[] { _Session.ActAsUserOID })[0];
                        additionalContainer.Object = _Session.OpenObject(inboxOid);
                        additionalContainer.ContainerTag = MessagesFolder.PR_CONTAINER_CONTENTS;
                        additionalABContainers.Add(additionalContainer);
                      }
                      //Show only distribution lists and contacts
                      OID contactCategoryOID = ApplicationServer.Converters.OID.FromString("00000004965CE00B9254467DA7CD989FE6875E15");
                      // The restriction is an OR of two single-condition ANDs, so a row passes
                      // when its category equals the distribution list category or the contact
                      // category.
                      TableRestrictionHelper trHelper = new TableRestrictionHelper(
                                                            DS.resOR.ConstVal,
                                                            new TableRestrictionHelper(
                                                              DS.resAND.ConstVal,
                                                              new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, DistributionList.CategoryOID, DS.relopEQ.ConstVal)
                                                              ),
                                                            new TableRestrictionHelper(
                                                              DS.resAND.ConstVal,
                                                              new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, contactCategoryOID, DS.relopEQ.ConstVal)
                                                              )
                                                            );
                      _AddressBookView.Restriction = trHelper.GetTableRestriction();
                      // Falls back to the Inbox only when no book is selected yet. If the Inbox
                      // OID is also empty, the selection stays empty.
                      if(_AddressBookView.SelectedAddressBookOID.IsEmptyOrUnspecified())
                        _AddressBookView.SelectedAddressBookOID = inboxOid;
                      _AddressBookView.IsModeSelection = true;
                      _AddressBookView.AcceptClick += this.addressBookView_AcceptClick;
                      _AddressBookView.MultiSelection = false;
                      _AddressBookView.OpenedFromDistributionList = false;
                      break;
                    }
                  }
                // Blocks until the accept handler shuts the window down or the user closes it.
                _WindowForm.ShowModal();
              }
            }
            finally {
              // Detaching the handler here keeps it from staying attached to the view after the
              // window is gone.
              if (_AddressBookView != null)
                _AddressBookView.AcceptClick -= this.addressBookView_AcceptClick;
            }
          }
        }
      }
    }

    /// <summary>
    /// If no usable address is found, the current entry is left as it is, but the window still
    /// closes. It closes only when the save-changes query is not cancelled by the user.
    /// </summary>
    private void addressBookView_AcceptClick(object sender, EventArgs e) {
      if (_WindowForm == null)
        return;
      if (_AddressBookView != null) {
        // Flushes the text typed in the address book's own From box into its items before the
        // selection is read.
        _AddressBookView.MailRecipientsContainer.RecipientListControlFrom.RichTextBox.SyncTextToItems();
        var item = _CreateItemFromOID(_AddressBookView.SelectedOID);
        if (item != null) {
          _RecipientListControlFrom.RichTextBox.Items.Clear();
          _RecipientListControlFrom.RichTextBox.Items.Add(item);
          _OKButton.Enabled = true;
        }
      }
      if (_WindowForm.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
        _WindowForm.Shutdown();
    }

    /// <summary>
    /// Builds an underlined item carrying the address description in Tag. It returns null when no
    /// description is found or when the description's text is empty, and callers treat null as
    /// "nothing picked".
    /// </summary>
    private RichEditItem _CreateItemFromOID(OID objOID) {
      AddressDescription ades = null;
      if (_Session.ObjectDataCategoriesManager.IsObjectBelongsToCategory(objOID, Employee.Category.OID, false))
      {
        AddressDescription[][] addressDescrs = _Session.MessagingManager.GetUsersAddressDescriptions(new[] { objOID });
        // For employees, if several descriptions have type "JALMEZO" (compared
        // case-insensitively), the last one wins.
        for (int i = 0; i < addressDescrs[0].Length; i++)
        {
          if (String.Compare(addressDescrs[0][i].Type, "JALMEZO", true) == 0)
            ades = addressDescrs[0][i];
        }
      }
      else
      {
          // Non-employees take the first description. The lookup runs twice, once to check the
          // count and once to take the element.
          if (_Session.MessagingManager.GetAddressDescriptions(new[] { objOID }).Length > 0)
            ades = _Session.MessagingManager.GetAddressDescriptions(new[] { objOID })[0];
      }
      if (ades == null || string.IsNullOrEmpty(ades.ToString()))
        return null;
      var ret = new RichEditItem() { IsUnderlined = true, Tag = ades };
      return ret;
    }
    #endregion Private Methods

    #region Overrides
    /// <summary>
    /// 132 is the standard non-client hit-test message, and the remapping runs after the base
    /// result is known. Corner hits become side-edge hits, for example 13 and 16 become 10 (left)
    /// and 14 and 17 become 11 (right). Top and bottom edge hits (12 and 15) become 2 (caption), so
    /// dragging them moves the window instead of resizing it vertically.
    /// </summary>
    protected override void WndProc(ref Message m) {
      base.WndProc(ref m);

      if (m.Msg == 132) {
        int value = m.Result.ToInt32();
        if (value == 13 || value == 16)
          m.Result = new IntPtr(10);

        if (value == 14 || value == 17)
          m.Result = new IntPtr(11);

        if (value == 12 || value == 15)
          m.Result = new IntPtr(2);
         }
       }

    /// <summary>
    /// Releases the designer container's components only on explicit disposal, then lets the base
    /// form dispose its controls.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }
    #endregion

    #region InitializeComponent
    /// <summary>
    /// Designer layout: ReadOnly set here is overridden in the constructor. CancelButton makes
    /// Escape close the dialog with DialogResult.Cancel.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OtherEmailAddressForm));
      this._RecipientListControlFrom = new RecipientListControl();
      this._OKButton = new System.Windows.Forms.Button();
      this._CancelButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // _RecipientListControlFrom
      // 
      // We should set Dirty to false to avoid API version incompatibility error when opening objects in Outlook.
      this._RecipientListControlFrom.Dirty = false;
      resources.ApplyResources(this._RecipientListControlFrom, "_RecipientListControlFrom");
      this._RecipientListControlFrom.MinimumSize = new System.Drawing.Size(358, 25);
      this._RecipientListControlFrom.Name = "_RecipientListControlFrom";
      this._RecipientListControlFrom.ReadOnly = true;
      // 
      // _OKButton
      // 
      resources.ApplyResources(this._OKButton, "_OKButton");
      this._OKButton.Name = "_OKButton";
      this._OKButton.UseVisualStyleBackColor = true;
      // 
      // _CancelButton
      // 
      resources.ApplyResources(this._CancelButton, "_CancelButton");
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.UseVisualStyleBackColor = true;
      // 
      // OtherEmailAddressForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._CancelButton;
      this.Controls.Add(this._CancelButton);
      this.Controls.Add(this._OKButton);
      this.Controls.Add(this._RecipientListControlFrom);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OtherEmailAddressForm";
      this.ResumeLayout(false);

    }
    #endregion InitializeComponent
  }
}
