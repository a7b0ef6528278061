/*
 * Builds the wizard's layout, requires a session and sets a fixed page order of welcome, file
 * selection, progress and finish; only the progress page receives the session. IsImport, FileName
 * and the two person counts are public state other code can read and set.
 */
namespace Dravodor.JalmeZo.GenderApplyer.Plugin
{
    using Dravodor.JalmeZo.ObjectModel.Data;

    using Dravodor.FUIS.Wizard;
    using System;

    public partial class GenderApplyerWizard : Dravodor.FUIS.Wizard.Master
    {
        private IJalmeZoSession _JalmeZoSession;
        private bool _IsImport;
        private string _FileName;
        public bool IsImport
        {
            get
            {
                return _IsImport;
            }
            set
            {
                _IsImport = value;
            }
        }
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
        public int TotalScanedPersonsCount { get; set; }
        public int NotResolvedPersonsCount{ get; set; }
        public GenderApplyerWizard(IJalmeZoSession jalmeZoSession)
        {
            // FileName starts empty rather than null.
            _FileName = "";
            InitializeComponent();
            _JalmeZoSession = jalmeZoSession;
            // The check runs after InitializeComponent and the assignment, so a null session still
            // builds the layout before the exception is thrown.
            if (_JalmeZoSession == null) throw new ArgumentNullException("jalmeZoSession");
            SetSequence(new Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages.WelcomePage(),
               new Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages.SelectFile(),
               new Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages.ProgressPage(_JalmeZoSession),
               new Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages.FinishPage());
        }
    }
}
