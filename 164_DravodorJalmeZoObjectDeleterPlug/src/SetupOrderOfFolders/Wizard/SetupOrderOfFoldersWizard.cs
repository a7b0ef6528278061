/*
 * Modal wizard that holds the session every page reads through Master. The constructor stores the
 * session and starts the sequence with StartPage and SelectModePage; SelectModePage then appends
 * the remaining pages for the chosen mode.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard
{
    public class SetupOrderOfFoldersWizard : Dravodor.FUIS.Wizard.Master
    {
        private IJalmeZoSession _Session;
        public IJalmeZoSession Session { get { return _Session; } }

        /// <summary>
        /// Created together with the wizard, so both first pages exist before the sequence is set.
        /// </summary>
        private StartPage _StartPage = new StartPage();
        private SelectModePage _SelectModePage = new SelectModePage();
        /// <summary>
        /// Конструктор
        /// </summary>
        public SetupOrderOfFoldersWizard(IJalmeZoSession session)
            : base()
        {
            InitializeComponent();
            
            // Applied after InitializeComponent so that it acts on the controls the designer code
            // built.
            FontApplier.ApplyFont(this);
            _Session = session;

            base.SetSequence(_StartPage, _SelectModePage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupOrderOfFoldersWizard));
            WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardTop
            // 
            resources.ApplyResources(WizardTop, "WizardTop");
            // 
            // LogoPictureBox
            // 
            resources.ApplyResources(LogoPictureBox, "LogoPictureBox");
            // 
            // BottomPanel
            // 
            resources.ApplyResources(BottomPanel, "BottomPanel");
            // 
            // SetupOrderOfFoldersWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "SetupOrderOfFoldersWizard";
            this.SideBarImage = Resources.image_Side_banner;
            WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();
            this.ResumeLayout(false);
        }

        private IContainer components;

        #endregion
    }
}
