namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// First page of the folder distribution wizard. It finds who already has a copy of the
    /// folder: the copies are the folders with the folder's unique name directly in a user's
    /// private or public folder (where the progress page puts them).
    /// <see cref="Users"/> are the users of the employee dictionary; <see cref="UserOnFolders"/>
    /// maps each user who has copies to those copies. Built in code (an information label).
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class WelcomePage : Dravodor.FUIS.Wizard.Page
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly string _UniqueFolderName;

        /// <summary>
        /// The users considered by the wizard.
        /// </summary>
        public DS.OID[] Users;

        /// <summary>
        /// The folder being distributed.
        /// </summary>
        public DS.OID FolderOID;

        /// <summary>
        /// User -> the copies of the folder the user has (only users with copies are keys).
        /// </summary>
        public Dictionary<DS.OID, DS.OID[]> UserOnFolders = new Dictionary<DS.OID, DS.OID[]>(OID.EqualityComparer.Instance);

        public WelcomePage(IJalmeZoSession jalmeZoSession, DS.OID folderOID, string uniqueFolderName)
        {
            _JalmeZoSession = jalmeZoSession;
            _UniqueFolderName = uniqueFolderName;
            FolderOID = folderOID;

            PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            string folderName = jalmeZoSession.GetObjectsDisplayNames(new DS.OID[] { folderOID })[0];
            PageTitle = folderName;
            PageDescription = string.Format(Resources.WelcomePageDescription, folderName);
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = PageDescription, Padding = new Padding(8) });

            Users = jalmeZoSession.Session.ObjectDataManager.GetChildren(
                new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.UserDictionary.OID },
                new DS.TPropertyTag[] { EmployeeDictionary.Attributes.Employees.Tag },
                default(DS.TableRestriction), true, true) ?? new DS.OID[0];

            if (Users.Length != 0)
                _GetUserOnFolders(Users);
        }

        private void _GetUserOnFolders(DS.OID[] userOIDs)
        {
            DS.OID[] privateFoldersOIDs = _JalmeZoSession.MessagingManager.GetUsersPrivateFolders(userOIDs);
            DS.OID[] publicFoldersOIDs = _JalmeZoSession.MessagingManager.GetUsersPublicFolders(userOIDs);

            DS.TPropertyTag foldersTag = Folder.Attributes.Folders.Tag;
            var uniqueNameRestriction = new TableRestrictionHelper(DS.resAND.ConstVal,
                new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                    _UniqueFolderName, DS.relopEQ.ConstVal));

            for (int i = 0; i < userOIDs.Length; i++)
            {
                var foldersOIDs = new List<DS.OID>();
                if (!DS.OIDExtensions.IsEmptyOrUnspecified(privateFoldersOIDs[i]))
                    foldersOIDs.Add(privateFoldersOIDs[i]);
                if (!DS.OIDExtensions.IsEmptyOrUnspecified(publicFoldersOIDs[i]))
                    foldersOIDs.Add(publicFoldersOIDs[i]);
                if (foldersOIDs.Count == 0)
                    continue;

                var tags = new DS.TPropertyTag[foldersOIDs.Count];
                for (int j = 0; j < tags.Length; j++)
                    tags[j] = foldersTag;

                DS.OID[] copies = _JalmeZoSession.ObjectDataManager.GetChildren(foldersOIDs.ToArray(), tags,
                    uniqueNameRestriction, true);
                if (copies != null && copies.Length > 0)
                    UserOnFolders[userOIDs[i]] = copies;
            }
        }
    }
}
