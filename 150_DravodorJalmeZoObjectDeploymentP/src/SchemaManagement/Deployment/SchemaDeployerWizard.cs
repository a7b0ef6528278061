using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement.Deployment.Pages;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement.Deployment
{
    /// <summary>
    /// Мастер загрузки схемы из файла
    /// </summary>
    internal class SchemaDeployerWizard : Master
    {
        #region Constructors

        /// <summary>
        /// Создает новый экземпляр мастера загрузки схемы.
        /// </summary>
        public SchemaDeployerWizard(IJalmeZoSession session, IBrowserForm browserForm)
        {
            InitializeComponent();
            _Session = session;
            _BrowserForm = browserForm;
            // Fixes the page order. ActionsPage reads its settings from the select-file and
            // preview pages, so those two must come before it.
            SetSequence(new Page[] { _SelectFilePage, _PreviewPage, _ActionsPage, _FinishPage });
        }

        #endregion

        #region Internal interface

        /// <summary>
        /// Сессия для работы с базой данных.
        /// </summary>
        internal IJalmeZoSession _Session;
        /// <summary>
        /// Browser form the wizard was opened from.
        /// </summary>
        internal IBrowserForm _BrowserForm;

        /// <summary>
        /// Страница выбора файла схемы
        /// </summary>
        internal SelectFilePage _SelectFilePage = new SelectFilePage();

        /// <summary>
        /// Страница отображения и выбора для загрузки списка схем
        /// </summary>
        internal PreviewPage _PreviewPage = new PreviewPage();

        /// <summary>
        /// Страница перезаписи\перезагрузки схемы данных
        /// </summary>
        internal ActionsPage _ActionsPage = new ActionsPage();

        /// <summary>
        /// Страница завершения работы мастера
        /// </summary>
        internal FinishPage _FinishPage = new FinishPage();
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // SchemaDeployerWizard
            // 
            this.ClientSize = new System.Drawing.Size(488, 355);
            this.Name = "SchemaDeployerWizard";
            this.ShowInTaskbar = false;
            this.Text = "Мастер импорта схем данных";
            WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
