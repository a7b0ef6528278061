/*
 * A dialog that asks where to save acknowledgements and whether to create rejection notices, with
 * the text to use. After the dialog closes, the caller reads ResultFolder, RejectAck and
 * RejectText. On load the folder box is filled with the user's Personal folder, and the rejection
 * text box is enabled only while the checkbox is ticked. No input is checked, so each value is
 * returned exactly as it was typed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrimeTro.Plugin;

namespace BrimeTro.Plugin.XML
{
    /// <summary>
    /// Диалоговое окно для получения квитанций
    /// </summary>
    public class FormAck : Form
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FormAck()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Выбранная для сохранения квитанции папка
        /// </summary>
        public string ResultFolder
        {
            // Returns the raw box text, which the user may have edited by hand or left empty.
            get { return _TextBoxDestFolder.Text; }
        }

        /// <summary>
        /// Флаг создания уведомлений об отказе
        /// </summary>
        public bool RejectAck
        {
            get { return _CheckBoxRejection.Checked; }
        }

        /// <summary>
        /// Обработчик события "Нажата кнопка "..." выбора папки для сохранения квитанций"
        /// </summary>
        private void _ButtonBrowse_Click(object sender, EventArgs e)
        {
            try 
            {
                // Passing in the current text makes the folder browser open at the folder already
                // shown.
                _FolderBrowserDialog.SelectedPath = _TextBoxDestFolder.Text;
                // When the user cancels the browser, the folder text stays as it was.
                if (_FolderBrowserDialog.ShowDialog() != DialogResult.OK) return;
                _TextBoxDestFolder.Text = _FolderBrowserDialog.SelectedPath;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of being thrown, and the dialog stays open.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), this.Text);
            }
        }

        /// <summary>
        /// Обработчик события "Форма загружена" - предложение пользователю папки по умолчанию для 
        /// сохранения квитанций - папки текущего пользователя
        /// </summary>
        private void _FormAck_Load(object sender, EventArgs e)
        {
            // Replaces any folder text set before the form was shown.
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            _TextBoxDestFolder.Text = folder;
            // Needed at load because CheckedChanged fires only when the state changes; with the
            // box unticked, the text box starts disabled.
            _UpdateRejectControls();
        }

        /// <summary>
        /// Текст отказа
        /// </summary>
        public string RejectText
        {
            // Returned whatever RejectAck is, so callers should check RejectAck first.
            get { return _TextBoxReject.Text; }
        }

        private void _CheckBoxRejection_CheckedChanged(object sender, EventArgs e)
        {
            _UpdateRejectControls();
        }

        /// <summary>
        /// The single place that ties the text box's enabled state to the checkbox.
        /// </summary>
        private void _UpdateRejectControls()
        {
            _TextBoxReject.Enabled = _CheckBoxRejection.Checked;
        }

        private IContainer components;
        private Button _ButtonBrowse;
        private TextBox _TextBoxDestFolder;
        private Label _LabelChooseFolder;
        private Label label1;
        private Label _LabelMain;
        private Button _ButtonOK;
        private Button _ButtonCancel;
        private PictureBox _PictureBox;
        private FolderBrowserDialog _FolderBrowserDialog;
        private CheckBox _CheckBoxRejection;
        private TextBox _TextBoxReject;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// components is never assigned here, so Dispose relies only on the base class.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAck));
            this._ButtonBrowse = new Button();
            this._TextBoxDestFolder = new TextBox();
            this._LabelChooseFolder = new Label();
            this.label1 = new Label();
            this._LabelMain = new Label();
            this._ButtonOK = new Button();
            this._ButtonCancel = new Button();
            this._PictureBox = new PictureBox();
            this._FolderBrowserDialog = new FolderBrowserDialog();
            this._CheckBoxRejection = new CheckBox();
            this._TextBoxReject = new TextBox();
            ((ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonBrowse
            // 
            resources.ApplyResources(this._ButtonBrowse, "_ButtonBrowse");
            this._ButtonBrowse.Name = "_ButtonBrowse";
            this._ButtonBrowse.UseVisualStyleBackColor = true;
            this._ButtonBrowse.Click += new EventHandler(this._ButtonBrowse_Click);
            // 
            // _TextBoxDestFolder
            // 
            resources.ApplyResources(this._TextBoxDestFolder, "_TextBoxDestFolder");
            this._TextBoxDestFolder.Name = "_TextBoxDestFolder";
            // 
            // _LabelChooseFolder
            // 
            resources.ApplyResources(this._LabelChooseFolder, "_LabelChooseFolder");
            this._LabelChooseFolder.Name = "_LabelChooseFolder";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Image = Resource.ImageExportAcks;
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _FolderBrowserDialog
            // 
            resources.ApplyResources(this._FolderBrowserDialog, "_FolderBrowserDialog");
            // 
            // _CheckBoxRejection
            // 
            resources.ApplyResources(this._CheckBoxRejection, "_CheckBoxRejection");
            this._CheckBoxRejection.Name = "_CheckBoxRejection";
            this._CheckBoxRejection.UseVisualStyleBackColor = true;
            this._CheckBoxRejection.CheckedChanged += new EventHandler(this._CheckBoxRejection_CheckedChanged);
            // 
            // _TextBoxReject
            // 
            resources.ApplyResources(this._TextBoxReject, "_TextBoxReject");
            this._TextBoxReject.Name = "_TextBoxReject";
            // 
            // FormAck
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._TextBoxReject);
            this.Controls.Add(this._CheckBoxRejection);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonBrowse);
            this.Controls.Add(this._TextBoxDestFolder);
            this.Controls.Add(this._LabelChooseFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAck";
            this.Load += new EventHandler(this._FormAck_Load);
            ((ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
