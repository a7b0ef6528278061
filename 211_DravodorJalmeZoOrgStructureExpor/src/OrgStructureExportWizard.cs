namespace Dravodor.JalmeZo.OrgStructureExport.Plugin
{
    using System;
    using Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// The organisation structure export wizard: the file page, then the page that writes the structure of
    /// the session's server to that file (or, with IsImport, reads it from there).
    /// </summary>
    public class OrgStructureExportWizard : Dravodor.FUIS.Wizard.Master
    {
        public OrgStructureExportWizard(IJalmeZoSession jalmeZoSession)
        {
            if (jalmeZoSession == null) throw new ArgumentNullException("jalmeZoSession");
            FileName = "";
            SetSequence(new Wizard.Pages.SelectFile(), new Wizard.Pages.ProgressPage(jalmeZoSession));
        }

        /// <summary>False: the wizard exports.</summary>
        public bool IsImport { get; set; }

        /// <summary>The file chosen on the file page.</summary>
        public string FileName { get; set; }
    }
}
