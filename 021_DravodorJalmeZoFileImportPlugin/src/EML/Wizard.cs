/*
 * Hosts the EML import wizard. It keeps the session, container OID and tag given at construction.
 * The file selection page writes the file paths into it, and the progress page reads them back.
 */
using Dravodor.JalmeZo.FileImport.Plugin.EML.Pages;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.FileImport.Plugin.EML
{
    public partial class Wizard : Dravodor.FUIS.Wizard.Master
    {
        public DS.OID ContainerOID { get; protected set; }
        public Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession JalmeZoSession { get; protected set; }
        public DS.TPropertyTag ContainerTag { get; protected set; }
        public string[] SelectFilesPath { get; set; }
        private SelectFilesPathPage _SelectFilesPathPage = new SelectFilesPathPage();
        private ProgressPage _ProgressPage = new ProgressPage();

        #region Конструкторы
        /// <summary>
        /// The session, OID and tag are set only here; the progress page reads them when it imports
        /// each file.
        /// </summary>
        public Wizard(ObjectModel.Data.IJalmeZoSession jalmeZoSession, DS.OID containerOID, DS.TPropertyTag containerTag)
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            this.JalmeZoSession = jalmeZoSession;
            this.ContainerOID = containerOID;
            this.ContainerTag = containerTag;
            this.Text = Resource.WizardTitle;
        }
        #endregion Конструкторы

        #region События формы

        private void Wizard_Load(object sender, System.EventArgs e)
        {
            // Set on Load, so the two pages, already built by the field initializers, show in this
            // order: file selection, then progress.
            SetSequence(new FUIS.Wizard.Page[]{_SelectFilesPathPage,_ProgressPage});
        }

        #endregion События формы
    }
}
