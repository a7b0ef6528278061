namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink
{
    using System;
    using System.Windows.Forms;
    using Dravodor.FUIS.Wizard;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink.Pages;
    using DS;
    using SelectActors = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages.SelectActors;
    using FinishPage = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages.FinishPage;

    /// <summary>
    /// Wizard that gives users a link to a folder (or dictionary): the chosen users get the folder
    /// as a reference in their public folder (their private folder when they have no public one);
    /// users who had a link and are no longer chosen lose it. Only administrators may use it.
    /// Pages: welcome (who has a link), users, confirmation, progress, finish. Built in code.
    /// </summary>
    public class FolderDeployLink : Master
    {
        public FolderDeployLink(IJalmeZoSession jalmeZoSession, OID folderOID, bool isDictionary)
        {
            if (jalmeZoSession == null)
                throw new ArgumentNullException("jalmeZoSession");
            if (!jalmeZoSession.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                throw new ApplicationException(FolderDeployWizard.Resources.GroupOfAdministrators);

            Text = isDictionary ? Resources.DictionaryWizardText : Resources.WizardText;
            FormBorderStyle = FormBorderStyle.Sizable;
            FontApplier.ApplyFont(this);

            string folderDisplayName = jalmeZoSession.GetObjectsDisplayNames(new OID[] { folderOID })[0];

            // ConfirmationPage and ProgressPage find the earlier pages by type, so the order matters.
            SetSequence(new Page[]
            {
                new WelcomePage(jalmeZoSession, folderOID, isDictionary),
                new SelectActors(jalmeZoSession),
                new ConfirmationPage(jalmeZoSession, folderDisplayName),
                new ProgressPage(jalmeZoSession, folderOID, folderDisplayName),
                new FinishPage()
            });
        }
    }
}
