namespace BrimeTro.Express.Plugin
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class SelectCorrespondentForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PictureBox pictureBox1;
        private Label _LabelDescr;
        private Label _LabelMain;
        private Button _ButtonOK;
        private Button _ButtonCancel;
        private Client.Components.ContactsControl _ContactsControl;
        private ErrorProvider _ErrorProvider;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _CorrespondentControl;
        private Label _LabelCorr;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCorrespondentForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelMain = new System.Windows.Forms.Label();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ContactsControl = new BrimeTro.Client.Components.ContactsControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._CorrespondentControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._LabelCorr = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BrimeTro.Express.Plugin.Resource.document_out;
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
            // _ContactsControl
            // 
            resources.ApplyResources(this._ContactsControl, "_ContactsControl");
            this._ErrorProvider.SetIconPadding(this._ContactsControl, ((int)(resources.GetObject("_ContactsControl.IconPadding"))));
            this._ContactsControl.Name = "_ContactsControl";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _CorrespondentControl
            // 
            resources.ApplyResources(this._CorrespondentControl, "_CorrespondentControl");
            this._CorrespondentControl.Autocomplete = false;
            this._CorrespondentControl.DisableAutoselect = false;
            this._CorrespondentControl.DisplayAttributeTag = null;
            this._CorrespondentControl.FormManager = null;
            this._ErrorProvider.SetIconPadding(this._CorrespondentControl, ((int)(resources.GetObject("_CorrespondentControl.IconPadding"))));
            this._CorrespondentControl.Name = "_CorrespondentControl";
            this._CorrespondentControl.ReadOnly = false;
            this._CorrespondentControl.RecursiveDictionaryQuery = false;
            this._CorrespondentControl.SelectButtonOnly = false;
            this._CorrespondentControl.SelectIfContentMatched = false;
            // 
            // _LabelCorr
            // 
            resources.ApplyResources(this._LabelCorr, "_LabelCorr");
            this._LabelCorr.Name = "_LabelCorr";
            // 
            // SelectCorrespondentForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._LabelCorr);
            this.Controls.Add(this._CorrespondentControl);
            this.Controls.Add(this._ContactsControl);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCorrespondentForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectCorrespondentForm_FormClosing);
            this.Load += new System.EventHandler(this.SelectCorrespondentForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
