namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings.OutlookConnector
{
	partial class OutlookConnectorControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookConnectorControl));
			this._RoutingPictureBox = new System.Windows.Forms.PictureBox();
			this._GroupBox = new System.Windows.Forms.GroupBox();
			this._NetworkInterfaceComboBox = new System.Windows.Forms.ComboBox();
			this._NetworkInterfaceLabel = new System.Windows.Forms.Label();
			this._PortNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._PortLabel = new System.Windows.Forms.Label();
			this._MachineNameTextBox = new System.Windows.Forms.TextBox();
			this._MachineNameLabel = new System.Windows.Forms.Label();
			this._EnableCheckBox = new System.Windows.Forms.CheckBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this._RoutingPictureBox)).BeginInit();
			this._GroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PortNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _RoutingPictureBox
			// 
			resources.ApplyResources(this._RoutingPictureBox, "_RoutingPictureBox");
			this._ErrorProvider.SetError(this._RoutingPictureBox, resources.GetString("_RoutingPictureBox.Error"));
			this._ErrorProvider.SetIconAlignment(this._RoutingPictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_RoutingPictureBox.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._RoutingPictureBox, ((int)(resources.GetObject("_RoutingPictureBox.IconPadding"))));
			this._RoutingPictureBox.Name = "_RoutingPictureBox";
			this._RoutingPictureBox.TabStop = false;
			this._ToolTip.SetToolTip(this._RoutingPictureBox, resources.GetString("_RoutingPictureBox.ToolTip"));
			// 
			// _GroupBox
			// 
			resources.ApplyResources(this._GroupBox, "_GroupBox");
			this._GroupBox.Controls.Add(this._NetworkInterfaceComboBox);
			this._GroupBox.Controls.Add(this._NetworkInterfaceLabel);
			this._GroupBox.Controls.Add(this._PortNumericUpDown);
			this._GroupBox.Controls.Add(this._PortLabel);
			this._GroupBox.Controls.Add(this._MachineNameTextBox);
			this._GroupBox.Controls.Add(this._MachineNameLabel);
			this._ErrorProvider.SetError(this._GroupBox, resources.GetString("_GroupBox.Error"));
			this._ErrorProvider.SetIconAlignment(this._GroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._GroupBox, ((int)(resources.GetObject("_GroupBox.IconPadding"))));
			this._GroupBox.Name = "_GroupBox";
			this._GroupBox.TabStop = false;
			this._ToolTip.SetToolTip(this._GroupBox, resources.GetString("_GroupBox.ToolTip"));
			// 
			// _NetworkInterfaceComboBox
			// 
			resources.ApplyResources(this._NetworkInterfaceComboBox, "_NetworkInterfaceComboBox");
			this._NetworkInterfaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ErrorProvider.SetError(this._NetworkInterfaceComboBox, resources.GetString("_NetworkInterfaceComboBox.Error"));
			this._NetworkInterfaceComboBox.FormattingEnabled = true;
			this._ErrorProvider.SetIconAlignment(this._NetworkInterfaceComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NetworkInterfaceComboBox.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._NetworkInterfaceComboBox, ((int)(resources.GetObject("_NetworkInterfaceComboBox.IconPadding"))));
			this._NetworkInterfaceComboBox.Name = "_NetworkInterfaceComboBox";
			this._ToolTip.SetToolTip(this._NetworkInterfaceComboBox, resources.GetString("_NetworkInterfaceComboBox.ToolTip"));
			this._NetworkInterfaceComboBox.SelectedIndexChanged += new System.EventHandler(this._NetworkInterfaceComboBox_SelectedIndexChanged);
			// 
			// _NetworkInterfaceLabel
			// 
			resources.ApplyResources(this._NetworkInterfaceLabel, "_NetworkInterfaceLabel");
			this._ErrorProvider.SetError(this._NetworkInterfaceLabel, resources.GetString("_NetworkInterfaceLabel.Error"));
			this._ErrorProvider.SetIconAlignment(this._NetworkInterfaceLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NetworkInterfaceLabel.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._NetworkInterfaceLabel, ((int)(resources.GetObject("_NetworkInterfaceLabel.IconPadding"))));
			this._NetworkInterfaceLabel.Name = "_NetworkInterfaceLabel";
			this._ToolTip.SetToolTip(this._NetworkInterfaceLabel, resources.GetString("_NetworkInterfaceLabel.ToolTip"));
			// 
			// _PortNumericUpDown
			// 
			resources.ApplyResources(this._PortNumericUpDown, "_PortNumericUpDown");
			this._ErrorProvider.SetError(this._PortNumericUpDown, resources.GetString("_PortNumericUpDown.Error"));
			this._ErrorProvider.SetIconAlignment(this._PortNumericUpDown, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PortNumericUpDown.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._PortNumericUpDown, ((int)(resources.GetObject("_PortNumericUpDown.IconPadding"))));
			this._PortNumericUpDown.Maximum = new decimal(new int[] {
			65000,
			0,
			0,
			0});
			this._PortNumericUpDown.Minimum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this._PortNumericUpDown.Name = "_PortNumericUpDown";
			this._ToolTip.SetToolTip(this._PortNumericUpDown, resources.GetString("_PortNumericUpDown.ToolTip"));
			this._PortNumericUpDown.Value = new decimal(new int[] {
			11303,
			0,
			0,
			0});
			this._PortNumericUpDown.ValueChanged += new System.EventHandler(this._PortNumericUpDown_ValueChanged);
			this._PortNumericUpDown.Validating += new System.ComponentModel.CancelEventHandler(this._PortNumericUpDown_Validating);
			// 
			// _PortLabel
			// 
			resources.ApplyResources(this._PortLabel, "_PortLabel");
			this._ErrorProvider.SetError(this._PortLabel, resources.GetString("_PortLabel.Error"));
			this._ErrorProvider.SetIconAlignment(this._PortLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PortLabel.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._PortLabel, ((int)(resources.GetObject("_PortLabel.IconPadding"))));
			this._PortLabel.Name = "_PortLabel";
			this._ToolTip.SetToolTip(this._PortLabel, resources.GetString("_PortLabel.ToolTip"));
			// 
			// _MachineNameTextBox
			// 
			resources.ApplyResources(this._MachineNameTextBox, "_MachineNameTextBox");
			this._ErrorProvider.SetError(this._MachineNameTextBox, resources.GetString("_MachineNameTextBox.Error"));
			this._ErrorProvider.SetIconAlignment(this._MachineNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_MachineNameTextBox.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._MachineNameTextBox, ((int)(resources.GetObject("_MachineNameTextBox.IconPadding"))));
			this._MachineNameTextBox.Name = "_MachineNameTextBox";
			this._ToolTip.SetToolTip(this._MachineNameTextBox, resources.GetString("_MachineNameTextBox.ToolTip"));
			this._MachineNameTextBox.TextChanged += new System.EventHandler(this._MachineNameTextBox_TextChanged);
			// 
			// _MachineNameLabel
			// 
			resources.ApplyResources(this._MachineNameLabel, "_MachineNameLabel");
			this._ErrorProvider.SetError(this._MachineNameLabel, resources.GetString("_MachineNameLabel.Error"));
			this._ErrorProvider.SetIconAlignment(this._MachineNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_MachineNameLabel.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._MachineNameLabel, ((int)(resources.GetObject("_MachineNameLabel.IconPadding"))));
			this._MachineNameLabel.Name = "_MachineNameLabel";
			this._ToolTip.SetToolTip(this._MachineNameLabel, resources.GetString("_MachineNameLabel.ToolTip"));
			// 
			// _EnableCheckBox
			// 
			resources.ApplyResources(this._EnableCheckBox, "_EnableCheckBox");
			this._ErrorProvider.SetError(this._EnableCheckBox, resources.GetString("_EnableCheckBox.Error"));
			this._ErrorProvider.SetIconAlignment(this._EnableCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_EnableCheckBox.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._EnableCheckBox, ((int)(resources.GetObject("_EnableCheckBox.IconPadding"))));
			this._EnableCheckBox.Name = "_EnableCheckBox";
			this._ToolTip.SetToolTip(this._EnableCheckBox, resources.GetString("_EnableCheckBox.ToolTip"));
			this._EnableCheckBox.UseVisualStyleBackColor = true;
			this._EnableCheckBox.CheckedChanged += new System.EventHandler(this._EnableCheckBox_CheckedChanged);
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// OutlookConnectorControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._EnableCheckBox);
			this.Controls.Add(this._RoutingPictureBox);
			this.Controls.Add(this._GroupBox);
			this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
			this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "OutlookConnectorControl";
			this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((System.ComponentModel.ISupportInitialize)(this._RoutingPictureBox)).EndInit();
			this._GroupBox.ResumeLayout(false);
			this._GroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PortNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.PictureBox _RoutingPictureBox;
		private System.Windows.Forms.GroupBox _GroupBox;
		private System.Windows.Forms.NumericUpDown _PortNumericUpDown;
		private System.Windows.Forms.Label _PortLabel;
		private System.Windows.Forms.TextBox _MachineNameTextBox;
		private System.Windows.Forms.Label _MachineNameLabel;
		private System.Windows.Forms.Label _NetworkInterfaceLabel;
		private System.Windows.Forms.CheckBox _EnableCheckBox;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.Windows.Forms.ComboBox _NetworkInterfaceComboBox;
		private System.Windows.Forms.ToolTip _ToolTip;
	}
}
