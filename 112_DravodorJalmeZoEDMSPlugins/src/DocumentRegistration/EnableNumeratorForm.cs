/*
 * A modal dialog with a single checkbox that asks whether document registrations should use the
 * numerator. The caller sets and reads the choice through UseNumerator, which reads and writes the
 * checkbox directly. The OK and Cancel buttons set DialogResult and are also the form's
 * AcceptButton and CancelButton, so Enter and Escape close the dialog with those results. The
 * caller should check that result before trusting UseNumerator.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Asking if it is necessary to enable numerator dialogform.
    /// <para id="NlsSummary">Диалоговая форма предложения включить нумератор.</para>
    /// </summary>
    public class EnableNumeratorForm : Form
    {
        /// <summary>
        /// Tparameter indicating if it is necessary to enable document registrations numerator.
        /// <para id="NlsSummary">Параметр, указывающий включить ли нумератор для регистрации документов.</para>
        /// </summary>
        public bool UseNumerator
        {
            // There is no separate field: the value is whatever the checkbox shows, including any
            // change the user made before closing.
            get
            {
                return _CheckBoxUseNumerator.Checked;
            }
            set
            {
                // Setting the property before ShowDialog preselects the checkbox.
                _CheckBoxUseNumerator.Checked = value;
            }
        }

        /// <summary>
        /// Constructor
        /// <para id="NlsSummary">Конструктор</para>
        /// </summary>
        public EnableNumeratorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// <para id="NlsParameter">{0} - истинно, если управляемые ресурсы должны 
        /// быть освобождены; в противном случае - ложно.</para>
        /// <paramref name="true" />
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnableNumeratorForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._CheckBoxUseNumerator = new System.Windows.Forms.CheckBox();
            this._PictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _CheckBoxUseNumerator
            // 
            resources.ApplyResources(this._CheckBoxUseNumerator, "_CheckBoxUseNumerator");
            this._CheckBoxUseNumerator.Name = "_CheckBoxUseNumerator";
            this._CheckBoxUseNumerator.UseVisualStyleBackColor = true;
            // 
            // _PictureBox1
            // 
            resources.ApplyResources(this._PictureBox1, "_PictureBox1");
            this._PictureBox1.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Resource.document_with_number;
            this._PictureBox1.Name = "_PictureBox1";
            this._PictureBox1.TabStop = false;
            // 
            // EnableNumeratorForm
            // 
            this.AcceptButton = this._ButtonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckBoxUseNumerator);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._PictureBox1);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnableNumeratorForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.PictureBox _PictureBox1;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.CheckBox _CheckBoxUseNumerator;
    }
}
