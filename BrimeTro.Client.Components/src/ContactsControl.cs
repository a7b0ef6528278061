// BrimeTro.Client.Components (no part holds it): written from its caller, 223's SelectCorrespondentForm (Initialize, GetSelectedContacts).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrimeTro.Client.Components
{
    /// <summary>
    /// Lists the contacts of a correspondent (name and address) and tells which of them the user selected.
    /// </summary>
    public class ContactsControl : UserControl
    {
        private ListView _ListViewContacts;
        private ColumnHeader _ColumnHeaderName;
        private ColumnHeader _ColumnHeaderAddress;

        public ContactsControl()
        {
            _ListViewContacts = new ListView();
            _ColumnHeaderName = new ColumnHeader() { Width = 200 };
            _ColumnHeaderAddress = new ColumnHeader() { Width = 200 };
            _ListViewContacts.Columns.AddRange(new ColumnHeader[] { _ColumnHeaderName, _ColumnHeaderAddress });
            _ListViewContacts.Dock = DockStyle.Fill;
            _ListViewContacts.FullRowSelect = true;
            _ListViewContacts.HideSelection = false;
            _ListViewContacts.View = View.Details;
            _ListViewContacts.Name = "_ListViewContacts";
            Controls.Add(_ListViewContacts);
            Name = "ContactsControl";
        }

        /// <summary>Shows the given contacts; null or empty clears the list. A single contact is selected at once.</summary>
        public void Initialize(ContactEmail[] contacts)
        {
            _ListViewContacts.BeginUpdate();
            _ListViewContacts.Items.Clear();
            if (contacts != null)
            {
                foreach (ContactEmail contact in contacts)
                {
                    ListViewItem item = new ListViewItem(contact.Name) { Tag = contact };
                    item.SubItems.Add(contact.ShortAddressName);
                    _ListViewContacts.Items.Add(item);
                }
                if (contacts.Length == 1)
                    _ListViewContacts.Items[0].Selected = true;
            }
            _ListViewContacts.EndUpdate();
        }

        /// <summary>The selected contacts in list order; empty when none is selected.</summary>
        public ContactEmail[] GetSelectedContacts()
        {
            List<ContactEmail> result = new List<ContactEmail>();
            foreach (ListViewItem item in _ListViewContacts.SelectedItems)
                result.Add((ContactEmail)item.Tag);
            return result.ToArray();
        }
    }
}
