namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
  partial class RecurrentMonthly
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentMonthly));
      this._ComboBox_Day = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this._Panel1 = new System.Windows.Forms.Panel();
      this._Panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _ComboBox_Day
      // 
      resources.ApplyResources(this._ComboBox_Day, "_ComboBox_Day");
      this._ComboBox_Day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._ComboBox_Day.FormattingEnabled = true;
      this._ComboBox_Day.Name = "_ComboBox_Day";
      this._ComboBox_Day.SelectedIndexChanged += new System.EventHandler(this._ComboBox_Day_SelectedIndexChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _Panel1
      // 
      this._Panel1.Controls.Add(this.label1);
      this._Panel1.Controls.Add(this._ComboBox_Day);
      resources.ApplyResources(this._Panel1, "_Panel1");
      this._Panel1.Name = "_Panel1";
      // 
      // RecurrentMonthly
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._Panel1);
      this.Name = "RecurrentMonthly";
      this._Panel1.ResumeLayout(false);
      this._Panel1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.ComboBox _ComboBox_Day;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Panel _Panel1;
  }
}
