/*
 * Shows the e-mail addresses of the given correspondents in a checkable list and returns the
 * ticked ones through SelectedContacts. Session and Correspondents must be set before the form
 * loads, and loading fails if there are no correspondents. The list is rebuilt on load and again
 * whenever the hide-admin checkbox changes. Ticks the user made are kept across rebuilds in
 * _UserSelectedState. Default ticks come from SelectedByDefaultDepartmentIDs, matched against each
 * contact's IdMailbox. Closing with OK is cancelled while nothing is ticked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using SortOrder = System.Windows.Forms.SortOrder;
using BrimeTro.Client.Components;

namespace BrimeTro.Plugin
{
    public class SelectKorrespondentsForm : Form
    {
        /// <summary>
        /// While admin boxes are hidden, a contact whose ShortAddressName starts with this prefix
        /// is left out of the list.
        /// </summary>
        const string _ADM_PREFIX = "PN:ADM";
        /// <summary>
        /// While admin boxes are hidden, a contact whose ShortAddressName contains this text
        /// anywhere is also left out.
        /// </summary>
        const string _ADM_GATE = "PORTAL-GATE";

        SortOrder _SortOrder;
        /// <summary>
        /// The value -1 means no column is sorted yet, so the next _Sort call on any column chooses
        /// Ascending.
        /// </summary>
        int _CurrentSortedColumn = -1;

        public SelectKorrespondentsForm()
        {
            InitializeComponent();
        }
        public IJalmeZoSession Session { get; set; }
        public OID[] Correspondents{ get; set; }
        public string[] SelectedByDefaultDepartmentIDs { get; set; }
        /// <summary>
        /// Built again on each read from the items ticked right now; each item's Tag is the
        /// ContactEmail set by _FillListView. With nothing ticked it returns an empty array.
        /// </summary>
        internal ContactEmail[] SelectedContacts
        {
            get
            {
                List<ContactEmail> res = new List<ContactEmail>();

                foreach (var item in _ListViewContacts.CheckedItems)
                {
                    ContactEmail contact = (ContactEmail)((ListViewItem)item).Tag;
                    res.Add(contact);
                }

                return res.ToArray();
            }
        }

        private void _FillListView(bool hideAdmAccounts)
        {
            // Resetting the sort state makes the _Sort(0) call at the end always sort ascending by
            // the first column instead of flipping an earlier order.
            _SortOrder = SortOrder.None;
            _CurrentSortedColumn = -1;

            List<ContactEmail> contacts = new List<ContactEmail>();
            // Each correspondent is loaded through Session; a correspondent whose Emails is null
            // or empty adds nothing.
            for (int i = 0; i < Correspondents.Length; i++)
            {
                ContactEmail[] emails = new Correspondent(Session, Correspondents[i]).Emails;

                if (emails != null && emails.Length != 0)
                {
                    contacts.AddRange(emails);
                }
            }

            // Case-insensitive keys, so a default ID still matches an IdMailbox that differs only
            // in letter case; only ContainsKey is used on it below.
            Dictionary<string, object> defSelected =
                new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

            if (SelectedByDefaultDepartmentIDs != null && SelectedByDefaultDepartmentIDs.Length != 0)
            {
                Sets.FillDictionary(defSelected, SelectedByDefaultDepartmentIDs);
            }

            // Before the old items are cleared, their ticks are copied into _UserSelectedState and
            // an untick removes the ID. Contacts hidden by the filter have no item, so their saved
            // state stays. On the first fill the list is empty and this loop does nothing.
            for (int i = 0; i < _ListViewContacts.Items.Count; i++)
            {
                ListViewItem item = _ListViewContacts.Items[i];
                ContactEmail contact = (ContactEmail)item.Tag;

                if (item.Checked)
                {
                    _UserSelectedState[contact.ID] = null;
                }
                else
                {
                    _UserSelectedState.Remove(contact.ID);
                }
            }
            _ListViewContacts.BeginUpdate();
            _ListViewContacts.Items.Clear();

            // The count is taken before filtering, so the no-contacts label appears only when no
            // correspondent has any address; if the filter hides every contact, the list is simply
            // empty.
            if (contacts.Count > 0)
            {
                foreach (var contact in contacts)
                {
                    if (!hideAdmAccounts || (!contact.ShortAddressName.StartsWith(_ADM_PREFIX) && !contact.ShortAddressName.Contains(_ADM_GATE)))
                    {
                        // First column shows the name, second the short address; example: with
                        // "a@x" in the defaults, a contact whose IdMailbox is "A@X" starts ticked.
                        ListViewItem item = new ListViewItem(contact.Name)
                        {
                            Tag = contact,
                            Checked = defSelected.ContainsKey(contact.IdMailbox)
                        };
                        ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem()
                        {
                            Text = contact.ShortAddressName
                        };
                        item.SubItems.Add(subItem);
                        // This can only add a tick, so a contact ticked by default comes back
                        // ticked after a rebuild even if the user cleared it.
                        if (_UserSelectedState.ContainsKey(contact.ID)) {
                            item.Checked = true;
                        }
                        _ListViewContacts.Items.Add(item);
                    }
                }
            }
            else
            {
                _LabelNoContacts.Visible = true;
            }
            _Sort(0);
            _ListViewContacts.EndUpdate();
        }

        /// <summary>
        /// The CheckedChanged handler is attached only after the first fill, because setting
        /// Checked to true here would otherwise start a second rebuild.
        /// </summary>
        private void SelectKorrespondentsForm_Load(object sender, EventArgs e)
        {
            if (Correspondents == null || Correspondents.Length == 0)
            {
                throw new System.ApplicationException("Correspondents not specified");
            }

            bool hideAdmAccounts = true;
            _CheckBoxHideAdmBoxes.Checked = hideAdmAccounts;
            _FillListView(hideAdmAccounts);
            _CheckBoxHideAdmBoxes.CheckedChanged += new EventHandler(_CheckBoxHideAdmBoxes_CheckedChanged);

        }

        private bool _Validate()
        {
            bool res = true;
            string error = Resource.SelectCorrespondents;

            // The old error is cleared first so that a passing check leaves no icon behind.
            _ErrorProvider.SetError(_ButtonOK, null);

            if (_ListViewContacts.CheckedItems.Count == 0)
            {
                res = false;
            }
            if (!res)
            {
                _ErrorProvider.SetError(_ButtonOK, error);
                _ErrorProvider.SetIconAlignment(_ButtonOK, ErrorIconAlignment.MiddleLeft);
            }

            return res;
        }
        private void SelectKorrespondentsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is checked; Cancel or closing the window skips validation. Setting
            // e.Cancel keeps the dialog open with the error icon showing.
            if (this.DialogResult == DialogResult.OK)
            {
                bool cancel = !_Validate();
                e.Cancel = cancel;
            }
        }
        private void _Sort(int column)
        {
            // The order flips only when the same column is clicked again while ascending. Example:
            // clicking column 1 three times gives Ascending, Descending, Ascending, and switching
            // to another column always starts Ascending.
            _SortOrder =
                _SortOrder == SortOrder.Ascending && column == _CurrentSortedColumn ?
                SortOrder.Descending : SortOrder.Ascending;

            _CurrentSortedColumn = column;

            // Assigning a new comparer makes the ListView sort its items again.
            _ListViewContacts.ListViewItemSorter = new ListViewContactsItemComparer(column, _SortOrder);
        }
        private void _ListViewContacts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int column = e.Column;

            _Sort(column);
        }
        private void _CheckBoxHideAdmBoxes_CheckedChanged(object sender, EventArgs e)
        {
            _FillListView(_CheckBoxHideAdmBoxes.Checked);
        }

        /// <summary>
        /// A set of contact IDs the user ticked; the values are always null. It lasts for the life
        /// of the form and compares OIDs with the given comparer.
        /// </summary>
        Dictionary<OID, object> _UserSelectedState = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        private void _ListViewContacts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Keeps OK disabled while nothing is ticked, in addition to the check made when the
            // form closes.
            _ButtonOK.Enabled = _ListViewContacts.CheckedItems.Count > 0;
        }

        private IContainer components;
        private Button _ButtonCancel;
        private Button _ButtonOK;
        private Label _LabelMain;
        private Label _LabelDescr;
        private PictureBox pictureBox1;
        private ErrorProvider _ErrorProvider;
        private Label _LabelNoContacts;
        private ListView _ListViewContacts;
        private ColumnHeader _СolumnHeaderName;
        private ColumnHeader _ColumnHeaderAddr;
        private CheckBox _CheckBoxHideAdmBoxes;

        /// <summary>
        /// components owns the ErrorProvider, so it is released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The hide-admin checkbox's CheckedChanged is deliberately not wired here; the Load
        /// handler attaches it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectKorrespondentsForm));
            this._ButtonCancel = new Button();
            this._ButtonOK = new Button();
            this._LabelMain = new Label();
            this._LabelDescr = new Label();
            this.pictureBox1 = new PictureBox();
            this._ErrorProvider = new ErrorProvider(this.components);
            this._LabelNoContacts = new Label();
            this._ListViewContacts = new ListView();
            this._СolumnHeaderName = new ColumnHeader();
            this._ColumnHeaderAddr = new ColumnHeader();
            this._CheckBoxHideAdmBoxes = new CheckBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource.ImageSendDocument;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _LabelNoContacts
            // 
            resources.ApplyResources(this._LabelNoContacts, "_LabelNoContacts");
            this._LabelNoContacts.BackColor = SystemColors.Window;
            this._LabelNoContacts.Name = "_LabelNoContacts";
            // 
            // _ListViewContacts
            // 
            resources.ApplyResources(this._ListViewContacts, "_ListViewContacts");
            this._ListViewContacts.CheckBoxes = true;
            this._ListViewContacts.Columns.AddRange(new ColumnHeader[] {
                this._СolumnHeaderName,
                this._ColumnHeaderAddr});
            this._ListViewContacts.FullRowSelect = true;
            this._ListViewContacts.HideSelection = false;
            this._ListViewContacts.Name = "_ListViewContacts";
            this._ListViewContacts.UseCompatibleStateImageBehavior = false;
            this._ListViewContacts.View = View.Details;
            this._ListViewContacts.ColumnClick += new ColumnClickEventHandler(this._ListViewContacts_ColumnClick);
            this._ListViewContacts.ItemChecked += new ItemCheckedEventHandler(this._ListViewContacts_ItemChecked);
            // 
            // _СolumnHeaderName
            // 
            resources.ApplyResources(this._СolumnHeaderName, "_СolumnHeaderName");
            // 
            // _ColumnHeaderAddr
            // 
            resources.ApplyResources(this._ColumnHeaderAddr, "_ColumnHeaderAddr");
            // 
            // _CheckBoxHideAdmBoxes
            // 
            resources.ApplyResources(this._CheckBoxHideAdmBoxes, "_CheckBoxHideAdmBoxes");
            this._CheckBoxHideAdmBoxes.Name = "_CheckBoxHideAdmBoxes";
            this._CheckBoxHideAdmBoxes.UseVisualStyleBackColor = true;
            // 
            // SelectKorrespondentsForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckBoxHideAdmBoxes);
            this.Controls.Add(this._LabelNoContacts);
            this.Controls.Add(this._ListViewContacts);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectKorrespondentsForm";
            this.FormClosing += new FormClosingEventHandler(this.SelectKorrespondentsForm_FormClosing);
            this.Load += new EventHandler(this.SelectKorrespondentsForm_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
