/*
 * A fixed-size dialog that edits an AccountOptions flag value and reports whether login updates
 * for existing users should be skipped. The caller sets Options before the form loads. The Load
 * handler then sets the Disabled checkbox from that value, and the checkbox handler writes the
 * Disabled bit back, so Options can be read back once the dialog closes. OK and Cancel close the
 * dialog with the matching DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV {
  public class AccountOptionsForm : Form {
    public AccountOptionsForm() {
      InitializeComponent();
      FontApplier.ApplyFont(this);
    }

    /// <summary>
    /// Flag value shared by the property, the Load handler and the checkbox handler; it holds no
    /// flags until the caller sets Options.
    /// </summary>
    AccountOptions _Options;

    public AccountOptions Options {
      get { return _Options;  }
      set { _Options = value; }
    }

    /// <summary>
    /// Runs after the caller has set Options, and only the Disabled flag sets the
    /// checkbox. Setting Checked raises CheckedChanged, which writes the same bit back into
    /// _Options.
    /// </summary>
    void AccountOptionsForm_Load(object sender, EventArgs e) {
      _CheckBoxDisableAccount.Checked = false;
      if ((_Options & AccountOptions.Disabled) != 0) {
        _CheckBoxDisableAccount.Checked = true;
      }
    }

    /// <summary>
    /// Only the Disabled bit changes here; every other bit of _Options keeps its value.
    /// </summary>
    void _CheckBoxDisableAccount_CheckedChanged(object sender, EventArgs e) {
      if (_CheckBoxDisableAccount.Checked) {
        _Options |= AccountOptions.Disabled;
      } else {
        _Options &= ~AccountOptions.Disabled;
      }
    }

    void _CheckBoxNoLoginUpdate_CheckedChanged(object sender, EventArgs e) {
    }

    /// <summary>
    /// Read straight from the checkbox at the time of the call; the form keeps no separate copy of
    /// it.
    /// </summary>
    public bool DoNotUpdateLoginForExistingUsers {
      get { return _CheckBoxNoLoginUpdate.Checked; }
    }

    IContainer components = null;
    CheckBox _CheckBoxDisableAccount;
    Button _ButtonCancel;
    Button _ButtonOK;
    CheckBox _CheckBoxNoLoginUpdate;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void InitializeComponent() {
      var resources = new ComponentResourceManager(typeof(AccountOptionsForm));
      _CheckBoxDisableAccount = new CheckBox();
      _ButtonCancel = new Button();
      _ButtonOK = new Button();
      _CheckBoxNoLoginUpdate = new CheckBox();
      SuspendLayout();

      resources.ApplyResources(_CheckBoxDisableAccount, "_CheckBoxDisableAccount");
      _CheckBoxDisableAccount.ImageKey = Resource.NoDepartmentProperty;
      _CheckBoxDisableAccount.Name = "_CheckBoxDisableAccount";
      _CheckBoxDisableAccount.UseVisualStyleBackColor = true;
      _CheckBoxDisableAccount.CheckedChanged += new EventHandler(_CheckBoxDisableAccount_CheckedChanged);

      resources.ApplyResources(_ButtonCancel, "_ButtonCancel");
      _ButtonCancel.DialogResult = DialogResult.Cancel;
      _ButtonCancel.ImageKey = Resource.NoDepartmentProperty;
      _ButtonCancel.Name = "_ButtonCancel";
      _ButtonCancel.UseVisualStyleBackColor = true;

      resources.ApplyResources(_ButtonOK, "_ButtonOK");
      _ButtonOK.DialogResult = DialogResult.OK;
      _ButtonOK.ImageKey = Resource.NoDepartmentProperty;
      _ButtonOK.Name = "_ButtonOK";
      _ButtonOK.UseVisualStyleBackColor = true;

      resources.ApplyResources(_CheckBoxNoLoginUpdate, "_CheckBoxNoLoginUpdate");
      _CheckBoxNoLoginUpdate.Name = "_CheckBoxNoLoginUpdate";
      _CheckBoxNoLoginUpdate.UseVisualStyleBackColor = true;
      _CheckBoxNoLoginUpdate.CheckedChanged += new EventHandler(_CheckBoxNoLoginUpdate_CheckedChanged);

      AcceptButton = _ButtonOK;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = _ButtonCancel;
      Controls.Add(_CheckBoxNoLoginUpdate);
      Controls.Add(_ButtonOK);
      Controls.Add(_ButtonCancel);
      Controls.Add(_CheckBoxDisableAccount);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "AccountOptionsForm";
      Load += new EventHandler(AccountOptionsForm_Load);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
