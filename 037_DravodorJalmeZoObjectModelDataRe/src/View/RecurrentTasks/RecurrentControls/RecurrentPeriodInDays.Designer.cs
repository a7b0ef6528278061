namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
  partial class RecurrentPeriodInDays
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentPeriodInDays));
      this.panel1 = new System.Windows.Forms.Panel();
      this._PeriodInDaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this._PeriodDaysLabel = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._PeriodInDaysNumericUpDown)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this._PeriodInDaysNumericUpDown);
      this.panel1.Controls.Add(this._PeriodDaysLabel);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // _PeriodInDaysNumericUpDown
      // 
      resources.ApplyResources(this._PeriodInDaysNumericUpDown, "_PeriodInDaysNumericUpDown");
      this._PeriodInDaysNumericUpDown.Maximum = new decimal(new int[] {
            366,
            0,
            0,
            0});
      this._PeriodInDaysNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._PeriodInDaysNumericUpDown.Name = "_PeriodInDaysNumericUpDown";
      this._PeriodInDaysNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._PeriodInDaysNumericUpDown.ValueChanged += new System.EventHandler(this._PeriodInDaysNumericUpDown_ValueChanged);
      // 
      // _PeriodDaysLabel
      // 
      resources.ApplyResources(this._PeriodDaysLabel, "_PeriodDaysLabel");
      this._PeriodDaysLabel.Name = "_PeriodDaysLabel";
      // 
      // RecurrentPeriodInDays
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel1);
      this.Name = "RecurrentPeriodInDays";
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._PeriodInDaysNumericUpDown)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label _PeriodDaysLabel;
    private System.Windows.Forms.NumericUpDown _PeriodInDaysNumericUpDown;

  }
}
