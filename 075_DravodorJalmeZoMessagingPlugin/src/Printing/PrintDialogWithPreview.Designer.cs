using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.Plugin.Printing
{
    partial class PrintDialogWithPreview
    {
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;


        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        ///</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintDialogWithPreview));
            this._PrintDocument = new System.Drawing.Printing.PrintDocument();
            this._PrintButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._PageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this._PrintDialog = new System.Windows.Forms.PrintDialog();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonPages = new System.Windows.Forms.RadioButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._PrintRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this._CurrentRadioButton = new System.Windows.Forms.RadioButton();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this._MoveLeftButton = new System.Windows.Forms.Button();
            this._MoveRightButton = new System.Windows.Forms.Button();
            this._BodyControl = new Dravodor.JalmeZo.Messaging.Plugin.BodyEditor.BodyControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this._CountLabel = new System.Windows.Forms.Label();
            this._PrintRangeGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PrintButton
            // 
            resources.ApplyResources(this._PrintButton, "_PrintButton");
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _PrintDialog
            // 
            this._PrintDialog.UseEXDialog = true;
            // 
            // radioButtonAll
            // 
            resources.ApplyResources(this.radioButtonAll, "radioButtonAll");
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonPages
            // 
            resources.ApplyResources(this.radioButtonPages, "radioButtonPages");
            this.radioButtonPages.Name = "radioButtonPages";
            this.radioButtonPages.TabStop = true;
            this.radioButtonPages.UseVisualStyleBackColor = true;
            this.radioButtonPages.CheckedChanged += new System.EventHandler(this.radioButtonPages_CheckedChanged);
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // _PrintRangeGroupBox
            // 
            this._PrintRangeGroupBox.Controls.Add(this.label1);
            this._PrintRangeGroupBox.Controls.Add(this.textBox1);
            this._PrintRangeGroupBox.Controls.Add(this._CurrentRadioButton);
            this._PrintRangeGroupBox.Controls.Add(this.radioButtonPages);
            this._PrintRangeGroupBox.Controls.Add(this.radioButtonAll);
            resources.ApplyResources(this._PrintRangeGroupBox, "_PrintRangeGroupBox");
            this._PrintRangeGroupBox.Name = "_PrintRangeGroupBox";
            this._PrintRangeGroupBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _CurrentRadioButton
            // 
            resources.ApplyResources(this._CurrentRadioButton, "_CurrentRadioButton");
            this._CurrentRadioButton.Name = "_CurrentRadioButton";
            this._CurrentRadioButton.TabStop = true;
            this._CurrentRadioButton.UseVisualStyleBackColor = true;
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            this.textBox2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox2_Validating);
            // 
            // _MoveLeftButton
            // 
            resources.ApplyResources(this._MoveLeftButton, "_MoveLeftButton");
            this._MoveLeftButton.FlatAppearance.BorderSize = 0;
            this._MoveLeftButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.MoveLeft;
            this._MoveLeftButton.Name = "_MoveLeftButton";
            this._MoveLeftButton.UseVisualStyleBackColor = true;
            this._MoveLeftButton.Click += new System.EventHandler(this._MoveLeftButton_Click);
            // 
            // _MoveRightButton
            // 
            resources.ApplyResources(this._MoveRightButton, "_MoveRightButton");
            this._MoveRightButton.FlatAppearance.BorderSize = 0;
            this._MoveRightButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.MoveRight;
            this._MoveRightButton.Name = "_MoveRightButton";
            this._MoveRightButton.UseVisualStyleBackColor = true;
            this._MoveRightButton.Click += new System.EventHandler(this._MoveRightButton_Click);
            // 
            // _BodyControl
            // 
            this._BodyControl.BodyLocation = Dravodor.JalmeZo.Messaging.Plugin.BodyLocation.PrintPreview;
            this._BodyControl.BodyType = Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.BodyType.Rtf;
            resources.ApplyResources(this._BodyControl, "_BodyControl");
            this._BodyControl.IsBodyLoaded = false;
            this._BodyControl.Name = "_BodyControl";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._CountLabel);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this._MoveRightButton);
            this.panel1.Controls.Add(this._CancelButton);
            this.panel1.Controls.Add(this._MoveLeftButton);
            this.panel1.Controls.Add(this._PrintButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // _CountLabel
            // 
            resources.ApplyResources(this._CountLabel, "_CountLabel");
            this._CountLabel.Name = "_CountLabel";
            // 
            // PrintDialogWithPreview
            // 
            this.AcceptButton = this._PrintButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._BodyControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._PrintRangeGroupBox);
            this.MinimizeBox = false;
            this.Name = "PrintDialogWithPreview";
            this._PrintRangeGroupBox.ResumeLayout(false);
            this._PrintRangeGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// _MessageOIDToItHtmlAndBody. The key is OID of the message, the value is the HTML and the body of the message.
        /// The second string contains pure body of the message (without header info).
        /// The third dictionary contains content IDs of all HTML attachments in fact path to it matched to content ID.
        /// </summary>
        private Dictionary<OID, Tuple<string, string, Dictionary<string, string>>> _MessageOIDToItHtmlAndBody = new Dictionary<OID, Tuple<string, string, Dictionary<string, string>>>();
        /// <summary>
        /// _MessagesToPrint. Contains all message objects that need to be printed.
        /// </summary>
        private IObjectHolder[] _MessagesToPrint;
        /// <summary>
        /// _StyleMargin. Style to be placed inside HTML TAG.
        /// </summary>
        private string _StyleMargin = "{margin: 0px;}";
        /// <summary>
        /// _StyleBreak. Style to be placed inside HTML TAG.
        /// </summary>
        private string _StyleBreak = "{ page-break-before: always; }";
        /// <summary>
        /// _Activated indicates if this form was shown.
        /// </summary>
        private bool _Activated;
        /// <summary>
        /// _CurrentMessage contains current message index.
        /// </summary>
        private int _CurrentMessage;
        /// <summary>
        /// _Settings contains settings.
        /// </summary>
        private Settings _Settings = new Settings();

        private System.Windows.Forms.Button _PrintButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.PageSetupDialog _PageSetupDialog;
        private System.Drawing.Printing.PrintDocument _PrintDocument;

        private System.Windows.Forms.PrintDialog _PrintDialog;
        private BodyEditor.BodyControl _BodyControl;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.RadioButton radioButtonPages;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.GroupBox _PrintRangeGroupBox;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button _MoveLeftButton;
        private System.Windows.Forms.Button _MoveRightButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton _CurrentRadioButton;
        private System.Windows.Forms.Label _CountLabel;
        private System.Windows.Forms.Label label1;
    }
}
