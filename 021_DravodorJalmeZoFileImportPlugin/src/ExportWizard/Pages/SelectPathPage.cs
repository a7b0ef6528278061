/*
 * Collects the export destination for the owning ExportWizzard. For Excel export that is a .csv
 * file path plus list separator, open-after-export and unique-name options; attachment and EML
 * export take a target folder instead. On show the page fills itself from the wizard's stored
 * values, proposing a free file name for Excel, and on validation it writes the entered values
 * back. Every change to the path re-checks that the path or its parent folder exists, tinting the
 * box and toggling Next to match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages
{
    [Browsable(false), ToolboxItem(false)]
    public partial class SelectPathPage : Page
    {
        #region Поля
        /// <summary>
        /// Цвет фона текстового блока по умолчанию
        /// </summary>
        private Color _BaseColor;

        /// <summary>
        /// Цвет фона текстового блока если путь неверен
        /// </summary>
        private Color _ErrorColor;
        #endregion Поля
        #region Инициализация
        /// <summary>
        /// Инициализация класса SelectPathPage
        /// </summary>
        public SelectPathPage()
        {
            // Возможность работы с контролом
            this.InitializeComponent();

            // Инициализация переменных
            _BaseColor = _TextBox_Path.BackColor;
            // Keeps red at full and divides green and blue by 1.4, giving a reddish tint; a white
            // base of 255,255,255 becomes 255,182,182.
            _ErrorColor = Color.FromArgb(255,
                                        (int)(_BaseColor.G / 1.4),
                                        (int)(_BaseColor.B / 1.4));

            // Defaults to the current culture's list separator, such as a comma for en-US; only
            // its first character is used on validation.
            this._ListSeparatorComboBox.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
        }
        #endregion Инициализация

        #region Методы

        /// <summary>
        /// Used both for the proposed file name and as the save dialog's default extension.
        /// </summary>
        private const string DEFAULT_EXT = ".csv";

        /// <summary>
        /// Проверка существования файла с названием fileName, если такой файл уже есть, то достраиваем имя файла индексом
        /// </summary>
        /// <param name="pathToFile">Путь к файлу</param>
        /// <param name="fileName">Имя файла</param>
        /// <returns>Путь + Имя существующего в папке потенциального файла</returns>
        private string _CheckFileNameIfExist(string pathToFile, string fileName)
        {
            // A free name is returned as is, so an index is added only on a clash.
            if (!File.Exists(Path.Combine(pathToFile, fileName)))
            {
                return Path.Combine(pathToFile, fileName);
            }

            // Tries indices 2 to 99, 98 candidates in all. Each is built from
            // Resources.FileNamePattern with the name without extension, the index and the
            // extension, e.g. "Report", 2 and ".csv" for Report.csv.
            for (var i = 2; i < 100; ++i)
            {
                var formatedFileName = string.Format(Resources.FileNamePattern,
                                            Path.GetFileNameWithoutExtension(fileName),
                                            i,
                                            Path.GetExtension(fileName));
                if (!File.Exists(Path.Combine(pathToFile, formatedFileName)))
                {
                    return Path.Combine(pathToFile, formatedFileName);
                }
            }

            // When every candidate is taken, Excel export gets an empty path in the text box,
            // which keeps Next disabled.
            return string.Empty;
        }

        /// <summary>
        /// Показ страницы выбора пути
        /// </summary>
        /// <param name="sender">Параметр не используется</param>
        /// <param name="e">Параметр не используется</param>
        private void SelectPathPage_ShowPage(object sender, ShowEventArgs e)
        {
            // Получаем объект формы
            var exportWizzard = Master as ExportWizzard;
            // The page works only inside an ExportWizzard; any other host gets an exception.
            if (exportWizzard == null)
            {
                throw new Exception("exportWizzard == null");
            }

            var pathValue = string.Empty;
            string containerName = string.Empty;
            // A resource name is used when the container has no attribute or its display name is
            // empty.
            if(exportWizzard.ObjectContainerControl.ContainerAttribute != null)
                containerName = exportWizzard.ObjectContainerControl.ContainerAttribute.DisplayName;

            if (string.IsNullOrEmpty(containerName))
                containerName = Resources.ExportToExcel;

            // With no earlier Excel path the proposal goes to the user's Documents folder,
            // otherwise into the previous file's folder. Either way the name is the container name
            // plus .csv, made unique.
            if (string.IsNullOrEmpty(exportWizzard.ExcelFilePath))
            {
                pathValue = _CheckFileNameIfExist(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                                                  containerName + DEFAULT_EXT);
            }
            else
            {
                pathValue = _CheckFileNameIfExist(Path.GetDirectoryName(exportWizzard.ExcelFilePath),
                                                  containerName + DEFAULT_EXT);
            }

            // The proposed path is used only for Excel, which also shows the separator, open and
            // unique-name options. The folder types hide these options and show their stored
            // directory, and any other type leaves the controls as they are.
            switch (exportWizzard.ExportType)
            {
                case ExportType.Excel:
                    _TextBox_Path.Text = pathValue;
                    _CheckBox_Show.Visible = true;
                    _ListSeparatorLabel.Visible = true;
                    _ListSeparatorComboBox.Visible = true;
                    _IncludeUniqueNamesInTitlecheckBox.Visible = true;
                    break;
                case ExportType.Attachment:
                    {
                        _TextBox_Path.Text = exportWizzard.AttachmentsDirectoryPath;
                        _CheckBox_Show.Visible = false;
                        _ListSeparatorLabel.Visible = false;
                        _ListSeparatorComboBox.Visible = false;
                        _IncludeUniqueNamesInTitlecheckBox.Visible = false;
                        break;
                    }
                case ExportType.Eml:
                    {
                        _CheckBox_Show.Visible = false;
                        _ListSeparatorLabel.Visible = false;
                        _ListSeparatorComboBox.Visible = false;
                        _IncludeUniqueNamesInTitlecheckBox.Visible = false;
                        _TextBox_Path.Text = exportWizzard.EMLFilesDirectoryPath;
                        break;
                    }
                default:
                    break;
            }

            // Loaded even when hidden, because validation writes the checkbox back for every
            // export type. The check that follows covers the case where the text did not change,
            // so TextChanged did not fire.
            _CheckBox_Show.Checked = exportWizzard.OpenAfterExport;

            // Проверяем на ошибки
            _CheckErrors();
        }

        /// <summary>
        /// Проверка корректности заполнения полей
        /// </summary>
        /// <param name="sender">Параметр не используется</param>
        /// <param name="e">Параметр не используется</param>
        private void SelectPathPage_ValidatePage(object sender, CancelEventArgs e)
        {
            // Получаем объект формы
            var exportWizzard = Master as ExportWizzard;
            if (exportWizzard == null)
            {
                throw new Exception("exportWizzard == null");
            }

            switch (exportWizzard.ExportType)
            {
                case ExportType.Excel:
                    {
                        // The Excel path is stored exactly as typed, without the trimming that
                        // DirectoryPath applies.
                        exportWizzard.ExcelFilePath = _TextBox_Path.Text;

                        if (!string.IsNullOrEmpty(_ListSeparatorComboBox.Text))
                        {
                            // Only the first character is taken; an empty combo keeps the wizard's
                            // previous separator.
                            exportWizzard.ListSeparator = _ListSeparatorComboBox.Text[0];
                        }

                        exportWizzard.IncludeUniqueNamesInTheTitle = _IncludeUniqueNamesInTitlecheckBox.Checked;

                        break;
                    }
                case ExportType.Attachment:
                    {
                        // The folder types store the trimmed DirectoryPath value rather than the
                        // raw text.
                        exportWizzard.AttachmentsDirectoryPath = DirectoryPath;
                        break;
                    }
                case ExportType.Eml:
                    {
                        exportWizzard.EMLFilesDirectoryPath = DirectoryPath;
                        break;
                    }
                default:
                    break;
            }

            // Written for every type, so a hidden checkbox hands back the value it was loaded
            // with.
            exportWizzard.OpenAfterExport = _CheckBox_Show.Checked;
        }

        /// <summary>
        /// Немедленная проверка корректности пути (не дожидаясь перехода между страницами)
        /// </summary>
        /// <param name="sender">Параметр не используется</param>
        /// <param name="e">Параметр не используется</param>
        private void _TextBox_Path_TextChanged(object sender, EventArgs e)
        {
            _CheckErrors();
        }

        /// <summary>
        /// Введённый путь без пробелов по краям и без завершающего разделителя
        /// </summary>
        private string DirectoryPath
        {
            // Trimming the trailing backslash lets "C:\Docs\" and "C:\Docs" be treated as the same
            // directory. A drive root keeps one backslash, so "C:\" stays "C:\".
            get
            {
                // Trim runs first so trailing spaces don't hide a final backslash; "C:\Docs\ "
                // becomes "C:\Docs".
                string path = _TextBox_Path.Text.Trim().TrimEnd('\\');
                return path.EndsWith(":") ? path + "\\" : path;
            }
        }

        /// <summary>
        /// Проверка на ошибки
        /// </summary>
        private void _CheckErrors()
        {
            var directoryPath = DirectoryPath;
            var existDirectory = false;
            try
            {
                // Passes if the path is a folder or its parent folder exists, so an Excel path
                // such as C:\Docs\a.csv passes when C:\Docs exists. Any exception from a malformed
                // path leaves the check failing.
                existDirectory = String.IsNullOrEmpty(directoryPath) == false &&
                                 (Directory.Exists(directoryPath) ||
                                 Directory.Exists(Path.GetDirectoryName(directoryPath)));
            }
            catch (Exception)
            {
            }

            // The tint and the Next button change together, so a red box always goes with a
            // disabled Next.
            if (existDirectory)
            {
                _TextBox_Path.BackColor = _BaseColor;
                Master.NextEnabled = true;
            }
            else
            {
                _TextBox_Path.BackColor = _ErrorColor;
                Master.NextEnabled = false;
            }
        }

        /// <summary>
        /// Показ формы выбора файла (обзор)
        /// </summary>
        /// <param name="sender">Параметр не используется</param>
        /// <param name="e">Параметр не используется</param>
        private void _Button_SelecetPath_Click(object sender, EventArgs e)
        {
            var exportWizzard = Master as ExportWizzard;
            if (exportWizzard == null)
            {
                throw new Exception("exportWizzard == null");
            }

            // There is no default branch, so for other export types the button does nothing.
            switch (exportWizzard.ExportType)
            {
                case ExportType.Excel:
                    _ShowOpenFileDialog(exportWizzard);
                    break;
                case ExportType.Attachment:
                case ExportType.Eml:
                    _ShowDirectoryDialog();
                    break;
            }
        }

        /// <summary>
        /// Показываем диалок выбора каталога для вложений
        /// </summary>
        private void _ShowDirectoryDialog()
        {
            using (var saveFileDialog = new FolderBrowserDialog())
            {
                // The dialog starts from the current text, and a cancelled dialog leaves the text
                // unchanged.
                saveFileDialog.SelectedPath = _TextBox_Path.Text;
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Setting the text raises TextChanged, which validates the new folder.
                _TextBox_Path.Text = saveFileDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Показываем диалок выбора файла
        /// </summary>
        /// <param name="exportWizzard"></param>
        private void _ShowOpenFileDialog(ExportWizzard exportWizzard)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.DefaultExt = DEFAULT_EXT;
                var fileName = _TextBox_Path.Text;
                try
                {
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        var directory = Path.GetDirectoryName(fileName);
                        // The initial folder is set only when the current text's folder exists. A
                        // malformed path leaves the dialog's default, since its exception is
                        // ignored.
                        if (Directory.Exists(directory))
                        {
                            saveFileDialog.InitialDirectory = directory;
                        }
                    }
                }
                catch (Exception)
                {
                }

                // With a container attribute the current file name is proposed; otherwise
                // Resource.WithoutName is used.
                if (exportWizzard.ObjectContainerControl.ContainerAttribute != null)
                {
                    saveFileDialog.FileName = Path.GetFileName(_TextBox_Path.Text);
                }
                else
                {
                    saveFileDialog.FileName = Resource.WithoutName;
                }

                saveFileDialog.Filter = Resources.sFileMasks;

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The chosen file replaces the text, which triggers validation through
                // TextChanged.
                _TextBox_Path.Text = saveFileDialog.FileName;

            }
        }
        #endregion Методы
    }
}
