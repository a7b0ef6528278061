namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    partial class QuestionMoveDocuments
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button _Button_OK;
        private System.Windows.Forms.Button _Button_Cancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker _DateTimePicker_DateDocument;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _TextBox_NumberDocument;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _ComboBox_ChangeReason;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider errorProvider;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuestionMoveDocuments));
            this._Button_OK = new System.Windows.Forms.Button();
            this._Button_Cancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._DateTimePicker_DateDocument = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._TextBox_NumberDocument = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._ComboBox_ChangeReason = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _Button_OK
            // 
            this._Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._Button_OK, "_Button_OK");
            this._Button_OK.Name = "_Button_OK";
            this._Button_OK.UseVisualStyleBackColor = true;
            this._Button_OK.Click += new System.EventHandler(this._Button_OK_Click);
            // 
            // _Button_Cancel
            // 
            this._Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._Button_Cancel, "_Button_Cancel");
            this._Button_Cancel.Name = "_Button_Cancel";
            this._Button_Cancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._DateTimePicker_DateDocument);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._TextBox_NumberDocument);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._ComboBox_ChangeReason);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _DateTimePicker_DateDocument
            // 
            resources.ApplyResources(this._DateTimePicker_DateDocument, "_DateTimePicker_DateDocument");
            this._DateTimePicker_DateDocument.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this._DateTimePicker_DateDocument.Name = "_DateTimePicker_DateDocument";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _TextBox_NumberDocument
            // 
            resources.ApplyResources(this._TextBox_NumberDocument, "_TextBox_NumberDocument");
            this._TextBox_NumberDocument.Name = "_TextBox_NumberDocument";
            this._TextBox_NumberDocument.TextChanged += new System.EventHandler(this._TextBox_NumberDocument_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ComboBox_ChangeReason
            // 
            this._ComboBox_ChangeReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox_ChangeReason.FormattingEnabled = true;
            resources.ApplyResources(this._ComboBox_ChangeReason, "_ComboBox_ChangeReason");
            this._ComboBox_ChangeReason.Name = "_ComboBox_ChangeReason";
            this._ComboBox_ChangeReason.TextUpdate += new System.EventHandler(this._ComboBox_ChangeReason_TextUpdate);
            this._ComboBox_ChangeReason.SelectedIndexChanged += new System.EventHandler(this._ComboBox_ChangeReason_TextUpdate);
            this._ComboBox_ChangeReason.DropDown += new System.EventHandler(this._ComboBox_ChangeReason_DropDown);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // QuestionMoveDocuments
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._Button_Cancel);
            this.Controls.Add(this._Button_OK);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::Dravodor.JalmeZo.PhysicalPerson.Plugin.Properties.Settings.Default, "QuestionMoveDocForm_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = Dravodor.JalmeZo.PhysicalPerson.Plugin.Properties.Settings.Default.QuestionMoveDocForm_Location;
            this.Name = "QuestionMoveDocuments";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.QuestionMoveDocuments_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
