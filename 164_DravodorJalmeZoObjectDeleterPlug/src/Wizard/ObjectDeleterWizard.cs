/*
 * Modal wizard that holds the state its pages share: the session passed in by the plugin, the
 * categories chosen on the selection page, and a map from category OID to the object OIDs that the
 * actions page deletes. The constructor fixes the page order as start, category selection,
 * summary, actions, finish.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.Pages;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard
{
    internal class ObjectDeleterWizard : Dravodor.FUIS.Wizard.Master
    {
        private IJalmeZoSession _Session;
        /// <summary>
        /// Null until the category selection page validates and sets it.
        /// </summary>
        private DS.OID[] _SelectedCategories;
        private Dictionary<DS.OID, List<DS.OID>> _Category2ObjectsMap;

        private SelectCategoriesPage _SelectCategoriesPage = new SelectCategoriesPage();
        private SummaryPage _SummaryPage = new SummaryPage();
        private ActionsPage _ActionsPage = new ActionsPage();
        private FinishPage _FinishPage = new FinishPage();
        private StartPage _StartPage = new StartPage();

        /// <summary>
        /// Returns the same dictionary instance, so every page reads and changes one shared map.
        /// </summary>
        public IDictionary<DS.OID, List<DS.OID>> Category2ObjectsMap
        {
            get { return _Category2ObjectsMap; }
        }

        public DS.OID[] SelectedCategories
        {
            get { return _SelectedCategories; }
            set { _SelectedCategories = value; }
        }

        public IJalmeZoSession Session
        {
            get { return _Session; }
        }

        public ObjectDeleterWizard(IJalmeZoSession session)
        {
            // The map is created first so it already exists for anything that runs during the rest
            // of construction.
            _Category2ObjectsMap = new Dictionary<DS.OID, List<DS.OID>>();
            
            InitializeComponent();
            FontApplier.ApplyFont(this);
            _Session = session;

            SetSequence(new Page[] {_StartPage, _SelectCategoriesPage, _SummaryPage, _ActionsPage, _FinishPage});
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard.ObjectDeleterWizard));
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
            // ObjectDeleterWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ObjectDeleterWizard";
            
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();

            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();

            this.ResumeLayout(false);

        }
    }
}
