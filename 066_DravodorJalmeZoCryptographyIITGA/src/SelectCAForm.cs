/*
 * Shows the given CAs in a drop-down list, one item per array element in array order. Each item
 * displays the first issuer CN of its CA. OK starts disabled and is enabled only while an item is
 * selected.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
  public partial class SelectCAForm : Form
  {
    public SelectCAForm(CA[] cas)
    {
      InitializeComponent();

      for (int i = 0; i < cas.Length; i++)
      {
        CAComboBoxItem item = new CAComboBoxItem(cas[i]);
        this._CAComboBox.Items.Add(item);
      }
      // Until the user picks an item, only Cancel can close the dialog.
      this._OKButton.Enabled = false;
      this._CAComboBox.SelectedIndexChanged += new System.EventHandler(this._CAComboBox_SelectedIndexChanged);
    }

    private void _CAComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      _OKButton.Enabled = false;
      if (_CAComboBox.SelectedIndex != -1)
        _OKButton.Enabled = true;
    }

    public class CAComboBoxItem
    {
      public CAComboBoxItem(CA ca)
      {
        CertificateAuthority = ca;
      }

      public CA CertificateAuthority { get; private set; }

      public override string ToString()
      {
        // The combo box calls ToString for the text of each item, so the list shows the first
        // entry of issuerCNs.
        return CertificateAuthority.issuerCNs[0];
      }

    }

    public CA SelectedCA
    {
      get
      {
        // Unwraps the selected item to get its CA; the OK button is enabled only while an item is
        // selected.
        return (_CAComboBox.SelectedItem as CAComboBoxItem).CertificateAuthority;
      }
    }
  }
}
