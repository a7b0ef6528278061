/*
 * Builds the folder deployment wizard for one folder and gives it a fixed sequence of five pages.
 * The constructor first requires the session user to belong to the administrators group. It then
 * reads the folder's unique name and display name and passes them, with the session and folder
 * OID, to the pages that need them. Later pages find earlier ones by type through GetPreviousPage,
 * so the order given to SetSequence is also the order in which their data becomes available.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages;
using Dravodor.FUIS;
using DS;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.FUIS.Wizard;
using FinishPage = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages.FinishPage;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard
{
    /// <summary>
    /// Предоставляет функциональность мастера развертывания папки.
    /// </summary>
    public class FolderDeployWizard : Master
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Создает экземпляр класса FolderDeployWizard. 
        /// ID папки, задействованной в изменении.
        /// </summary>
        public FolderDeployWizard(IJalmeZoSession jalmeZoSession, OID folderOID)
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            // IsUserInGroups answers once per group passed in, and index 0 is the answer for the
            // single administrators group; a user outside that group gets an ApplicationException
            // with a resource message.
            if (!jalmeZoSession.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
            {
                throw new System.ApplicationException(Resources.GroupOfAdministrators);
            }

            // Checks         
            if (jalmeZoSession == null)
            {
                throw new ArgumentNullException("jalmeZoSession");
            }

            // get unique folder name
            IPropertyValueHolder[][] propertyValueHolders = jalmeZoSession.GetObjectsProperties
                (new OID[] { folderOID },
                new TPropertyTag[] 
                {
                     ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName 
                });

            // One object and one property were requested, so [0][0] is the unique name holder; an
            // empty result or a missing property stops construction with an exception.
            if (propertyValueHolders == null || propertyValueHolders.Length == 0 || !propertyValueHolders[0][0].Exists)
            {
                throw new System.ApplicationException(Resources.IsMissingUniqueNameErrorText);
            }
            string uniqueFolderName = propertyValueHolders[0][0].Property.GetwstrVal();

            string folderDisplayName = 
                jalmeZoSession.GetObjectsDisplayNames(new OID[] { folderOID })[0];

            // Prepare sequence            
            SetSequence
               (new Page[] 
                {
                    new WelcomePage(jalmeZoSession, folderOID, uniqueFolderName),
                    new SelectActors(jalmeZoSession),
                    new ConfirmationActors(jalmeZoSession,folderOID),
                    new ProgressPage(jalmeZoSession, folderOID, uniqueFolderName,folderDisplayName), 
                    new FinishPage()
                });
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderDeployWizard));
            WizardTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // FolderDeployWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "FolderDeployWizard";
            this.WizardTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
