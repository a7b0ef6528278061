/*
 * A modal picker around an ActorsListEx that the caller configures before ShowDialog. Choosing
 * objects in the list raises SelectedObjectsChoosed, which closes the dialog with OK just as the
 * OK button does. List settings are loaded under the key ChooseActorsForm and saved again when the
 * form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
  /// <summary>
  ///   Dialog der Akteure der Berechtigung für ein Objekt wählt
  /// </summary>
  public class ChooseActorsForm : Form
  {
    private IContainer components;
    private Button _ButtonOK;
    private Button _ButtonCancel;
    public ActorsListEx ActorsListEx;

    public ChooseActorsForm()
    {
      InitializeComponent();
      FontApplier.ApplyFont(this);

      ActorsListEx.SelectionProvider.SelectedObjectsChoosed += this.SelectionProvider_SelectedObjectsChoosed;
      ActorsListEx.ShowFilter = true;
    }

    void SelectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
    {
      // Setting DialogResult closes the modal dialog, so choosing in the list acts like pressing
      // OK.
      this.DialogResult = DialogResult.OK;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      this.ActorsListEx.SettingsKey = "ChooseActorsForm";

      this.ActorsListEx.LoadComponentSettings();
    }

    protected override void OnClosed(EventArgs e)
    {
      // Saved on close so that the next instance restores the list settings under the same key.
      this.ActorsListEx.SaveComponentSettings();
      base.OnClosed(e);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ChooseActorsForm));
      this._ButtonOK = new Button();
      this._ButtonCancel = new Button();
      this.ActorsListEx = new ActorsListEx();
      this.SuspendLayout();
      // 
      // _ButtonOK
      // 
      resources.ApplyResources(this._ButtonOK, "_ButtonOK");
      this._ButtonOK.DialogResult = DialogResult.OK;
      this._ButtonOK.Name = "_ButtonOK";
      this._ButtonOK.UseVisualStyleBackColor = true;
      // 
      // _ButtonCancel
      // 
      resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
      this._ButtonCancel.DialogResult = DialogResult.Cancel;
      this._ButtonCancel.Name = "_ButtonCancel";
      this._ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // ActorsListEx
      // 
      resources.ApplyResources(this.ActorsListEx, "ActorsListEx");
      this.ActorsListEx.HideAdministrator = true;
      this.ActorsListEx.HideAdministratorsGroup = true;
      this.ActorsListEx.Name = "ActorsListEx";
      this.ActorsListEx.ShowFilter = true;
      // 
      // ChooseActorsForm
      // 
      this.AcceptButton = this._ButtonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this._ButtonCancel;
      this.Controls.Add(this.ActorsListEx);
      this.Controls.Add(this._ButtonCancel);
      this.Controls.Add(this._ButtonOK);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ChooseActorsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ActorsListEx.SettingsKey = "ChooseActorsForm";
      this.ActorsListEx.LoadComponentSettings();
      this.ResumeLayout(false);
    }
  }
}
