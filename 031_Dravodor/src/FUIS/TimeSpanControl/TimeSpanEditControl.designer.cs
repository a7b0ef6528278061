namespace Dravodor.FUIS.TimeSpanControl
{
    partial class TimeSpanEditControl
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this._InputTypeComboBox = new System.Windows.Forms.ComboBox();
            this._DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._SplitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer1)).BeginInit();
            this._SplitContainer1.Panel1.SuspendLayout();
            this._SplitContainer1.Panel2.SuspendLayout();
            this._SplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _InputTypeComboBox
            // 
            this._InputTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._InputTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._InputTypeComboBox.FormattingEnabled = true;
            this._InputTypeComboBox.Location = new System.Drawing.Point(0, 0);
            this._InputTypeComboBox.Name = "_InputTypeComboBox";
            this._InputTypeComboBox.Size = new System.Drawing.Size(93, 21);
            this._InputTypeComboBox.TabIndex = 0;
            this._InputTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this._InputTypeComboBox_SelectionChangeCommitted);
            // 
            // _DateTimePicker
            // 
            this._DateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimePicker.Location = new System.Drawing.Point(0, 0);
            this._DateTimePicker.Name = "_DateTimePicker";
            this._DateTimePicker.Size = new System.Drawing.Size(152, 20);
            this._DateTimePicker.TabIndex = 1;
            this._DateTimePicker.ValueChanged += new System.EventHandler(this._DateTimePicker_ValueChanged);
            // 
            // _NumericUpDown
            // 
            this._NumericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NumericUpDown.Location = new System.Drawing.Point(0, 0);
            this._NumericUpDown.Maximum = new decimal(new int[] {
            898,
            0,
            0,
            0});
            this._NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._NumericUpDown.Name = "_NumericUpDown";
            this._NumericUpDown.Size = new System.Drawing.Size(152, 20);
            this._NumericUpDown.TabIndex = 2;
            this._NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._NumericUpDown.ValueChanged += new System.EventHandler(this._NumericUpDown_ValueChanged);
            // 
            // _SplitContainer1
            // 
            this._SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this._SplitContainer1.Name = "_SplitContainer1";
            // 
            // _SplitContainer1.Panel1
            // 
            this._SplitContainer1.Panel1.Controls.Add(this._DateTimePicker);
            this._SplitContainer1.Panel1.Controls.Add(this._NumericUpDown);
            // 
            // _SplitContainer1.Panel2
            // 
            this._SplitContainer1.Panel2.Controls.Add(this._InputTypeComboBox);
            this._SplitContainer1.Size = new System.Drawing.Size(249, 23);
            this._SplitContainer1.SplitterDistance = 152;
            this._SplitContainer1.TabIndex = 3;
            // 
            // TimeSpanEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TimeSpanEditControl";
            this.Size = new System.Drawing.Size(249, 23);
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown)).EndInit();
            this._SplitContainer1.Panel1.ResumeLayout(false);
            this._SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer1)).EndInit();
            this._SplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _InputTypeComboBox;
        private System.Windows.Forms.DateTimePicker _DateTimePicker;
        private System.Windows.Forms.NumericUpDown _NumericUpDown;
        private System.Windows.Forms.SplitContainer _SplitContainer1;
    }
}
