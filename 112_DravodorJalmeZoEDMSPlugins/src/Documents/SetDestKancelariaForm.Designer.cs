namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
  partial class SetDestKancelariaForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button _ButtonCancel;
    private System.Windows.Forms.Button _ButtonOK;
    private System.Windows.Forms.Label _LabelMain;
    private System.Windows.Forms.PictureBox _PictureBox;
    private System.Windows.Forms.Label _LabelDescr;
    private System.Windows.Forms.ComboBox _ComboBoxDepartments;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetDestKancelariaForm));
      this._ButtonCancel = new System.Windows.Forms.Button();
      this._ButtonOK = new System.Windows.Forms.Button();
      this._LabelMain = new System.Windows.Forms.Label();
      this._PictureBox = new System.Windows.Forms.PictureBox();
      this._LabelDescr = new System.Windows.Forms.Label();
      this._ComboBoxDepartments = new System.Windows.Forms.ComboBox();
      ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // _ButtonCancel
      // 
      resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
      this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._ButtonCancel.Name = "_ButtonCancel";
      this._ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // _ButtonOK
      // 
      resources.ApplyResources(this._ButtonOK, "_ButtonOK");
      this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._ButtonOK.Name = "_ButtonOK";
      this._ButtonOK.UseVisualStyleBackColor = true;
      // 
      // _LabelMain
      // 
      resources.ApplyResources(this._LabelMain, "_LabelMain");
      this._LabelMain.Name = "_LabelMain";
      // 
      // _PictureBox
      // 
      resources.ApplyResources(this._PictureBox, "_PictureBox");
      this._PictureBox.Name = "_PictureBox";
      this._PictureBox.TabStop = false;
      // 
      // _LabelDescr
      // 
      resources.ApplyResources(this._LabelDescr, "_LabelDescr");
      this._LabelDescr.Name = "_LabelDescr";
      // 
      // _ComboBoxDepartments
      // 
      resources.ApplyResources(this._ComboBoxDepartments, "_ComboBoxDepartments");
      this._ComboBoxDepartments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._ComboBoxDepartments.FormattingEnabled = true;
      this._ComboBoxDepartments.Name = "_ComboBoxDepartments";
      // 
      // SetDestKancelariaForm
      // 
      this.AcceptButton = this._ButtonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._ButtonCancel;
      this.Controls.Add(this._ComboBoxDepartments);
      this.Controls.Add(this._LabelDescr);
      this.Controls.Add(this._PictureBox);
      this.Controls.Add(this._LabelMain);
      this.Controls.Add(this._ButtonOK);
      this.Controls.Add(this._ButtonCancel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetDestKancelariaForm";
      this.Load += new System.EventHandler(this.SetDestKancelariaForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
