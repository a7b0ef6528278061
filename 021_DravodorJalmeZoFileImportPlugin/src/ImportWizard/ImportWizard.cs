/*
 * Hosts the file import wizard. It keeps the session and the selected object in fields that pages
 * read by casting Master to ImportWizard, as ProgressPage does for Session. It also fixes the
 * order in which the pages are shown.
 */
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages;
using DS;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard
{
    /// <summary>
    /// Мастер импорта файлов
    /// </summary>
    internal partial class ImportWizard : Master
    {
        /// <summary>
        /// Сессия c JalmeZo
        /// </summary>
        internal IJalmeZoSession Session;

        /// <summary>
        /// Выбранный объект
        /// </summary>
        internal IObjectHolder SelectedObject;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="jalmeZoSession"></param>
        /// <param name="selectedObject"></param>
        public ImportWizard(IJalmeZoSession jalmeZoSession, IObjectHolder selectedObject)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the controls created by the designer already
            // exist when it is called.
            FontApplier.ApplyFont(this);

            Session = jalmeZoSession;
            SelectedObject = selectedObject;

            // Order matters: ProgressPage looks up SelectFolderPage and ImportOptionsPage as
            // earlier pages, so both must stay before it here.
            SetSequence(
                new WelcomePage(),
                new SelectFolderPage(),
                new ImportOptionsPage(),
                new ConfirmationActors(),
                new ProgressPage(),
                new FinishPage());
        }
    } // class
} // namespace
