namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    partial class SelectKorrespondentsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectKorrespondentsForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._CorrespondentsControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ErrorProvider.SetError(this._ButtonCancel, resources.GetString("_ButtonCancel.Error"));
            this._ErrorProvider.SetIconAlignment(this._ButtonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonCancel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ButtonCancel, ((int)(resources.GetObject("_ButtonCancel.IconPadding"))));
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ErrorProvider.SetError(this._ButtonOK, resources.GetString("_ButtonOK.Error"));
            this._ErrorProvider.SetIconAlignment(this._ButtonOK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonOK.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ButtonOK, ((int)(resources.GetObject("_ButtonOK.IconPadding"))));
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._ErrorProvider.SetError(this._LabelMain, resources.GetString("_LabelMain.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelMain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelMain.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelMain, ((int)(resources.GetObject("_LabelMain.IconPadding"))));
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._ErrorProvider.SetError(this._LabelDescr, resources.GetString("_LabelDescr.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDescr, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDescr.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDescr, ((int)(resources.GetObject("_LabelDescr.IconPadding"))));
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this._ErrorProvider.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
            this._ErrorProvider.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
            this.pictureBox1.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Resource.ImageSendDocumentToSEV;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _CorrespondentsControl
            // 
            resources.ApplyResources(this._CorrespondentsControl, "_CorrespondentsControl");
            this._CorrespondentsControl.ContentsRestriction = null;
            this._CorrespondentsControl.DisplayAttributeTag = null;
            this._ErrorProvider.SetError(this._CorrespondentsControl, resources.GetString("_CorrespondentsControl.Error"));
            this._ErrorProvider.SetIconAlignment(this._CorrespondentsControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CorrespondentsControl.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CorrespondentsControl, ((int)(resources.GetObject("_CorrespondentsControl.IconPadding"))));
            this._CorrespondentsControl.Name = "_CorrespondentsControl";
            this._CorrespondentsControl.ReadOnly = false;
            this._CorrespondentsControl.RecursiveDictionaryQuery = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // SelectKorrespondentsForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CorrespondentsControl);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectKorrespondentsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectKorrespondentsForm_FormClosing);
            this.Load += new System.EventHandler(this.SelectKorrespondentsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl _CorrespondentsControl;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
