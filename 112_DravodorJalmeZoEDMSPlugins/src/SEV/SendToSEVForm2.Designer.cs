namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    partial class SendToSEVForm2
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendToSEVForm2));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelMain = new System.Windows.Forms.Label();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._GroupBoxSelectCorrespondents = new System.Windows.Forms.GroupBox();
            this._LabelAboutNoCorresps = new System.Windows.Forms.Label();
            this._CorrespondentsControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._GroupBoxDigitalSignatureUser = new System.Windows.Forms.GroupBox();
            this._LabelSelectDigitalSignMsg = new System.Windows.Forms.Label();
            this._CheckBoxSendWithQueue = new System.Windows.Forms.CheckBox();
            this._ListViewSignatures = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._GroupBoxSelectCorrespondents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._GroupBoxDigitalSignatureUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource.ImageSendDocumentToSEV;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _GroupBoxSelectCorrespondents
            // 
            resources.ApplyResources(this._GroupBoxSelectCorrespondents, "_GroupBoxSelectCorrespondents");
            this._GroupBoxSelectCorrespondents.Controls.Add(this._LabelAboutNoCorresps);
            this._GroupBoxSelectCorrespondents.Controls.Add(this._CorrespondentsControl);
            this._GroupBoxSelectCorrespondents.Name = "_GroupBoxSelectCorrespondents";
            this._GroupBoxSelectCorrespondents.TabStop = false;
            // 
            // _LabelAboutNoCorresps
            // 
            resources.ApplyResources(this._LabelAboutNoCorresps, "_LabelAboutNoCorresps");
            this._LabelAboutNoCorresps.Name = "_LabelAboutNoCorresps";
            // 
            // _CorrespondentsControl
            // 
            resources.ApplyResources(this._CorrespondentsControl, "_CorrespondentsControl");
            this._CorrespondentsControl.DisplayAttributeTag = null;
            this._CorrespondentsControl.Name = "_CorrespondentsControl";
            this._CorrespondentsControl.ObjectDescriptorsGetter = null;
            this._CorrespondentsControl.ReadOnly = false;
            this._CorrespondentsControl.RecursiveDictionaryQuery = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _GroupBoxDigitalSignatureUser
            // 
            resources.ApplyResources(this._GroupBoxDigitalSignatureUser, "_GroupBoxDigitalSignatureUser");
            this._GroupBoxDigitalSignatureUser.Controls.Add(this._ListViewSignatures);
            this._GroupBoxDigitalSignatureUser.Controls.Add(this._LabelSelectDigitalSignMsg);
            this._GroupBoxDigitalSignatureUser.Name = "_GroupBoxDigitalSignatureUser";
            this._GroupBoxDigitalSignatureUser.TabStop = false;
            // 
            // _LabelSelectDigitalSignMsg
            // 
            resources.ApplyResources(this._LabelSelectDigitalSignMsg, "_LabelSelectDigitalSignMsg");
            this._LabelSelectDigitalSignMsg.Name = "_LabelSelectDigitalSignMsg";
            // 
            // _CheckBoxSendWithQueue
            // 
            resources.ApplyResources(this._CheckBoxSendWithQueue, "_CheckBoxSendWithQueue");
            this._CheckBoxSendWithQueue.Name = "_CheckBoxSendWithQueue";
            this._CheckBoxSendWithQueue.UseVisualStyleBackColor = true;
            // 
            // _ListViewSignatures
            // 
            resources.ApplyResources(this._ListViewSignatures, "_ListViewSignatures");
            this._ListViewSignatures.CheckBoxes = true;
            this._ListViewSignatures.HideSelection = false;
            this._ListViewSignatures.Name = "_ListViewSignatures";
            this._ListViewSignatures.UseCompatibleStateImageBehavior = false;
            this._ListViewSignatures.View = System.Windows.Forms.View.List;
            // 
            // SendToSEVForm2
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckBoxSendWithQueue);
            this.Controls.Add(this._GroupBoxDigitalSignatureUser);
            this.Controls.Add(this._GroupBoxSelectCorrespondents);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendToSEVForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendToSEVForm_FormClosing);
            this.Load += new System.EventHandler(this.SendToSEVForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._GroupBoxSelectCorrespondents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this._GroupBoxDigitalSignatureUser.ResumeLayout(false);
            this._GroupBoxDigitalSignatureUser.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.GroupBox _GroupBoxSelectCorrespondents;
        private System.Windows.Forms.Label _LabelAboutNoCorresps;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl _CorrespondentsControl;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.GroupBox _GroupBoxDigitalSignatureUser;
        private System.Windows.Forms.Label _LabelSelectDigitalSignMsg;
        private System.Windows.Forms.CheckBox _CheckBoxSendWithQueue;
        private System.Windows.Forms.ListView _ListViewSignatures;
    }
}
