/*
 * Shows a dialog that lists address descriptions with their name and address columns, each with an
 * icon chosen from its type. The OK button is enabled only while at least one row is selected.
 * Pressing OK, or double-clicking a row while OK is enabled, copies the selected rows' address
 * descriptions into SelectedAddresses.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
  public partial class EmailAddressesView : Form
  {
    public EmailAddressesView()
    {
      InitializeComponent();
      _OKbutton.Enabled = false;
    }

    public EmailAddressesView(AddressDescription2[] addresses)
    {
      InitializeComponent();
      LoadAddresses(addresses);
    }

    public void LoadAddresses(AddressDescription2[] addresses)
    {
      for (int i = 0; i < addresses.Length; ++i)
      {
        // The comparison with "SMTP" is case-sensitive. Index 1 and index 0 pick between the two
        // images in the designer's image list, in the order they were keyed.
        int imageIndex = addresses[i].Type == "SMTP" ? 1:0;
        var item = new ListViewItem(addresses[i].Name, imageIndex);
        item.Tag = addresses[i];
        item.SubItems.Add(addresses[i].Address);
        AddressesListView.Items.Add(item);
      }
      if (AddressesListView.Items.Count > 0)
      {
        // The first row is preselected so that OK can be accepted at once after loading.
        AddressesListView.Items[0].Selected = true;
      }
      AddressesListView.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent); 
    }

    #region Code of getting selected addresses

    private AddressDescription2[] _SelectedAddresses;

    /// <summary>
    /// This stays null until OK is pressed or a row is double-clicked. It then holds one entry per
    /// selected row, in selection order.
    /// </summary>
    public AddressDescription2[] SelectedAddresses
    {
      get { return _SelectedAddresses; }
    }

    #endregion

    private void listView1_SelectedIndexChanged(object sender, EventArgs e)
    {
      _OKbutton.Enabled = AddressesListView.SelectedItems.Count > 0;
    }

    private void _OKbutton_Click(object sender, EventArgs e)
    {
      OnOkButtonClick();
    }

    protected virtual void OnOkButtonClick()
    {
      this._SelectedAddresses = new AddressDescription2[AddressesListView.SelectedItems.Count];
      for (int i = 0; i < AddressesListView.SelectedItems.Count; ++i)
      {
        ListViewItem item = AddressesListView.SelectedItems[i];
        // The Tag was set to the row's AddressDescription2 in LoadAddresses, so the cast succeeds
        // for rows added there.
        _SelectedAddresses[i] = item.Tag as AddressDescription2;
      }
    }

    private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (_OKbutton.Enabled)
      {
        OnOkButtonClick();
        // Setting DialogResult on a modal form closes it. The OK button does the same through its
        // designer-set DialogResult.
        this.DialogResult = DialogResult.OK;
      }
    }
  }
}
