/*
 * Wizard page where actors are picked in a DepartmentControl2 list, preselected with the users
 * WelcomePage found as visible. Binding the session to the control waits until the page is first
 * shown, and a request to load settings that arrives earlier is remembered in _NeedToLoadSettings
 * and carried out then. Each selection change enables Next only when the selection differs from
 * the preselected set, and ConfirmationActors reads the result through SelectedActors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;


namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.Pages
{
    internal class SelectActorsToConfigure : Dravodor.FUIS.Wizard.Page, IPersistComponentSettings
    {
        private IJalmeZoSession _JalmeZoSession;

        private WelcomePage _WelcomePage;

        /// <summary>
        /// _PageInitialized turns true once the control has its session; before that, settings
        /// loading is deferred through _NeedToLoadSettings.
        /// </summary>
        private Boolean _PageInitialized;
        private Boolean _NeedToLoadSettings;

        private System.ComponentModel.IContainer components;
        public DepartmentControl2 _ActorsControl;


        public SelectActorsToConfigure(IJalmeZoSession jalmeZoSession)
        {
            InitializeComponent();

            this._JalmeZoSession = jalmeZoSession;

            this._ActorsControl.SelectionChanged += new EventHandler(_ActorsControl_SelectionChanged);
        }

        /// <summary>
        /// Next is enabled on every show, but the session and preselection are applied only while
        /// the control has no session, so returning to this page keeps the current selection. The
        /// finally block clears the deferred flag even if loading throws; the exception still
        /// propagates.
        /// </summary>
        protected override void OnPageShown(Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
        {
            this.Master.NextEnabled = true;

            _WelcomePage = (WelcomePage)this.GetPreviousPage(typeof(WelcomePage));

            base.OnPageShown(e);

            if (this._ActorsControl.Session == null)
            {
                using (new Dravodor.FUIS.SystemWaitCursor())
                {
                    this._ActorsControl.Session = _JalmeZoSession;
                    _PageInitialized = true;

                    if (_NeedToLoadSettings)
                    {
                        try
                        {
                            this._ActorsControl.LoadComponentSettings(); 
                        }
                        finally
                        {
                            _NeedToLoadSettings = false;
                            _PageInitialized = true;
                        }
                    }

                    // The preselection is applied after any settings load.
                    this._ActorsControl.SelectedItems = _WelcomePage.UsersVisibleMailFolders.ToArray();
                    this._ActorsControl.Refresh();
                }
            }
        }
    
        /// <summary>
        /// Reads and writes the control's selection directly.
        /// </summary>
        public DS.OID[] SelectedActors
        {
            get { return _ActorsControl.SelectedItems; }
            set { _ActorsControl.SelectedItems = value; }
        }

        #region IPersistComponentSettings

        /// <summary>
        /// Before the first show only the request is recorded, and OnPageShown performs it.
        /// </summary>
        public void LoadComponentSettings()
        {
            if (_PageInitialized)
            {
                this._ActorsControl.LoadComponentSettings();
            }
            else
            {
                _NeedToLoadSettings = true;
            }
        }

        public void ResetComponentSettings()
        {
            this._ActorsControl.ResetComponentSettings();
        }

        public void SaveComponentSettings()
        {
            this._ActorsControl.SaveComponentSettings();
        }

        public bool SaveSettings
        {
            get { return _ActorsControl.SaveSettings; }
            set { _ActorsControl.SaveSettings = value; }
        }

        public string SettingsKey
        {
            get { return _ActorsControl.SettingsKey; }
            set { _ActorsControl.SettingsKey = value; }
        }

        #endregion IPersistComponentSettings

        /// <summary>
        /// Next is enabled only when the selection would change something. Example with visible {A,
        /// B}: selecting nothing enables Next (both would be revoked), {A} enables it, {A, B} or
        /// {B, A} disables it because the set comparison uses the OID comparer and ignores order.
        /// With no visible users, an empty selection disables Next and any selection enables it.
        /// </summary>
        private void _ActorsControl_SelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectedActors.Length == 0)
            {
                if (_WelcomePage.UsersVisibleMailFolders != null && _WelcomePage.UsersVisibleMailFolders.Count > 0)
                {
                    this.Master.NextEnabled = true;
                }
                else
                {
                    this.Master.NextEnabled = false;
                }
            }
            else
            {
                if (_WelcomePage.UsersVisibleMailFolders == null || _WelcomePage.UsersVisibleMailFolders.Count == 0)
                {
                    this.Master.NextEnabled = true;
                }
                else
                {
                    if (this.SelectedActors.Length == _WelcomePage.UsersVisibleMailFolders.Count)
                    {
                        if (Dravodor.TemplateLibrary.Sets.Equals(_WelcomePage.UsersVisibleMailFolders, this.SelectedActors, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance))
                        {
                            this.Master.NextEnabled = false;
                        }
                        else
                        {
                            this.Master.NextEnabled = true;
                        }
                    }
                    else
                    {
                        this.Master.NextEnabled = true;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectActorsToConfigure));
            this._ActorsControl = new DepartmentControl2();
            this.SuspendLayout();
            // 
            // _ActorsControl
            // 
            this._ActorsControl.DistributionListsVisiblity = true;
            resources.ApplyResources(this._ActorsControl, "_ActorsControl");
            this._ActorsControl.MultiSelect = true;
            this._ActorsControl.Name = "_ActorsControl";
            // 
            // SelectActorsToConfigure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._ActorsControl);
            this.Name = "SelectActorsToConfigure";
            this.Controls.SetChildIndex(this._ActorsControl, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
