namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels
{
	partial class ChannelSettingsControl : global::System.Windows.Forms.UserControl
	{
		private global::System.Windows.Forms.GroupBox _MainGroupBox;
		private global::System.Windows.Forms.NumericUpDown _SSLPortNumericUpDown;
		private global::System.Windows.Forms.CheckBox _SSLPortCheckBox;
		private global::System.Windows.Forms.ComboBox _CertificateComboBox;
		private global::System.Windows.Forms.Label _CertificateLabel;
		private global::System.Windows.Forms.NumericUpDown _PortNumericUpDown;
		private global::System.Windows.Forms.CheckBox _PortCheckBox;
		private global::System.Windows.Forms.ToolTip _ToolTip;

		private global::System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ChannelSettingsControl));
			this._MainGroupBox = new global::System.Windows.Forms.GroupBox();
			this._SSLPortNumericUpDown = new global::System.Windows.Forms.NumericUpDown();
			this._SSLPortCheckBox = new global::System.Windows.Forms.CheckBox();
			this._CertificateComboBox = new global::System.Windows.Forms.ComboBox();
			this._CertificateLabel = new global::System.Windows.Forms.Label();
			this._PortNumericUpDown = new global::System.Windows.Forms.NumericUpDown();
			this._PortCheckBox = new global::System.Windows.Forms.CheckBox();
			this._ToolTip = new global::System.Windows.Forms.ToolTip(this.components);
			this._MainGroupBox.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)(this._SSLPortNumericUpDown)).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)(this._PortNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// _MainGroupBox
			// 
			resources.ApplyResources(this._MainGroupBox, "_MainGroupBox");
			this._MainGroupBox.Controls.Add(this._SSLPortNumericUpDown);
			this._MainGroupBox.Controls.Add(this._SSLPortCheckBox);
			this._MainGroupBox.Controls.Add(this._CertificateComboBox);
			this._MainGroupBox.Controls.Add(this._CertificateLabel);
			this._MainGroupBox.Controls.Add(this._PortNumericUpDown);
			this._MainGroupBox.Controls.Add(this._PortCheckBox);
			this._MainGroupBox.Name = "_MainGroupBox";
			this._MainGroupBox.TabStop = false;
			// 
			// _SSLPortNumericUpDown
			// 
			resources.ApplyResources(this._SSLPortNumericUpDown, "_SSLPortNumericUpDown");
			this._SSLPortNumericUpDown.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
			this._SSLPortNumericUpDown.Name = "_SSLPortNumericUpDown";
			this._SSLPortNumericUpDown.ValueChanged += new global::System.EventHandler(this._SSLPortNumericUpDown_ValueChanged);
			// 
			// _SSLPortCheckBox
			// 
			resources.ApplyResources(this._SSLPortCheckBox, "_SSLPortCheckBox");
			this._SSLPortCheckBox.Name = "_SSLPortCheckBox";
			this._SSLPortCheckBox.UseVisualStyleBackColor = true;
			this._SSLPortCheckBox.CheckedChanged += new global::System.EventHandler(this._SSLPortCheckBox_CheckedChanged);
			// 
			// _CertificateComboBox
			// 
			resources.ApplyResources(this._CertificateComboBox, "_CertificateComboBox");
			this._CertificateComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._CertificateComboBox.FormattingEnabled = true;
			this._CertificateComboBox.Name = "_CertificateComboBox";
			this._CertificateComboBox.SelectedIndexChanged += new global::System.EventHandler(this._CertificateComboBox_SelectedIndexChanged);
			// 
			// _CertificateLabel
			// 
			resources.ApplyResources(this._CertificateLabel, "_CertificateLabel");
			this._CertificateLabel.Name = "_CertificateLabel";
			// 
			// _PortNumericUpDown
			// 
			resources.ApplyResources(this._PortNumericUpDown, "_PortNumericUpDown");
			this._PortNumericUpDown.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
			this._PortNumericUpDown.Name = "_PortNumericUpDown";
			this._PortNumericUpDown.ValueChanged += new global::System.EventHandler(this._PortNumericUpDown_ValueChanged);
			// 
			// _PortCheckBox
			// 
			resources.ApplyResources(this._PortCheckBox, "_PortCheckBox");
			this._PortCheckBox.Name = "_PortCheckBox";
			this._PortCheckBox.UseVisualStyleBackColor = true;
			this._PortCheckBox.CheckedChanged += new global::System.EventHandler(this._PortCheckBox_CheckedChanged);
			// 
			// ChannelSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._MainGroupBox);
			this.Name = "ChannelSettingsControl";
			this._MainGroupBox.ResumeLayout(false);
			this._MainGroupBox.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)(this._SSLPortNumericUpDown)).EndInit();
			((global::System.ComponentModel.ISupportInitialize)(this._PortNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
