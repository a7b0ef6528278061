namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ClientLocalization
{
    partial class ClientLocalizationControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientLocalizationControl));
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._ComboBoxCultureNames = new System.Windows.Forms.ComboBox();
            this._RadioButtonCheckManually = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._RadioButtonByClientOS = new System.Windows.Forms.RadioButton();
            this._RadioButtonByServer = new System.Windows.Forms.RadioButton();
            this._GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._ComboBoxCultureNames);
            this._GroupBox.Controls.Add(this._RadioButtonCheckManually);
            this._GroupBox.Controls.Add(this.label1);
            this._GroupBox.Controls.Add(this._RadioButtonByClientOS);
            this._GroupBox.Controls.Add(this._RadioButtonByServer);
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _ComboBoxCultureNames
            // 
            resources.ApplyResources(this._ComboBoxCultureNames, "_ComboBoxCultureNames");
            this._ComboBoxCultureNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxCultureNames.FormattingEnabled = true;
            this._ComboBoxCultureNames.Name = "_ComboBoxCultureNames";
            // 
            // _RadioButtonCheckManually
            // 
            resources.ApplyResources(this._RadioButtonCheckManually, "_RadioButtonCheckManually");
            this._RadioButtonCheckManually.Name = "_RadioButtonCheckManually";
            this._RadioButtonCheckManually.TabStop = true;
            this._RadioButtonCheckManually.UseVisualStyleBackColor = true;
            this._RadioButtonCheckManually.CheckedChanged += new System.EventHandler(this._RadioButtonCheckManually_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _RadioButtonByClientOS
            // 
            resources.ApplyResources(this._RadioButtonByClientOS, "_RadioButtonByClientOS");
            this._RadioButtonByClientOS.Name = "_RadioButtonByClientOS";
            this._RadioButtonByClientOS.UseVisualStyleBackColor = true;
            this._RadioButtonByClientOS.CheckedChanged += new System.EventHandler(this._RadioButtonByClientOS_CheckedChanged);
            // 
            // _RadioButtonByServer
            // 
            resources.ApplyResources(this._RadioButtonByServer, "_RadioButtonByServer");
            this._RadioButtonByServer.Checked = true;
            this._RadioButtonByServer.Name = "_RadioButtonByServer";
            this._RadioButtonByServer.TabStop = true;
            this._RadioButtonByServer.UseVisualStyleBackColor = true;
            this._RadioButtonByServer.CheckedChanged += new System.EventHandler(this._RadioButtonByServer_CheckedChanged);
            // 
            // ClientLocalizationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "ClientLocalizationControl";
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBox;
        private System.Windows.Forms.RadioButton _RadioButtonByServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton _RadioButtonByClientOS;
        private System.Windows.Forms.ComboBox _ComboBoxCultureNames;
        private System.Windows.Forms.RadioButton _RadioButtonCheckManually;
    }
}
