namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    partial class EditChannel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox SSLConnectCheckBox;
        private System.Windows.Forms.TextBox MachineNameTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox PortTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Label CertificateLabel;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.TextBox SSLPathTextBox;
        private System.Windows.Forms.TextBox SSLPasswordTextBox;
        private System.Windows.Forms.Button _DirButton;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox IPaddressСomboBox;
        private System.Windows.Forms.ToolTip toolTip1;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditChannel));
            this.SSLConnectCheckBox = new System.Windows.Forms.CheckBox();
            this.MachineNameTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.PortTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.CertificateLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.SSLPathTextBox = new System.Windows.Forms.TextBox();
            this.SSLPasswordTextBox = new System.Windows.Forms.TextBox();
            this._DirButton = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.IPaddressСomboBox = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SSLConnectCheckBox
            // 
            resources.ApplyResources(this.SSLConnectCheckBox, "SSLConnectCheckBox");
            this.SSLConnectCheckBox.Name = "SSLConnectCheckBox";
            this.SSLConnectCheckBox.UseVisualStyleBackColor = true;
            this.SSLConnectCheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            //
            // MachineNameTextBox
            //
            resources.ApplyResources(this.MachineNameTextBox, "MachineNameTextBox");
            this.MachineNameTextBox.Name = "MachineNameTextBox";
            this.toolTip1.SetToolTip(this.MachineNameTextBox, resources.GetString("MachineNameTextBox.ToolTip"));
            this.MachineNameTextBox.TextChanged += new System.EventHandler(this.MachineNameTextBox_TextChanged);
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // PortTextBox
            //
            resources.ApplyResources(this.PortTextBox, "PortTextBox");
            this.PortTextBox.Name = "PortTextBox";
            this.toolTip1.SetToolTip(this.PortTextBox, resources.GetString("PortTextBox.ToolTip"));
            this.PortTextBox.TextChanged += new System.EventHandler(this.PortTextBox_TextChanged);
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // NameTextBox
            //
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            this.NameTextBox.Name = "NameTextBox";
            this.toolTip1.SetToolTip(this.NameTextBox, resources.GetString("NameTextBox.ToolTip"));
            this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // OkButton
            //
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.Name = "OkButton";
            this.OkButton.UseVisualStyleBackColor = true;
            //
            // _CancelButton
            //
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            //
            // CertificateLabel
            //
            resources.ApplyResources(this.CertificateLabel, "CertificateLabel");
            this.CertificateLabel.Name = "CertificateLabel";
            //
            // PasswordLabel
            //
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.PasswordLabel.Name = "PasswordLabel";
            //
            // SSLPathTextBox
            //
            resources.ApplyResources(this.SSLPathTextBox, "SSLPathTextBox");
            this.SSLPathTextBox.Name = "SSLPathTextBox";
            this.toolTip1.SetToolTip(this.SSLPathTextBox, resources.GetString("SSLPathTextBox.ToolTip"));
            this.SSLPathTextBox.TextChanged += new System.EventHandler(this.SSLPathTextBox_TextChanged);
            //
            // SSLPasswordTextBox
            //
            resources.ApplyResources(this.SSLPasswordTextBox, "SSLPasswordTextBox");
            this.SSLPasswordTextBox.Name = "SSLPasswordTextBox";
            this.toolTip1.SetToolTip(this.SSLPasswordTextBox, resources.GetString("SSLPasswordTextBox.ToolTip"));
            this.SSLPasswordTextBox.TextChanged += new System.EventHandler(this.SSLPasswordTextBox_TextChanged);
            //
            // _DirButton
            //
            resources.ApplyResources(this._DirButton, "_DirButton");
            this._DirButton.Name = "_DirButton";
            this._DirButton.UseVisualStyleBackColor = true;
            this._DirButton.Click += new System.EventHandler(this._DirButton_Click);
            //
            // errorProvider1
            //
            this.errorProvider1.ContainerControl = this;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this._DirButton);
            this.groupBox1.Controls.Add(this.CertificateLabel);
            this.groupBox1.Controls.Add(this.SSLPasswordTextBox);
            this.groupBox1.Controls.Add(this.PasswordLabel);
            this.groupBox1.Controls.Add(this.SSLPathTextBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // IPaddressСomboBox
            //
            this.IPaddressСomboBox.FormattingEnabled = true;
            resources.ApplyResources(this.IPaddressСomboBox, "IPaddressСomboBox");
            this.IPaddressСomboBox.Name = "IPaddressСomboBox";
            this.toolTip1.SetToolTip(this.IPaddressСomboBox, resources.GetString("IPaddressСomboBox.ToolTip"));
            this.IPaddressСomboBox.TextChanged += new System.EventHandler(this.IPaddressСomboBox_TextChanged);
            //
            // toolTip1
            //
            this.toolTip1.AutomaticDelay = 200;
            //
            // EditChannel
            //
            this.AcceptButton = this.OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this.IPaddressСomboBox);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.SSLConnectCheckBox);
            this.Controls.Add(this.MachineNameTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.PortTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "EditChannel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditChannal_FormClosing);
            this.Load += new System.EventHandler(this.EditChannal_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
