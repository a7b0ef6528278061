using System;
using System.Configuration;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard.Pages;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard
{
    /// <summary>
    /// Wizard that exports the given route templates to XML files. Only members of the
    /// administrators group may open it.
    /// </summary>
    public class ExportWizzard : Dravodor.FUIS.Wizard.Master
    {
        public IJalmeZoSession _JalmeZoSession;

        private System.ComponentModel.IContainer components;

        public ExportWizzard(IJalmeZoSession jalmeZoSession, DS.OID[] selectedRoutesTemplates)
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            _JalmeZoSession = jalmeZoSession;
            // IsUserInGroups returns one flag per group passed, so index 0 is the administrators
            // group. Non-members get an ApplicationException with the GroupOfAdministrators text.
            if (!_JalmeZoSession.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                throw new ApplicationException(Resources.GroupOfAdministrators);
            if (ReferenceEquals(_JalmeZoSession, null))
                throw new ArgumentNullException("jalmeZoSession");
            
            // Page order matters here. ProgressPage and FinishPage look back for the
            // SelectPathPage to read the folder, so that page must come before both.
            SetSequence(new Page[]
                        {
                            new InfoPage(),
                            new SelectPathPage(),
                            new ProgressPage(_JalmeZoSession, selectedRoutesTemplates),
                            new FinishPage(),
                        }
                );
        }

        /// <summary>
        /// The folder chosen last in the folder dialog. SelectPathPage reads it to preselect the
        /// dialog and writes it back after a new choice.
        /// </summary>
        public string SaveRoutesTemplatePath { get; set; }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!ReferenceEquals(components, null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWizzard));
            this.WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardTop
            // 
            resources.ApplyResources(this.WizardTop, "WizardTop");
            // 
            // LogoPictureBox
            // 
            resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
            // 
            // BottomPanel
            // 
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            // 
            // ExportWizzard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExportWizzard";
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
