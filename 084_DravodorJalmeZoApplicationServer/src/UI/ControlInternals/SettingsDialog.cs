/*
 * Dialog code that links the password and auto-connect check boxes, hides two tab pages at run
 * time, and saves the known connection strings on OK. Unchecking save-password disables
 * auto-connect, and that handler runs again because EnabledChanged is also wired to it.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals
{
  public partial class SettingsDialog: Form
  {
    public SettingsDialog()
    {
      InitializeComponent();
    this.Text = string.Format(Resource.ExtendedSettingsForServerConnection, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
    }

    private void savePasswordCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      autoConnectCheckBox.Enabled = savePasswordCheckBox.Checked;
            infoPictureBox.Visible = infoLabel.Visible = savePasswordCheckBox.Checked;
        }

    private void autoConnectCheckBox_StateChanged(object sender, EventArgs e)
    {
      // A disabled auto-connect box must not stay checked, so it is cleared here; this fires
      // CheckedChanged again, which recomputes the same values.
      if (!autoConnectCheckBox.Enabled)
        autoConnectCheckBox.Checked = false;
      // The wait controls are enabled only when auto-connect is both enabled and checked.
      bool a = autoConnectCheckBox.Enabled && autoConnectCheckBox.Checked;
      this.waitBeforeAutoConnectLabel.Enabled =
        this.waitBeforeAutoConnectNumericUpDown.Enabled =
        this.waitBeforeAutoConnectSecondsLabel.Enabled =
        a;
        }

    private void SettingsDialog_Load(object sender, EventArgs e)
    {
      if (this.DesignMode)
        return;
      // Outside the designer, only the known-servers page is left.
      _TabControl.TabPages.Remove(_CommonTabPage);
      _TabControl.TabPages.Remove(_AutoConnectionTabPage);
        }

    private void _OKButton_Click(object sender, EventArgs e)
    {
      try
      {
        _KnownConnectionStringsRegistryControl.Save();
      }
      catch (Exception ex)
      {
        // The OK button carries DialogResult.OK, so the result is reset to keep the dialog open after a failed save.
        MessageBox.Show(ex.ToString(), Resource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.DialogResult = DialogResult.None;
      }
    }
  }
}
