namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human
{
        partial class ContactsPropertyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void
            Dispose(
            bool
                disposing)
        {
            if (disposing
                &&
                (components != null)
                )
            {
                components.
                    Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager(typeof(ContactsPropertyControl
                    ));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._BusinessTelephoneNumberTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._PhoneNotesTextBox = new System.Windows.Forms.TextBox();
            this._IPPhoneTextBox = new System.Windows.Forms.TextBox();
            this._FaxTextBox = new System.Windows.Forms.TextBox();
            this._PhoneNotesLabel = new System.Windows.Forms.Label();
            this._MobilePhoneTextBox = new System.Windows.Forms.TextBox();
            this._IPPhoneLabel = new System.Windows.Forms.Label();
            this._HomePhoneTextBox = new System.Windows.Forms.TextBox();
            this._FaxLabel = new System.Windows.Forms.Label();
            this._MobilePhoneLabel = new System.Windows.Forms.Label();
            this._HomePhoneLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._WebPageTextBox = new System.Windows.Forms.TextBox();
            this._EMailTextBox = new System.Windows.Forms.TextBox();
            this._WebPageLabel = new System.Windows.Forms.Label();
            this._EMailLabel = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._BusinessTelephoneNumberTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._PhoneNotesTextBox);
            this.groupBox1.Controls.Add(this._IPPhoneTextBox);
            this.groupBox1.Controls.Add(this._FaxTextBox);
            this.groupBox1.Controls.Add(this._PhoneNotesLabel);
            this.groupBox1.Controls.Add(this._MobilePhoneTextBox);
            this.groupBox1.Controls.Add(this._IPPhoneLabel);
            this.groupBox1.Controls.Add(this._HomePhoneTextBox);
            this.groupBox1.Controls.Add(this._FaxLabel);
            this.groupBox1.Controls.Add(this._MobilePhoneLabel);
            this.groupBox1.Controls.Add(this._HomePhoneLabel);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _BusinessTelephoneNumberTextBox
            // 
            resources.ApplyResources(this._BusinessTelephoneNumberTextBox, "_BusinessTelephoneNumberTextBox");
            this._BusinessTelephoneNumberTextBox.Name = "_BusinessTelephoneNumberTextBox";
            this._BusinessTelephoneNumberTextBox.TextChanged += new System.EventHandler(this._BusinessTelephoneNumberTextBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _PhoneNotesTextBox
            // 
            resources.ApplyResources(this._PhoneNotesTextBox, "_PhoneNotesTextBox");
            this._PhoneNotesTextBox.Name = "_PhoneNotesTextBox";
            this._PhoneNotesTextBox.TextChanged += new System.EventHandler(this._PhoneNotesTextBox_TextChanged);
            // 
            // _IPPhoneTextBox
            // 
            resources.ApplyResources(this._IPPhoneTextBox, "_IPPhoneTextBox");
            this._IPPhoneTextBox.Name = "_IPPhoneTextBox";
            this._IPPhoneTextBox.TextChanged += new System.EventHandler(this._IPPhoneTextBox_TextChanged);
            // 
            // _FaxTextBox
            // 
            resources.ApplyResources(this._FaxTextBox, "_FaxTextBox");
            this._FaxTextBox.Name = "_FaxTextBox";
            this._FaxTextBox.TextChanged += new System.EventHandler(this._FaxTextBox_TextChanged);
            // 
            // _PhoneNotesLabel
            // 
            resources.ApplyResources(this._PhoneNotesLabel, "_PhoneNotesLabel");
            this._PhoneNotesLabel.Name = "_PhoneNotesLabel";
            // 
            // _MobilePhoneTextBox
            // 
            resources.ApplyResources(this._MobilePhoneTextBox, "_MobilePhoneTextBox");
            this._MobilePhoneTextBox.Name = "_MobilePhoneTextBox";
            this._MobilePhoneTextBox.TextChanged += new System.EventHandler(this._MobilePhoneTextBox_TextChanged);
            // 
            // _IPPhoneLabel
            // 
            resources.ApplyResources(this._IPPhoneLabel, "_IPPhoneLabel");
            this._IPPhoneLabel.Name = "_IPPhoneLabel";
            // 
            // _HomePhoneTextBox
            // 
            resources.ApplyResources(this._HomePhoneTextBox, "_HomePhoneTextBox");
            this._HomePhoneTextBox.Name = "_HomePhoneTextBox";
            this._HomePhoneTextBox.TextChanged += new System.EventHandler(this._HomePhoneTextBox_TextChanged);
            // 
            // _FaxLabel
            // 
            resources.ApplyResources(this._FaxLabel, "_FaxLabel");
            this._FaxLabel.Name = "_FaxLabel";
            // 
            // _MobilePhoneLabel
            // 
            resources.ApplyResources(this._MobilePhoneLabel, "_MobilePhoneLabel");
            this._MobilePhoneLabel.Name = "_MobilePhoneLabel";
            // 
            // _HomePhoneLabel
            // 
            resources.ApplyResources(this._HomePhoneLabel, "_HomePhoneLabel");
            this._HomePhoneLabel.Name = "_HomePhoneLabel";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this._WebPageTextBox);
            this.groupBox2.Controls.Add(this._EMailTextBox);
            this.groupBox2.Controls.Add(this._WebPageLabel);
            this.groupBox2.Controls.Add(this._EMailLabel);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _WebPageTextBox
            // 
            resources.ApplyResources(this._WebPageTextBox, "_WebPageTextBox");
            this._WebPageTextBox.Name = "_WebPageTextBox";
            this._WebPageTextBox.TextChanged += new System.EventHandler(this._WebPageTextBox_TextChanged);
            // 
            // _EMailTextBox
            // 
            resources.ApplyResources(this._EMailTextBox, "_EMailTextBox");
            this._EMailTextBox.Name = "_EMailTextBox";
            this._EMailTextBox.TextChanged += new System.EventHandler(this._EMailTextBox_TextChanged);
            // 
            // _WebPageLabel
            // 
            resources.ApplyResources(this._WebPageLabel, "_WebPageLabel");
            this._WebPageLabel.Name = "_WebPageLabel";
            // 
            // _EMailLabel
            // 
            resources.ApplyResources(this._EMailLabel, "_EMailLabel");
            this._EMailLabel.Name = "_EMailLabel";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // ContactsPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(239, 246);
            this.Name = "ContactsPropertyControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _FaxTextBox;
        private System.Windows.Forms.TextBox _MobilePhoneTextBox;
        private System.Windows.Forms.TextBox _HomePhoneTextBox;
        private System.Windows.Forms.Label _FaxLabel;
        private System.Windows.Forms.Label _MobilePhoneLabel;
        private System.Windows.Forms.Label _HomePhoneLabel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox _WebPageTextBox;
        private System.Windows.Forms.TextBox _EMailTextBox;
        private System.Windows.Forms.Label _WebPageLabel;
        private System.Windows.Forms.Label _EMailLabel;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.TextBox _PhoneNotesTextBox;
        private System.Windows.Forms.TextBox _IPPhoneTextBox;
        private System.Windows.Forms.Label _PhoneNotesLabel;
        private System.Windows.Forms.Label _IPPhoneLabel;
        private System.Windows.Forms.TextBox _BusinessTelephoneNumberTextBox;
        private System.Windows.Forms.Label label1;
    }
}
