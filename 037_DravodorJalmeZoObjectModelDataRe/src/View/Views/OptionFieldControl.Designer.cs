using Dravodor.JalmeZo.ObjectModel.Data.Views;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
  partial class OptionFieldControl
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
      if (disposing && (components != null))
      {
        components.Dispose();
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionFieldControl));
      this.CaptionLabel = new System.Windows.Forms.Label();
      this._CaptionTextBox = new System.Windows.Forms.TextBox();
      this.FormatLabel = new System.Windows.Forms.Label();
      this._FormatComboBox = new System.Windows.Forms.ComboBox();
      this.OneSplitLabel = new System.Windows.Forms.Label();
      this.WidthLabel = new System.Windows.Forms.Label();
      this._WidthNumeric = new System.Windows.Forms.NumericUpDown();
      this.AligmentLabel = new System.Windows.Forms.Label();
      this._LeftAlignmentRadioButton = new System.Windows.Forms.RadioButton();
      this._CentrAlignmentRadioButton = new System.Windows.Forms.RadioButton();
      this._RightAlignmentRadioButton = new System.Windows.Forms.RadioButton();
      this.TwoSplitLabel = new System.Windows.Forms.Label();
      this.ColorFieldLabel = new System.Windows.Forms.Label();
      this._ColorFieldButton = new Dravodor.FUIS.Controls.ColorButton();
      this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._WidthNumeric)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // CaptionLabel
      // 
      resources.ApplyResources(this.CaptionLabel, "CaptionLabel");
      this.CaptionLabel.Name = "CaptionLabel";
      // 
      // _CaptionTextBox
      // 
      resources.ApplyResources(this._CaptionTextBox, "_CaptionTextBox");
      this._CaptionTextBox.Name = "_CaptionTextBox";
      this._CaptionTextBox.TextChanged += new System.EventHandler(this._CaptionTextBox_TextChanged);
      // 
      // FormatLabel
      // 
      resources.ApplyResources(this.FormatLabel, "FormatLabel");
      this.FormatLabel.Name = "FormatLabel";
      // 
      // _FormatComboBox
      // 
      resources.ApplyResources(this._FormatComboBox, "_FormatComboBox");
      this._FormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._FormatComboBox.FormattingEnabled = true;
      this._FormatComboBox.Name = "_FormatComboBox";
      this._FormatComboBox.SelectedIndexChanged += new System.EventHandler(this._FormatComboBox_SelectedIndexChanged);
      // 
      // OneSplitLabel
      // 
      resources.ApplyResources(this.OneSplitLabel, "OneSplitLabel");
      this.OneSplitLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.OneSplitLabel.Name = "OneSplitLabel";
      // 
      // WidthLabel
      // 
      resources.ApplyResources(this.WidthLabel, "WidthLabel");
      this.WidthLabel.Name = "WidthLabel";
      // 
      // _WidthNumeric
      // 
      resources.ApplyResources(this._WidthNumeric, "_WidthNumeric");
      this._WidthNumeric.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this._WidthNumeric.Name = "_WidthNumeric";
      this._WidthNumeric.ValueChanged += new System.EventHandler(this._WidthNumeric_ValueChanged);
      // 
      // AligmentLabel
      // 
      resources.ApplyResources(this.AligmentLabel, "AligmentLabel");
      this.AligmentLabel.Name = "AligmentLabel";
      // 
      // _LeftAlignmentRadioButton
      // 
      resources.ApplyResources(this._LeftAlignmentRadioButton, "_LeftAlignmentRadioButton");
      this._LeftAlignmentRadioButton.Name = "_LeftAlignmentRadioButton";
      this._LeftAlignmentRadioButton.TabStop = true;
      this._LeftAlignmentRadioButton.UseVisualStyleBackColor = true;
      this._LeftAlignmentRadioButton.CheckedChanged += new System.EventHandler(this.AlignmentRadioButton_CheckedChanged);
      // 
      // _CentrAlignmentRadioButton
      // 
      resources.ApplyResources(this._CentrAlignmentRadioButton, "_CentrAlignmentRadioButton");
      this._CentrAlignmentRadioButton.Name = "_CentrAlignmentRadioButton";
      this._CentrAlignmentRadioButton.TabStop = true;
      this._CentrAlignmentRadioButton.UseVisualStyleBackColor = true;
      this._CentrAlignmentRadioButton.CheckedChanged += new System.EventHandler(this.AlignmentRadioButton_CheckedChanged);
      // 
      // _RightAlignmentRadioButton
      // 
      resources.ApplyResources(this._RightAlignmentRadioButton, "_RightAlignmentRadioButton");
      this._RightAlignmentRadioButton.Name = "_RightAlignmentRadioButton";
      this._RightAlignmentRadioButton.TabStop = true;
      this._RightAlignmentRadioButton.UseVisualStyleBackColor = true;
      this._RightAlignmentRadioButton.CheckedChanged += new System.EventHandler(this.AlignmentRadioButton_CheckedChanged);
      // 
      // TwoSplitLabel
      // 
      resources.ApplyResources(this.TwoSplitLabel, "TwoSplitLabel");
      this.TwoSplitLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TwoSplitLabel.Name = "TwoSplitLabel";
      // 
      // ColorFieldLabel
      // 
      resources.ApplyResources(this.ColorFieldLabel, "ColorFieldLabel");
      this.ColorFieldLabel.Name = "ColorFieldLabel";
      // 
      // _ColorFieldButton
      // 
      resources.ApplyResources(this._ColorFieldButton, "_ColorFieldButton");
      this._ColorFieldButton.Automatic = "Automatic";
      this._ColorFieldButton.Color = System.Drawing.Color.White;
      this._ColorFieldButton.MoreColors = "More Colors...";
      this._ColorFieldButton.Name = "_ColorFieldButton";
      this._ColorFieldButton.UseVisualStyleBackColor = true;
      this._ColorFieldButton.Changed += new System.EventHandler(this._ColorFieldButton_Changed);
      // 
      // _ErrorProvider
      // 
      this._ErrorProvider.ContainerControl = this;
      resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
      // 
      // OptionFieldControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._ColorFieldButton);
      this.Controls.Add(this.ColorFieldLabel);
      this.Controls.Add(this.TwoSplitLabel);
      this.Controls.Add(this._RightAlignmentRadioButton);
      this.Controls.Add(this._CentrAlignmentRadioButton);
      this.Controls.Add(this._LeftAlignmentRadioButton);
      this.Controls.Add(this.AligmentLabel);
      this.Controls.Add(this._WidthNumeric);
      this.Controls.Add(this.WidthLabel);
      this.Controls.Add(this.OneSplitLabel);
      this.Controls.Add(this._FormatComboBox);
      this.Controls.Add(this.FormatLabel);
      this.Controls.Add(this._CaptionTextBox);
      this.Controls.Add(this.CaptionLabel);
      this.Name = "OptionFieldControl";
      ((System.ComponentModel.ISupportInitialize)(this._WidthNumeric)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label CaptionLabel;
    private System.Windows.Forms.TextBox _CaptionTextBox;
    private System.Windows.Forms.Label FormatLabel;
    private System.Windows.Forms.ComboBox _FormatComboBox;
    private System.Windows.Forms.Label OneSplitLabel;
    private System.Windows.Forms.Label WidthLabel;
    private System.Windows.Forms.NumericUpDown _WidthNumeric;
    private System.Windows.Forms.Label AligmentLabel;
    private System.Windows.Forms.RadioButton _LeftAlignmentRadioButton;
    private System.Windows.Forms.RadioButton _CentrAlignmentRadioButton;
    private System.Windows.Forms.RadioButton _RightAlignmentRadioButton;
    private System.Windows.Forms.Label TwoSplitLabel;
    private System.Windows.Forms.Label ColorFieldLabel;
    private Dravodor.FUIS.Controls.ColorButton _ColorFieldButton;
    private System.Windows.Forms.ErrorProvider _ErrorProvider;
  }
}
