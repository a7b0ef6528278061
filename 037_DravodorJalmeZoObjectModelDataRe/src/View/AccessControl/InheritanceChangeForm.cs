/*
 * A three-way question shown when inheritance is switched off: Copy closes with Yes, Remove with
 * No, and Cancel or Escape with Cancel through CancelButton. The caller maps Yes to ResetAndCopy
 * and No to Reset, and treats Cancel as undoing the uncheck.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
  /// <summary>
  /// Dialog, der die Entscheidung erbt, kopiert oder entfernt, die im System gesteuert werden 
  /// wird, wenn der Benutzer die Berechtigungsoptionen eines Objekts ändert
  /// </summary>
  internal class InheritanceChangeForm : Form
  {
    private IContainer components;
    private Label label1;
    private Label label2;
    private Label label3;
    private Button _ButtonRemove;
    private Button _ButtonCancel;
    private Button _ButtonCopy;

    public InheritanceChangeForm()
    {
      InitializeComponent();
      FontApplier.ApplyFont(this);
    }

    private void _ButtonCopy_Click(object sender, EventArgs e)
    {
      // Copy and Remove have no DialogResult set in the designer. These handlers set it, which
      // closes the modal form.
      this.DialogResult = DialogResult.Yes;
    }

    private void _ButtonRemove_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.No;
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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(InheritanceChangeForm));
      this.label1 = new Label();
      this.label2 = new Label();
      this.label3 = new Label();
      this._ButtonRemove = new Button();
      this._ButtonCancel = new Button();
      this._ButtonCopy = new Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // _ButtonRemove
      // 
      resources.ApplyResources(this._ButtonRemove, "_ButtonRemove");
      this._ButtonRemove.Name = "_ButtonRemove";
      this._ButtonRemove.UseVisualStyleBackColor = true;
      this._ButtonRemove.Click += new EventHandler(this._ButtonRemove_Click);
      // 
      // _ButtonCancel
      // 
      resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
      this._ButtonCancel.DialogResult = DialogResult.Cancel;
      this._ButtonCancel.Name = "_ButtonCancel";
      this._ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // _ButtonCopy
      // 
      resources.ApplyResources(this._ButtonCopy, "_ButtonCopy");
      this._ButtonCopy.Name = "_ButtonCopy";
      this._ButtonCopy.UseVisualStyleBackColor = true;
      this._ButtonCopy.Click += new EventHandler(this._ButtonCopy_Click);
      // 
      // InheritanceChangeForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this._ButtonCancel;
      this.Controls.Add(this._ButtonRemove);
      this.Controls.Add(this._ButtonCancel);
      this.Controls.Add(this._ButtonCopy);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "InheritanceChangeForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
    }
  }
}
