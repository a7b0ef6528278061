/*
 * A modal dialog that asks which attachment to send and, optionally, which category to use for a
 * multiside document. The constructor fetches the file-name properties of all attachment OIDs in
 * one batch call. It fills the file list with each attachment's short name, its long name, or its
 * OID string, in that order of preference. It then loads the child documents of the Vchasno
 * category dictionary into the category list and preselects the one equal to catOID. The OK button
 * follows the file selection. After the dialog closes with OK, the caller reads SelectedFile and
 * SelectedCategoryOID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Форма выбора параметров отправки многостороннего документа
    /// </summary>
    public class MultisideSendedParametersForm : Form
    {
        /// <summary>
        /// Pairs display text with an OID, and ToString supplies the text the ComboBox shows. Both
        /// lists use it, so in the category list FileOID holds a category OID.
        /// </summary>
        private class FileComboBoxItem
        {
            public string Text
            {
                get;
                set;
            }

            public OID FileOID
            {
                get;
                set;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Session used in the constructor for the batch property read, the category lookup and the
        /// display-name lookup.
        /// </summary>
        private IJalmeZoSession _Session;

        private OID[] _AttachmentOIDs;

        private IContainer components = null;
        private PictureBox pictureBox1;
        private Label _LabelMain;
        private Label _LabelDescr;
        private Label _FileLabel;
        private ComboBox _FileComboBox;
        private Button _CancelButton;
        private Button _OkButton;
        private Label _CategoryLabel;
        private ComboBox _CategoryComboBox;

        public MultisideSendedParametersForm(IJalmeZoSession session, OID[] attachmentOIDs, OID catOID)
        {
            InitializeComponent();
            // Runs after InitializeComponent, once every child control has been created.
            FontApplier.ApplyFont(this);

            // Полученные в конструкторе настройки присваиваются полям класса.
            this._Session = session;
            this._AttachmentOIDs = attachmentOIDs;

            // Заполняем выпадающий список файлами
            ObjectProperty[][] props = this._Session.ObjectDataManager.GetProperties(attachmentOIDs, new TPropertyTag[]
                                                                                                {
                                                                                                    Attachment.PR_ATTACH_FILENAME,
                                                                                                    Attachment.PR_ATTACH_LONG_FILENAME
                                                                                                });
            // props[i] is read as the property row for attachmentOIDs[i]; the loop runs once per
            // attachment, so every OID gets an item even when no name is found.
            for (int i = 0; i < attachmentOIDs.Length; i++)
            {
                // Fallback text: the OID's string form, kept when the row is null or neither name
                // tag matches.
                string s = attachmentOIDs[i].ToStringRepresentation();

                ObjectProperty[] properties = props[i];
                if (properties != null)
                {
                    // The short name wins when slot 0 carries its tag; slot 1 is checked for the
                    // long name only when slot 0 is not the short name. Example: a row of
                    // [FILENAME "a.pdf", LONG_FILENAME "a report.pdf"] shows "a.pdf".
                    if (properties[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME))
                    {
                        s = properties[0].Value.GetstrVal();
                    }
                    else if (properties[1].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                    {
                        s = properties[1].Value.GetstrVal();
                    }
                }

                // The item keeps the attachment's OID whatever text it shows, so SelectedFile
                // returns the OID, not the name.
                FileComboBoxItem item = new FileComboBoxItem();
                item.FileOID = attachmentOIDs[i];
                item.Text = s;
                _FileComboBox.Items.Add(item);
            }

            // Выпадающий список категорий
            OID[] catOIDs = session.ObjectDataManager.GetChildren(Dictionaries.CategoryVchasnoDictionaryOID, Dictionary.Attributes.Documents.Tag);
            // A null or empty result leaves the category list empty, and SelectedCategoryOID then
            // returns Unspecified.
            if (catOIDs != null && catOIDs.Length > 0)
            {
                // names is read in parallel with catOIDs, so names[i] labels catOIDs[i].
                string[] names = _Session.ObjectDataManager.GetObjectDisplayNames(catOIDs);

                int defIndex = -1;

                for (int i = 0; i < catOIDs.Length; i++)
                {
                    // An empty or unspecified catOID never matches, so nothing is preselected; if
                    // several entries matched, the last index would win. Example: catOID equal to
                    // catOIDs[2] gives defIndex 2.
                    if(!catOID.IsEmptyOrUnspecified() && catOID.IsEquals(catOIDs[i]))
                    {
                        defIndex = i;
                    }

                    FileComboBoxItem item = new FileComboBoxItem();
                    item.FileOID = catOIDs[i];
                    item.Text = names[i];
                    _CategoryComboBox.Items.Add(item);
                }

                // With no match, SelectedIndex stays -1 and the user must pick a category or leave
                // it unset.
                if(defIndex != -1)
                {
                    _CategoryComboBox.SelectedIndex = defIndex;
                }
            }

        }

        private void _FileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button is disabled whenever the selection is cleared (-1) and enabled for any
            // real item.
            _OkButton.Enabled = false;
            if(_FileComboBox.SelectedIndex != -1)
            {
                _OkButton.Enabled = true;
            }
        }


        /// <summary>
        /// Выбранный для отправки файл
        /// </summary>
        public OID SelectedFile
        {
            // Casts the selected item directly, so it expects a file to be selected, which is the
            // state that enables OK.
            get { return ((FileComboBoxItem)_FileComboBox.SelectedItem).FileOID;}
        }

        public OID SelectedCategoryOID
        {
            get
            {
                // Unspecified is the result for "no category chosen", so callers can test it with
                // IsEmptyOrUnspecified.
                OID catOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if(_CategoryComboBox.SelectedIndex != -1)
                {
                    catOID = ((FileComboBoxItem) _CategoryComboBox.SelectedItem).FileOID;
                }

                return catOID;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Both lists use DropDownList, so only existing items can be chosen. OK and Cancel close
        /// the dialog with their DialogResult, and AcceptButton and CancelButton map Enter and Esc
        /// to them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MultisideSendedParametersForm));
            this.pictureBox1 = new PictureBox();
            this._LabelMain = new Label();
            this._LabelDescr = new Label();
            this._FileLabel = new Label();
            this._FileComboBox = new ComboBox();
            this._CancelButton = new Button();
            this._OkButton = new Button();
            this._CategoryLabel = new Label();
            this._CategoryComboBox = new ComboBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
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
            // _FileLabel
            // 
            resources.ApplyResources(this._FileLabel, "_FileLabel");
            this._FileLabel.Name = "_FileLabel";
            // 
            // _FileComboBox
            // 
            resources.ApplyResources(this._FileComboBox, "_FileComboBox");
            this._FileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._FileComboBox.FormattingEnabled = true;
            this._FileComboBox.Name = "_FileComboBox";
            this._FileComboBox.SelectedIndexChanged += new EventHandler(this._FileComboBox_SelectedIndexChanged);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OkButton
            // 
            resources.ApplyResources(this._OkButton, "_OkButton");
            this._OkButton.DialogResult = DialogResult.OK;
            this._OkButton.Name = "_OkButton";
            this._OkButton.UseVisualStyleBackColor = true;
            // 
            // _CategoryLabel
            // 
            resources.ApplyResources(this._CategoryLabel, "_CategoryLabel");
            this._CategoryLabel.Name = "_CategoryLabel";
            // 
            // _CategoryComboBox
            // 
            resources.ApplyResources(this._CategoryComboBox, "_CategoryComboBox");
            this._CategoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._CategoryComboBox.FormattingEnabled = true;
            this._CategoryComboBox.Name = "_CategoryComboBox";
            // 
            // MultisideSendedParametersForm
            // 
            this.AcceptButton = this._OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CategoryComboBox);
            this.Controls.Add(this._CategoryLabel);
            this.Controls.Add(this._OkButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._FileComboBox);
            this.Controls.Add(this._FileLabel);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultisideSendedParametersForm";
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
