/*
 * Runs IMAP account autodetection as a modal wizard whose three pages are shown in order: account
 * properties, progress and results. The host first hands in the account object through
 * InitNewObject or LoadObject. Session, IsNewObject and Dirty read from that object, so they need
 * one of those calls first and fail after Shutdown clears it. Save and Delete only report Done.
 * After the dialog closes with OK, the wizard can open the full account form for the same object,
 * passing the IMAP password to its address form when the object is new.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.InternetMail.Plugin.Address;
using Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP.Pages;
using ResultsPage = Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages.ResultsPage;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP
{
    class Wizard : Dravodor.FUIS.Wizard.Master, IPersistObject, IWindowForm, IAutodetectionWizard
    {
        /// <summary>
        /// The pages are created once with the form and hold the user's choices that
        /// OpenAdvancedSettings and IMAPPassword read.
        /// </summary>
        internal readonly AccountPropertiesPage AccountPropertiesPage = new AccountPropertiesPage();
        internal readonly ProgressPage ProgressPage = new ProgressPage();
        internal readonly ResultsPage ResultsPage = new ResultsPage();

        private IViewSite _FormSite;

        #region ---- Construction

        public Wizard()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            Icon = IconManager.MakeIconFromImage(Resource.server_mail, 16, true);
        }

        #endregion // ---- Construction
        #region ---- IAutodetectionWizard implementation

        public IJalmeZoSession Session
        {
            get { return SettingsObject.Session; }
        }

        public IObjectHolder SettingsObject { get; private set; }

        /// <summary>
        /// True when the user chose to skip automatic settings on the first page or on the
        /// additional login page, or asked for advanced settings on the results page; the null
        /// check covers the case where the additional login page does not exist.
        /// </summary>
        public bool OpenAdvancedSettings
        {
            get { return (AccountPropertiesPage.CheckBoxSkipSettings.Checked || (AdditionalLoginPassword != null && AdditionalLoginPassword.CheckBoxSkipAuotomaticSettings.Checked)) || ResultsPage.CheckBoxAdvancedSettings.Checked; }
        }
        
        public string IMAPPassword
        {
            get { return AccountPropertiesPage.Password; }
        }

        public DS.OID CreatedAccountOID { get; set; }

        /// <summary>
        /// Taken from the progress page, and may be null.
        /// </summary>
        internal Pages.AdditionalLoginPassword AdditionalLoginPassword
        {
            get { return ProgressPage.AdditionalLoginPassword; }
        }

        #endregion // ---- IAutodetectionWizard implementation
        #region ---- Form overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The page order is set when the form loads, after the base handler has run.
            SetSequence(AccountPropertiesPage, ProgressPage, ResultsPage);
        }

        #endregion // ---- Form overrides
        #region ---- Generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LogoPictureBox
            // 
            resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");

            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "Wizard";
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();

            this.ResumeLayout(false);
        }

        #endregion // ---- Generated code
        #region ---- IPersistObject implementation

        public bool IsNewObject
        {
            get { return SettingsObject.IsNew; }
        }

        public bool Dirty
        {
            get { return SettingsObject.Dirty; }
        }

        public void InitNewObject
            (IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            // Only the holder is kept; no attributes are read or written here, and LoadObject does
            // the same for an existing object.
            SettingsObject = newObject;
        }

        public void LoadObject
            (IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            SettingsObject = loadedObject;
        }

        public bool CanSave
        {
            get { return true; }
        }

        /// <summary>
        /// Save writes nothing and always reports Done; Delete is just as inert, and DeleteAllowed
        /// is false.
        /// </summary>
        public ActionStatus Save()
        {
            return ActionStatus.Done;
        }

        public void SaveCompleted()
        {
        }

        public bool DeleteAllowed
        {
            get { return false; }
        }

        public ActionStatus Delete()
        {
            return ActionStatus.Done;
        }

        public void DeleteCompleted()
        {
        }

        public event EventHandler DirtyChanged;

        #endregion  // ---- IPersistObject implementation
        #region ---- IForm implementation

        public Icon FormIcon { get; set; }

        public void SetSite(IViewSite formSite)
        {
            _FormSite = formSite;
        }

        public ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            return ShutdownStatus.Done;
        }

        public void Shutdown()
        {
            // After this, Session, IsNewObject and Dirty throw on any further use.
            SettingsObject = null;
        }

        public event System.ComponentModel.CancelEventHandler OnBeforeShutdown;
        public event EventHandler OnAfterShutdown;

        #endregion  // ---- IForm implementation
        #region ---- IWindowForm implementation

        protected virtual DialogResult DoShowDialog()
        {
            // The follow-up tasks run only for OK; any other result is returned unchanged.
            DialogResult res = ShowDialog();
            if (res == DialogResult.OK)
            {
                _DoAdditionalTasks();
            }

            return res;
        }

        private void _DoAdditionalTasks()
        {
            Wizard thisLocalRef = this;

            // The follow-up form opens only when OpenAdvancedSettings is true, and the form
            // manager is shut down on every path, including the early return.
            if(thisLocalRef.OpenAdvancedSettings)
            {
                IFormManager formManager = Session.ViewSite.CreateFormManager();
                try
                {
                    if (SettingsObject.IsNew)
                    {
                        // A new form is created over the same unsaved holder; the inline address
                        // form is found by its unique name and receives the wizard's password, and
                        // each lookup step allows for a missing form.
                        IWindowForm form = formManager.CreateNewForm(this, false, SettingsObject);
                        if (form == null)
                        {
                            return;
                        }

                        IDefaultWindowForm wizardForm = form as IDefaultWindowForm;
                        if(wizardForm != null)
                        {
                            IInplaceFormView[] views = wizardForm.InplaceFormCollectionContainer.FindFormView(ExternalInternetMailAddressForm.UniqueName);
                            if(views != null && views.Length > 0 && views[0] != null)
                            {
                                IExternalInternetMailAddressForm extInternetMailAddressForm = views[0].InplaceForm as IExternalInternetMailAddressForm;
                                if(extInternetMailAddressForm != null)
                                {
                                    extInternetMailAddressForm.SetPassword(thisLocalRef.IMAPPassword);
                                }
                            }
                        }

                        form.ShowModal(this);
                    }
                    else
                    {
                        // An existing object is reopened by its Id and shown modally.
                        formManager.OpenForm(Session, null, SettingsObject.Id, this, false).ShowModal(this);
                    }
                }
                finally
                {
                    formManager.Shutdown();
                }
            }
        }

        public DialogResult ShowModal()
        {
            return DoShowDialog();
        }

        /// <summary>
        /// The parent is not passed on, so this overload behaves like the parameterless one.
        /// </summary>
        public DialogResult ShowModal(IWin32Window parent)
        {
            return DoShowDialog();
        }

        #endregion // ---- IWindowForm implementation
        #region ---- IForm2 implementation

        /// <summary>
        /// Exposes the wizard itself as the WinForms form.
        /// </summary>
        public System.Windows.Forms.Form Form
        {
            get { return this; }
        }

        void IWindowForm.Show()
        {
            Show();
        }

        void IWindowForm.Show(IWin32Window parent)
        {
            Show(parent);
        }

        void IWindowForm.Activate()
        {
            Activate();
        }

        #endregion // ---- IForm2 implementation
    }
}
