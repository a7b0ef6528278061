/*
 * Shows the outcome of the import on the wizard's final page. Callers set the four counters and
 * FinishLog, then call SetTextToLabel to build the summary text. Setting ShowButtonsWithLog shows
 * or hides the picture, the detail label and the three log buttons together. Saving the log
 * records the chosen path in _FileName, which the two open buttons then use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.FUIS.Wizard;


namespace Dravodor.JalmeZo.FileImport.Plugin.CSV.Pages
{
    [System.ComponentModel.ToolboxItem(false), System.ComponentModel.Browsable(false)]
    public partial class ResultPage : Dravodor.FUIS.Wizard.Page
    {
        #region vars
        /// <summary>
        /// Lines written by the save button, one per line of the file.
        /// </summary>
        private string[] _FinishLog;

        private int _CreatedUsersCount = 0;
        private int _UpdatedUsersCount = 0;
        private int _NotCreatedAndNotUpdatedUsersCount = 0;
        private int _CreatedWithOutManagerCount = 0;
        private string _FileName = string.Empty;

        /// <summary>
        /// Backs ShowButtonsWithLog; change it only through the property so the controls are
        /// updated.
        /// </summary>
        private bool _ShowButtonsWithLog = false; 
        #endregion

        #region Ctor
        public ResultPage()
        {
            this.InitializeComponent();
        } 
        #endregion

        /// <summary>
        /// Обновить состояние кнопок
        /// </summary>
        private void UpdateButtonsLogState()
        {
            // All five log controls share one visibility flag.
            bool flg = ShowButtonsWithLog;
            this._PictureBox.Visible = flg;
            this._LabelDetailedInfo.Visible = flg;
            this._ButtonSaveLog.Visible = flg;
            this._OpenFolderButton.Visible = flg;
            this._OpenLogButton.Visible = flg;
        }

        /// <summary>
        /// Текст на надписи в зависимости от количества импортированных записей
        /// </summary>
        private string _SetLabelText
        {
            get
            {
                // Builds one line per non-zero counter in a fixed order: created, updated, created
                // without manager, not created or updated. Every part but the last ends with a
                // newline. For example, created 3, updated 0, without manager 1, not created 2
                // gives three lines and no trailing newline. With only created 3 the text is one
                // line followed by a newline, and all zero gives an empty string.
                string _SetLabel = string.Empty;

                // количество созданных пользователей
                if (this._CreatedUsersCount > 0)
                {
                    _SetLabel = string.Format(Resource.CreatedUsersCount, this._CreatedUsersCount) + Environment.NewLine;
                }
                // количество обновленных пользователей
                if (this._UpdatedUsersCount > 0)
                {
                    _SetLabel += string.Format(Resource.UpdatedUsersCount, this._UpdatedUsersCount) + Environment.NewLine;
                }
                // количество созданных пользователей без менеджера
                if (this._CreatedWithOutManagerCount > 0)
                {
                    _SetLabel += string.Format(Resource.UserCountWithOutManager, this._CreatedWithOutManagerCount) + Environment.NewLine;
                }
                // количество пользователей, которые не были созданы или обновлены
                if (this._NotCreatedAndNotUpdatedUsersCount > 0)
                {
                    _SetLabel += string.Format(Resource.NotCreatedAndNotUpdatedUsers, this._NotCreatedAndNotUpdatedUsersCount);
                }
                return _SetLabel;
            }
        }

        /// <summary>
        /// Метод которым заполняется надпись с информацией о количестве импортированных записей
        /// </summary>
        public void SetTextToLabel()
        {
            // The counter setters do not refresh the label, so this must run after the counters
            // are set.
            this._LabelInfo.Text = this._SetLabelText;
        }

        public string[] FinishLog
        {
            get { return _FinishLog; }
            set { _FinishLog = value; }
        }
        public int CreatedUsersCount
        {
            get { return _CreatedUsersCount; }
            set { _CreatedUsersCount = value; }
        }
        public int UpdatedUsersCount
        {
            get { return _UpdatedUsersCount; }
            set { _UpdatedUsersCount = value; }
        }
        public int NotCreatedAndNotUpdatedUsersCount
        {
            get { return _NotCreatedAndNotUpdatedUsersCount; }
            set { _NotCreatedAndNotUpdatedUsersCount = value; }
        }
        public int CreatedWithOutManagerCount
        {
            get { return _CreatedWithOutManagerCount; }
            set { _CreatedWithOutManagerCount = value; }
        }
        private void _ButtonSaveLog_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = Resource.LogFilesFilter;
                saveFileDialog.FileName = Resource.ImportFileName;

                // если открытие файла не принято, то выход из обработчика события
                if (saveFileDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(saveFileDialog.FileName)) return;

                // The path is kept before writing, so it changes even when the write fails.
                this._FileName = saveFileDialog.FileName;

                using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
                {
                    // Write errors are shown to the user and the open buttons are enabled only
                    // when every line was written.
                    try
                    {
                        foreach (string logLine in _FinishLog)
                        {
                            // запись лога в текстовый файл
                            streamWriter.WriteLine(logLine);
                            // Flushing after every line keeps the lines written before an error in
                            // the file.
                            streamWriter.Flush();
                        }
                        // включение кнопки _OpenLogButton
                        this._OpenLogButton.Enabled = true;
                        // включение кнопки _OpenFolderButton
                        this._OpenFolderButton.Enabled = true;
                    }
                    catch (Exception ex)
                    {
                        // The error text is shown and the handler then returns normally.
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        streamWriter.Close();
                    }
                }
            }
        }

        private void _OpenLogButton_Click(object sender, EventArgs e)
        {
            using (Process templog = new Process())
            {
                // Starts a process for the saved log path; disposing the Process object after
                // Start releases it without closing what was opened.
                templog.StartInfo.FileName = this._FileName;
                templog.Start();
            }
        }

        private void _OpenFolderButton_Click(object sender, EventArgs e)
        {
            using (Process templog = new Process())
            {
                // Uses the log's folder, for example C:\logs\import.txt gives C:\logs.
                templog.StartInfo.FileName = Path.GetDirectoryName(this._FileName);
                templog.Start();
            }
        }

        public bool ShowButtonsWithLog
        {
            get { return _ShowButtonsWithLog; }
            set
            {
                // Stores the flag before UpdateButtonsLogState reads it back through this
                // property.
                _ShowButtonsWithLog = value;
                UpdateButtonsLogState();
            }
        }
    }
}
