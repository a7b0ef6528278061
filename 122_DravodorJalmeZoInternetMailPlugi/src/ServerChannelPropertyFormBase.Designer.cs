namespace Dravodor.JalmeZo.InternetMail.Plugin
{
    partial class ServerChannelPropertyFormBase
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._TextBoxPort = new System.Windows.Forms.TextBox();
            this._CheckBoxEnableChannel = new System.Windows.Forms.CheckBox();
            this._IPv6CheckBox = new System.Windows.Forms.CheckBox();
            this._RemoveSertificateButton = new System.Windows.Forms.Button();
            this._DescriptionTetxBox = new System.Windows.Forms.TextBox();
            this._ChannelSertificateLable = new System.Windows.Forms.Label();
            this._ChannelTypeLable = new System.Windows.Forms.Label();
            this._DescriptionLable = new System.Windows.Forms.Label();
            this._ChannelSertificateComboBox = new System.Windows.Forms.ComboBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ResetSertificateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ChannelTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._TextBoxPort);
            this.groupBox1.Controls.Add(this._CheckBoxEnableChannel);
            this.groupBox1.Controls.Add(this._IPv6CheckBox);
            this.groupBox1.Controls.Add(this._RemoveSertificateButton);
            this.groupBox1.Controls.Add(this._DescriptionTetxBox);
            this.groupBox1.Controls.Add(this._ChannelSertificateLable);
            this.groupBox1.Controls.Add(this._ChannelTypeLable);
            this.groupBox1.Controls.Add(this._DescriptionLable);
            this.groupBox1.Controls.Add(this._ChannelSertificateComboBox);
            this.groupBox1.Controls.Add(this._ChannelTypeComboBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._NameTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(373, 284);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channel settings";
            // 
            // _TextBoxPort
            // 
            this._TextBoxPort.Location = new System.Drawing.Point(55, 252);
            this._TextBoxPort.Name = "_TextBoxPort";
            this._TextBoxPort.Size = new System.Drawing.Size(68, 20);
            this._TextBoxPort.TabIndex = 13;
            this._TextBoxPort.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this._TextBoxPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // _CheckBoxEnableChannel
            // 
            this._CheckBoxEnableChannel.AutoSize = true;
            this._CheckBoxEnableChannel.Location = new System.Drawing.Point(23, 19);
            this._CheckBoxEnableChannel.Name = "_CheckBoxEnableChannel";
            this._CheckBoxEnableChannel.Size = new System.Drawing.Size(100, 17);
            this._CheckBoxEnableChannel.TabIndex = 12;
            this._CheckBoxEnableChannel.Text = "Enable channel";
            this._CheckBoxEnableChannel.UseVisualStyleBackColor = true;
            this._CheckBoxEnableChannel.CheckedChanged += new System.EventHandler(this._CheckBoxEnableChannel_CheckedChanged);
            // 
            // _IPv6CheckBox
            // 
            this._IPv6CheckBox.AutoSize = true;
            this._IPv6CheckBox.Location = new System.Drawing.Point(158, 254);
            this._IPv6CheckBox.Name = "_IPv6CheckBox";
            this._IPv6CheckBox.Size = new System.Drawing.Size(70, 17);
            this._IPv6CheckBox.TabIndex = 11;
            this._IPv6CheckBox.Text = "Use IPv6";
            this._IPv6CheckBox.UseVisualStyleBackColor = true;
            this._IPv6CheckBox.CheckedChanged += new System.EventHandler(this._IPv6CheckBox_CheckedChanged);
            // 
            // _RemoveSertificateButton
            // 
            this._RemoveSertificateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveSertificateButton.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.RemoveSertificate;
            this._RemoveSertificateButton.Location = new System.Drawing.Point(337, 113);
            this._RemoveSertificateButton.Name = "_RemoveSertificateButton";
            this._RemoveSertificateButton.Size = new System.Drawing.Size(30, 23);
            this._RemoveSertificateButton.TabIndex = 6;
            this.toolTip1.SetToolTip(this._RemoveSertificateButton, "Remove sertificate");
            this._RemoveSertificateButton.UseVisualStyleBackColor = true;
            this._RemoveSertificateButton.Click += new System.EventHandler(this._RemoveSertificateButton_Click);
            // 
            // _DescriptionTetxBox
            // 
            this._DescriptionTetxBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._DescriptionTetxBox.Location = new System.Drawing.Point(92, 141);
            this._DescriptionTetxBox.Multiline = true;
            this._DescriptionTetxBox.Name = "_DescriptionTetxBox";
            this._DescriptionTetxBox.ReadOnly = true;
            this._DescriptionTetxBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._DescriptionTetxBox.Size = new System.Drawing.Size(275, 105);
            this._DescriptionTetxBox.TabIndex = 8;
            // 
            // _ChannelSertificateLable
            // 
            this._ChannelSertificateLable.AutoSize = true;
            this._ChannelSertificateLable.Location = new System.Drawing.Point(20, 117);
            this._ChannelSertificateLable.Name = "_ChannelSertificateLable";
            this._ChannelSertificateLable.Size = new System.Drawing.Size(57, 13);
            this._ChannelSertificateLable.TabIndex = 4;
            this._ChannelSertificateLable.Text = "Sertificate:";
            // 
            // _ChannelTypeLable
            // 
            this._ChannelTypeLable.AutoSize = true;
            this._ChannelTypeLable.Location = new System.Drawing.Point(20, 81);
            this._ChannelTypeLable.Name = "_ChannelTypeLable";
            this._ChannelTypeLable.Size = new System.Drawing.Size(34, 13);
            this._ChannelTypeLable.TabIndex = 2;
            this._ChannelTypeLable.Text = "Type:";
            // 
            // _DescriptionLable
            // 
            this._DescriptionLable.AutoSize = true;
            this._DescriptionLable.Location = new System.Drawing.Point(20, 144);
            this._DescriptionLable.Name = "_DescriptionLable";
            this._DescriptionLable.Size = new System.Drawing.Size(63, 13);
            this._DescriptionLable.TabIndex = 7;
            this._DescriptionLable.Text = "Description:\r\n";
            // 
            // _ChannelSertificateComboBox
            // 
            this._ChannelSertificateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ChannelSertificateComboBox.ContextMenuStrip = this.contextMenuStrip1;
            this._ChannelSertificateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ChannelSertificateComboBox.FormattingEnabled = true;
            this._ChannelSertificateComboBox.Location = new System.Drawing.Point(92, 114);
            this._ChannelSertificateComboBox.Name = "_ChannelSertificateComboBox";
            this._ChannelSertificateComboBox.Size = new System.Drawing.Size(239, 21);
            this._ChannelSertificateComboBox.TabIndex = 5;
            this._ChannelSertificateComboBox.SelectedIndexChanged += new System.EventHandler(this._ChannelSertificateComboBox_SelectedIndexChanged);
            this._ChannelSertificateComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ChannelSertificateComboBox_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ResetSertificateMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(172, 26);
            // 
            // _ResetSertificateMenuItem
            // 
            this._ResetSertificateMenuItem.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.RemoveSertificate;
            this._ResetSertificateMenuItem.Name = "_ResetSertificateMenuItem";
            this._ResetSertificateMenuItem.Size = new System.Drawing.Size(171, 22);
            this._ResetSertificateMenuItem.Text = "Remove sertificate";
            // 
            // _ChannelTypeComboBox
            // 
            this._ChannelTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ChannelTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ChannelTypeComboBox.FormattingEnabled = true;
            this._ChannelTypeComboBox.Location = new System.Drawing.Point(92, 78);
            this._ChannelTypeComboBox.Name = "_ChannelTypeComboBox";
            this._ChannelTypeComboBox.Size = new System.Drawing.Size(275, 21);
            this._ChannelTypeComboBox.TabIndex = 3;
            this._ChannelTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._ChannelTypeComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 255);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Port:";
            // 
            // _NameTextBox
            // 
            this._NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._NameTextBox.Location = new System.Drawing.Point(92, 45);
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.Size = new System.Drawing.Size(275, 20);
            this._NameTextBox.TabIndex = 1;
            this._NameTextBox.TextChanged += new System.EventHandler(this._NameTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // ServerChannelPropertyFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(354, 239);
            this.Name = "ServerChannelPropertyFormBase";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.Size = new System.Drawing.Size(393, 300);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label _ChannelSertificateLable;
        private System.Windows.Forms.Label _DescriptionLable;
        private System.Windows.Forms.ComboBox _ChannelSertificateComboBox;
        private System.Windows.Forms.ComboBox _ChannelTypeComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _DescriptionTetxBox;
        private System.Windows.Forms.Label _ChannelTypeLable;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem _ResetSertificateMenuItem;
        private System.Windows.Forms.Button _RemoveSertificateButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.CheckBox _IPv6CheckBox;
        protected System.Windows.Forms.CheckBox _CheckBoxEnableChannel;
        private System.Windows.Forms.TextBox _TextBoxPort;

       
    }
}
