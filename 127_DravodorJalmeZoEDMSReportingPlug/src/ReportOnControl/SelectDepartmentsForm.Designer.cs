namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl
{
  partial class SelectDepartmentsForm
  {
    private System.ComponentModel.IContainer components = null;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDepartmentsForm));
      this._CancelButton = new System.Windows.Forms.Button();
      this._OKButton = new System.Windows.Forms.Button();
      this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
      this.SuspendLayout();
      // 
      // _CancelButton
      // 
      resources.ApplyResources(this._CancelButton, "_CancelButton");
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.UseVisualStyleBackColor = true;
      // 
      // _OKButton
      // 
      resources.ApplyResources(this._OKButton, "_OKButton");
      this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._OKButton.Name = "_OKButton";
      this._OKButton.UseVisualStyleBackColor = true;
      // 
      // _ObjectContainerControl
      // 
      resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
      this._ObjectContainerControl.AllowDrop = true;
      this._ObjectContainerControl.CheckBoxes = true;
      this._ObjectContainerControl.DragNDropEnabled = false;
      this._ObjectContainerControl.Name = "_ObjectContainerControl";
      // 
      // SelectDepartmentsForm
      // 
      this.AcceptButton = this._OKButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._CancelButton;
      this.Controls.Add(this._ObjectContainerControl);
      this.Controls.Add(this._OKButton);
      this.Controls.Add(this._CancelButton);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectDepartmentsForm";
      this.Load += new System.EventHandler(this.SelectDepartmentsForm_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button _CancelButton;
    private System.Windows.Forms.Button _OKButton;
    private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectContainerControl;
  }
}
