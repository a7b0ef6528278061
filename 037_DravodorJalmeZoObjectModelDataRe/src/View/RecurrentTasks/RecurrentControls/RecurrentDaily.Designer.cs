namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
  partial class RecurrentDaily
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentDaily));
      this.label1 = new System.Windows.Forms.Label();
      this._DateTimePicker_ExecuteTime = new System.Windows.Forms.DateTimePicker();
      this._Panel1 = new System.Windows.Forms.Panel();
      this._Panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // _DateTimePicker_ExecuteTime
      // 
      resources.ApplyResources(this._DateTimePicker_ExecuteTime, "_DateTimePicker_ExecuteTime");
      this._DateTimePicker_ExecuteTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this._DateTimePicker_ExecuteTime.Name = "_DateTimePicker_ExecuteTime";
      this._DateTimePicker_ExecuteTime.ValueChanged += new System.EventHandler(this._DateTimePicker_ExecuteTime_ValueChanged);
      // 
      // _Panel1
      // 
      this._Panel1.Controls.Add(this.label1);
      this._Panel1.Controls.Add(this._DateTimePicker_ExecuteTime);
      resources.ApplyResources(this._Panel1, "_Panel1");
      this._Panel1.Name = "_Panel1";
      // 
      // RecurrentDaily
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._Panel1);
      this.Name = "RecurrentDaily";
      this._Panel1.ResumeLayout(false);
      this._Panel1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.DateTimePicker _DateTimePicker_ExecuteTime;
    private System.Windows.Forms.Panel _Panel1;

  }
}
