/*
 * A selection dialog built around an object container grid: the caller fills and reads
 * ObjectContainerControl, and the form returns DialogResult.OK once the user chooses a row. The OK
 * button is only enabled while the grid has a selected row. A double-click on a data row or Enter
 * with a row selected closes the dialog just as OK does. ItemText sets the caption label. The
 * window size is persisted through IPersistComponentSettings, using a Settings instance that is
 * created on first use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
    public partial class SelectObjectForm : Form, System.Configuration.IPersistComponentSettings
    {
        string _ItemText;
        Settings _Settings;

        public SelectObjectForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            // These handlers are attached to the grid inside the object container, so mouse and
            // keyboard choices close the dialog directly, while SelectionChanged keeps the OK
            // button in step with the selection.
            ObjectContainerControl.DataGridView.KeyDown += new KeyEventHandler(DataGridView_KeyDown);
            ObjectContainerControl.DataGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(DataGridView_CellMouseDoubleClick);
            ObjectContainerControl.DataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
        }
        void DataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row index -1 is the column header row, so double-clicking a header must not pick an
            // object.
            if (e.RowIndex == -1)
                return;
            _SelectAndCloseDialog();
        }
        void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (ObjectContainerControl.Selection.GetFirstSelectedIndex() < 0)
            {
                _Button_Ok.Enabled = false;
            }
            else
            {
                _Button_Ok.Enabled = true;
            }
        }
        void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes the dialog only when a row is selected, which matches the rule that
            // disables OK without a selection.
            if (e.KeyCode == Keys.Return && ObjectContainerControl.Selection.GetFirstSelectedIndex() >= 0)
            {
                _SelectAndCloseDialog();
            }
        }
        void _SelectAndCloseDialog()
        {
            // Setting DialogResult before Close makes ShowDialog return OK, the same result as
            // pressing the OK button.
            DialogResult = DialogResult.OK;
            Close();
        }
        public ObjectContainerControl ObjectContainerControl
        {
            get { return _ObjectContainerControl; }
        }
        public string ItemText
        {
            get { return _ItemText; }
            set
            {
                _ItemText = value; ;
                // The caption comes from a resource format string with the new text inserted, so
                // every assignment rewrites the label immediately.
                _Label_Caption.Text = string.Format(Resources.SelectObjectForm_Information, value);
            }
        }

        #region IPersistComponentSettings Members

        Settings Settings
        {
            get
            {
                // The settings key is the runtime type's full name, so a derived form saves its
                // size under its own key.
                if (_Settings == null)
                {
                    _Settings = new Settings();
                    _Settings.SettingsKey = GetType().FullName;
                }
                return _Settings;
            }
        }
        public void LoadComponentSettings()
        {
            Size savedSize = this.Settings.SelectObjectForm_Size;
            // The stored default is "0, 0", which IsEmpty treats as empty, so the designer size is
            // kept until a size has been saved.
            if (!savedSize.IsEmpty)
                Size = savedSize;
        }
        public void ResetComponentSettings()
        {
            this.Settings.Reset();
        }
        public void SaveComponentSettings()
        {
            // The current size is written first and then persisted, because without Save the new
            // value would stay only in memory.
            this.Settings.SelectObjectForm_Size = Size;
            this.Settings.Save();
        }
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool SaveSettings
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SettingsKey
        {
            get { return Settings.SettingsKey; }
            set { Settings.SettingsKey = value; }
        }

        #endregion
    }
}
