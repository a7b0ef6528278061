namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
  partial class SetupObjectACLForm
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button _ButtonOK;
    private System.Windows.Forms.Button _ButtonCancel;
    private System.Windows.Forms.Button _ButtonSaveChanges;
    private ObjectACLManagment _ObjectACLManagment;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel1;
    private System.Windows.Forms.Panel _Panel1;
    private System.Windows.Forms.Button _ButtonCopyToClipboard;
    private System.Windows.Forms.ToolTip _ToolTip;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupObjectACLForm));
      this._ButtonOK = new System.Windows.Forms.Button();
      this._ButtonCancel = new System.Windows.Forms.Button();
      this._ButtonSaveChanges = new System.Windows.Forms.Button();
      this._TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this._Panel1 = new System.Windows.Forms.Panel();
      this._ButtonCopyToClipboard = new System.Windows.Forms.Button();
      this._ObjectACLManagment = new ObjectACLManagment();
      this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this._TableLayoutPanel1.SuspendLayout();
      this._Panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _ButtonOK
      // 
      resources.ApplyResources(this._ButtonOK, "_ButtonOK");
      this._ButtonOK.Name = "_ButtonOK";
      this._ButtonOK.UseVisualStyleBackColor = true;
      this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
      // 
      // _ButtonCancel
      // 
      resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
      this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._ButtonCancel.Name = "_ButtonCancel";
      this._ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // _ButtonSaveChanges
      // 
      resources.ApplyResources(this._ButtonSaveChanges, "_ButtonSaveChanges");
      this._ButtonSaveChanges.Name = "_ButtonSaveChanges";
      this._ButtonSaveChanges.UseVisualStyleBackColor = true;
      this._ButtonSaveChanges.Click += new System.EventHandler(this._ButtonSaveChanges_Click);
      // 
      // _TableLayoutPanel1
      // 
      resources.ApplyResources(this._TableLayoutPanel1, "_TableLayoutPanel1");
      this._TableLayoutPanel1.Controls.Add(this._ObjectACLManagment, 0, 0);
      this._TableLayoutPanel1.Controls.Add(this._Panel1, 0, 1);
      this._TableLayoutPanel1.Name = "_TableLayoutPanel1";
      // 
      // _Panel1
      // 
      this._Panel1.Controls.Add(this._ButtonCopyToClipboard);
      this._Panel1.Controls.Add(this._ButtonOK);
      this._Panel1.Controls.Add(this._ButtonSaveChanges);
      this._Panel1.Controls.Add(this._ButtonCancel);
      resources.ApplyResources(this._Panel1, "_Panel1");
      this._Panel1.Name = "_Panel1";
      // 
      // _ButtonCopyToClipboard
      // 
      resources.ApplyResources(this._ButtonCopyToClipboard, "_ButtonCopyToClipboard");
      this._ButtonCopyToClipboard.Name = "_ButtonCopyToClipboard";
      this._ButtonCopyToClipboard.UseVisualStyleBackColor = true;
      this._ButtonCopyToClipboard.Click += new System.EventHandler(this._ButtonCopyToClipboard_Click);
      // 
      // _ObjectACLManagment
      // 
      resources.ApplyResources(this._ObjectACLManagment, "_ObjectACLManagment");
      this._ObjectACLManagment.Name = "_ObjectACLManagment";
      // 
      // SetupObjectACLForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._TableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetupObjectACLForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this._TableLayoutPanel1.ResumeLayout(false);
      this._Panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
