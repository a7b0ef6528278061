namespace Dravodor.JalmeZo.QRCodes.Plugin
{
	partial class PrintSettingsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PrintSettingsForm ) );
			this._LabelMain = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._PositionGroupBox = new System.Windows.Forms.GroupBox();
			this._BLCheckBox = new System.Windows.Forms.CheckBox();
			this._TRCheckBox = new System.Windows.Forms.CheckBox();
			this._TLCheckBox = new System.Windows.Forms.CheckBox();
			this._BRCheckBox = new System.Windows.Forms.CheckBox();
			this._XNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._YNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._LinkLabel = new System.Windows.Forms.LinkLabel();
			this.label4 = new System.Windows.Forms.Label();
			this._SmallRadioButton = new System.Windows.Forms.RadioButton();
			this._MediumRadioButton = new System.Windows.Forms.RadioButton();
			this._LargeRadioButton = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
			this._PositionGroupBox.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this._XNumericUpDown ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this._YNumericUpDown ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _LabelMain
			// 
			resources.ApplyResources( this._LabelMain, "_LabelMain" );
			this._LabelMain.Name = "_LabelMain";
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// pictureBox1
			// 
			resources.ApplyResources( this.pictureBox1, "pictureBox1" );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _OKButton
			// 
			resources.ApplyResources( this._OKButton, "_OKButton" );
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources( this._CancelButton, "_CancelButton" );
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _PositionGroupBox
			// 
			resources.ApplyResources( this._PositionGroupBox, "_PositionGroupBox" );
			this._PositionGroupBox.Controls.Add( this._BLCheckBox );
			this._PositionGroupBox.Controls.Add( this._TRCheckBox );
			this._PositionGroupBox.Controls.Add( this._TLCheckBox );
			this._PositionGroupBox.Controls.Add( this._BRCheckBox );
			this._PositionGroupBox.Name = "_PositionGroupBox";
			this._PositionGroupBox.TabStop = false;
			// 
			// _BLCheckBox
			// 
			resources.ApplyResources( this._BLCheckBox, "_BLCheckBox" );
			this._BLCheckBox.Name = "_BLCheckBox";
			this._BLCheckBox.UseVisualStyleBackColor = true;
			this._BLCheckBox.Click += new System.EventHandler( this._BLCheckBox_Click );
			// 
			// _TRCheckBox
			// 
			resources.ApplyResources( this._TRCheckBox, "_TRCheckBox" );
			this._TRCheckBox.Name = "_TRCheckBox";
			this._TRCheckBox.UseVisualStyleBackColor = true;
			this._TRCheckBox.Click += new System.EventHandler( this._TRCheckBox_Click );
			// 
			// _TLCheckBox
			// 
			resources.ApplyResources( this._TLCheckBox, "_TLCheckBox" );
			this._TLCheckBox.Name = "_TLCheckBox";
			this._TLCheckBox.UseVisualStyleBackColor = true;
			this._TLCheckBox.Click += new System.EventHandler( this._TLCheckBox_Click );
			// 
			// _BRCheckBox
			// 
			resources.ApplyResources( this._BRCheckBox, "_BRCheckBox" );
			this._BRCheckBox.Name = "_BRCheckBox";
			this._BRCheckBox.UseVisualStyleBackColor = true;
			this._BRCheckBox.Click += new System.EventHandler( this._BRCheckBox_Click );
			// 
			// _XNumericUpDown
			// 
			resources.ApplyResources( this._XNumericUpDown, "_XNumericUpDown" );
			this._XNumericUpDown.Maximum = new decimal( new int[] {
            50,
            0,
            0,
            0} );
			this._XNumericUpDown.Minimum = new decimal( new int[] {
            5,
            0,
            0,
            0} );
			this._XNumericUpDown.Name = "_XNumericUpDown";
			this._XNumericUpDown.Value = new decimal( new int[] {
            5,
            0,
            0,
            0} );
			this._XNumericUpDown.ValueChanged += new System.EventHandler( this._XNumericUpDown_ValueChanged );
			// 
			// _YNumericUpDown
			// 
			resources.ApplyResources( this._YNumericUpDown, "_YNumericUpDown" );
			this._YNumericUpDown.Maximum = new decimal( new int[] {
            50,
            0,
            0,
            0} );
			this._YNumericUpDown.Minimum = new decimal( new int[] {
            5,
            0,
            0,
            0} );
			this._YNumericUpDown.Name = "_YNumericUpDown";
			this._YNumericUpDown.Value = new decimal( new int[] {
            5,
            0,
            0,
            0} );
			this._YNumericUpDown.ValueChanged += new System.EventHandler( this._YNumericUpDown_ValueChanged );
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			// 
			// _LinkLabel
			// 
			resources.ApplyResources( this._LinkLabel, "_LinkLabel" );
			this._LinkLabel.Name = "_LinkLabel";
			this._LinkLabel.TabStop = true;
			this._LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this._LinkLabel_LinkClicked );
			// 
			// label4
			// 
			resources.ApplyResources( this.label4, "label4" );
			this.label4.Name = "label4";
			// 
			// _SmallRadioButton
			// 
			resources.ApplyResources( this._SmallRadioButton, "_SmallRadioButton" );
			this._SmallRadioButton.Checked = true;
			this._SmallRadioButton.Name = "_SmallRadioButton";
			this._SmallRadioButton.TabStop = true;
			this._SmallRadioButton.UseVisualStyleBackColor = true;
			this._SmallRadioButton.CheckedChanged += new System.EventHandler( this._SmallRadioButton_CheckedChanged );
			// 
			// _MediumRadioButton
			// 
			resources.ApplyResources( this._MediumRadioButton, "_MediumRadioButton" );
			this._MediumRadioButton.Name = "_MediumRadioButton";
			this._MediumRadioButton.UseVisualStyleBackColor = true;
			this._MediumRadioButton.CheckedChanged += new System.EventHandler( this._MediumRadioButton_CheckedChanged );
			// 
			// _LargeRadioButton
			// 
			resources.ApplyResources( this._LargeRadioButton, "_LargeRadioButton" );
			this._LargeRadioButton.Name = "_LargeRadioButton";
			this._LargeRadioButton.UseVisualStyleBackColor = true;
			this._LargeRadioButton.CheckedChanged += new System.EventHandler( this._LargeRadioButton_CheckedChanged );
			// 
			// label5
			// 
			resources.ApplyResources( this.label5, "label5" );
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources( this.label6, "label6" );
			this.label6.Name = "label6";
			// 
			// PrintSettingsForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add( this.label6 );
			this.Controls.Add( this.label5 );
			this.Controls.Add( this._LargeRadioButton );
			this.Controls.Add( this._MediumRadioButton );
			this.Controls.Add( this._SmallRadioButton );
			this.Controls.Add( this.label4 );
			this.Controls.Add( this._LinkLabel );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this._YNumericUpDown );
			this.Controls.Add( this._XNumericUpDown );
			this.Controls.Add( this._PositionGroupBox );
			this.Controls.Add( this._LabelMain );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.pictureBox1 );
			this.Controls.Add( this._OKButton );
			this.Controls.Add( this._CancelButton );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintSettingsForm";
			this.Load += new System.EventHandler( this.SettingsForm_Load );
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
			this._PositionGroupBox.ResumeLayout( false );
			this._PositionGroupBox.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this._XNumericUpDown ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this._YNumericUpDown ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}



		#endregion

		private System.Windows.Forms.Label _LabelMain;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.GroupBox _PositionGroupBox;
		private System.Windows.Forms.CheckBox _BLCheckBox;
		private System.Windows.Forms.CheckBox _TRCheckBox;
		private System.Windows.Forms.CheckBox _TLCheckBox;
		private System.Windows.Forms.CheckBox _BRCheckBox;
		private System.Windows.Forms.NumericUpDown _XNumericUpDown;
		private System.Windows.Forms.NumericUpDown _YNumericUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabel _LinkLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton _SmallRadioButton;
		private System.Windows.Forms.RadioButton _MediumRadioButton;
		private System.Windows.Forms.RadioButton _LargeRadioButton;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
	}
}
