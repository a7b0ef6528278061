/*
 * A dialog that asks for the folder where XML will be saved, and the caller reads it through
 * ResultFolder after the dialog closes. On load the box is filled with the user's Personal folder.
 * The "..." button opens a folder browser that starts from the current text. The path is returned
 * as typed and is never checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrimeTro.Plugin;

namespace BrimeTro.Plugin.XML
{
    /// <summary>
    /// Диалоговое окно для выбора папки назначения для сохранения XML
    /// </summary>
    public class FormSaveXML : Form
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FormSaveXML()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Выбранная папка для сохранения XML
        /// </summary>
        public string ResultFolder
        {
            // Returns the raw box text, which may be empty or point to a folder that does not
            // exist.
            get { return _TextBoxDestFolder.Text; }
        }

        /// <summary>
        /// Обработчик события "Форма загружена" - предложение пользователю папки по умолчанию для 
        /// сохранения XML - папки текущего пользователя
        /// </summary>
        private void FormSaveXML_Load(object sender, EventArgs e)
        {
            // Replaces any text set before the form was shown.
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            _TextBoxDestFolder.Text = folder;
        }

        /// <summary>
        /// Обработчик события "Нажата кнопка "..." выбора папки для сохранения XML"
        /// </summary>
        private void _ButtonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // Starting the browser at the current text lets the user refine a path they typed.
                _FolderBrowserDialog.SelectedPath = _TextBoxDestFolder.Text;
                // When the user cancels, the existing text is kept.
                if (_FolderBrowserDialog.ShowDialog() != DialogResult.OK) return;
                _TextBoxDestFolder.Text = _FolderBrowserDialog.SelectedPath;
            } 
            catch( Exception ex ) 
            {
                // Errors are shown to the user and the dialog stays open.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), this.Text);
            }
        }

        private IContainer components;
        private Button _ButtonCancel;
        private Button _ButtonOK;
        private PictureBox _PictureBox;
        private Label _LabelMain;
        private Label label1;
        private Label _LabelChooseFolder;
        private TextBox _TextBoxDestFolder;
        private Button _ButtonBrowse;
        private FolderBrowserDialog _FolderBrowserDialog;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No CancelButton is set, so the Escape key is not bound to _ButtonCancel; clicking Cancel
        /// still closes with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSaveXML));
            this._ButtonCancel = new Button();
            this._ButtonOK = new Button();
            this._PictureBox = new PictureBox();
            this._LabelMain = new Label();
            this.label1 = new Label();
            this._LabelChooseFolder = new Label();
            this._TextBoxDestFolder = new TextBox();
            this._ButtonBrowse = new Button();
            this._FolderBrowserDialog = new FolderBrowserDialog();
            ((ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Image = Resource.ImageXMLCreate;
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _LabelChooseFolder
            // 
            resources.ApplyResources(this._LabelChooseFolder, "_LabelChooseFolder");
            this._LabelChooseFolder.Name = "_LabelChooseFolder";
            // 
            // _TextBoxDestFolder
            // 
            resources.ApplyResources(this._TextBoxDestFolder, "_TextBoxDestFolder");
            this._TextBoxDestFolder.Name = "_TextBoxDestFolder";
            // 
            // _ButtonBrowse
            // 
            resources.ApplyResources(this._ButtonBrowse, "_ButtonBrowse");
            this._ButtonBrowse.Name = "_ButtonBrowse";
            this._ButtonBrowse.UseVisualStyleBackColor = true;
            this._ButtonBrowse.Click += new EventHandler(this._ButtonBrowse_Click);
            // 
            // _FolderBrowserDialog
            // 
            resources.ApplyResources(this._FolderBrowserDialog, "_FolderBrowserDialog");
            // 
            // FormSaveXML
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._ButtonBrowse);
            this.Controls.Add(this._TextBoxDestFolder);
            this.Controls.Add(this._LabelChooseFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveXML";
            this.Load += new EventHandler(this.FormSaveXML_Load);
            ((ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
