namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink.Pages
{
    using System.ComponentModel;
    using Dravodor.FUIS.ActionProgress;
    using Dravodor.FUIS.Wizard.Blocks;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using DS;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

    /// <summary>
    /// Progress page of the link wizard: removes the links of the users who lose them (from the
    /// folders the welcome page found them in), then adds the folder as a reference to the public
    /// folder (or private folder) of each user who gets one.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ProgressPage : ActionsPage, IAction
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly OID _FolderOID;
        private readonly string _FolderDisplayName;

        public ProgressPage(IJalmeZoSession jalmeZoSession, OID folderOID, string folderDisplayName)
        {
            _JalmeZoSession = jalmeZoSession;
            _FolderOID = folderOID;
            _FolderDisplayName = folderDisplayName;
        }

        public string Description
        {
            get { return string.Format(Resources.ProgressDescription, _FolderDisplayName); }
        }

        public void BeginTransaction()
        {
        }

        public void Perform(INotificatable actionProgressNotificatable)
        {
            var confirmation = (ConfirmationPage)GetPreviousPage(typeof(ConfirmationPage));
            var welcomePage = (WelcomePage)GetPreviousPage(typeof(WelcomePage));
            TPropertyTag foldersTag = Folder.Attributes.Folders.Tag;

            actionProgressNotificatable.Progress += 30;
            if (confirmation.UsersRemove.Length > 0)
            {
                actionProgressNotificatable.Description = string.Format(Resources.LinksRemoved, _FolderDisplayName);
                var linkRestriction = new TableRestrictionHelper(DS.resAND.ConstVal,
                    new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, _FolderOID, DS.relopEQ.ConstVal));
                foreach (OID user in confirmation.UsersRemove)
                {
                    OID[] folders;
                    if (!welcomePage.UserOnFolders.TryGetValue(user, out folders) || folders == null)
                        continue;
                    foreach (OID folder in folders)
                    {
                        OID[] links = _JalmeZoSession.ObjectDataManager.GetChildren(folder, foldersTag, linkRestriction, true);
                        if (links != null && links.Length > 0)
                            _JalmeZoSession.ObjectDataManager.RemoveChildren(folder, foldersTag, new[] { _FolderOID });
                    }
                }
            }

            actionProgressNotificatable.Progress += 30;
            if (confirmation.UsersAdd.Length > 0)
            {
                actionProgressNotificatable.Description = string.Format(Resources.LinksAdded, _FolderDisplayName);
                OID[] privateFolders = _JalmeZoSession.MessagingManager.GetUsersPrivateFolders(confirmation.UsersAdd);
                OID[] publicFolders = _JalmeZoSession.MessagingManager.GetUsersPublicFolders(confirmation.UsersAdd);
                for (int i = 0; i < confirmation.UsersAdd.Length; i++)
                {
                    OID destination = DS.OIDExtensions.IsEmptyOrUnspecified(publicFolders[i]) ? privateFolders[i] : publicFolders[i];
                    if (DS.OIDExtensions.IsEmptyOrUnspecified(destination))
                        continue;
                    _JalmeZoSession.ObjectDataManager.AddChildren(destination, foldersTag, _FolderOID);
                }
            }
            actionProgressNotificatable.Progress += 40;
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
    }
}
