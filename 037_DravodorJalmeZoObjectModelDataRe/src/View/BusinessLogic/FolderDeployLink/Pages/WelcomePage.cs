/*
 * Builds the welcome page of a wizard and, while doing so, works out which employees can reach a
 * given folder. The constructor loads every employee OID from the user dictionary into Users, then
 * _GetUserOnFolders searches each employee's private and, when present, public folder for the
 * target folder under the Folders attribute. Employees whose search finds it are stored in
 * UserOnFolders with the folders searched. With isDictionary set, the page shows the
 * dictionary-reference texts instead of its designer defaults.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink.Pages
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class WelcomePage : Dravodor.FUIS.Wizard.Page
    {
        #region Private fields

        private IJalmeZoSession _JalmeZoSession;

        #endregion Private fields


        #region Fields

        public DS.OID[] Users;
        public DS.OID FolderOID;
        /// <summary>
        /// Keys are compared with OID.EqualityComparer.Instance, so lookups go by OID value through
        /// that comparer.
        /// </summary>
        public System.Collections.Generic.Dictionary<DS.OID, DS.OID[]> UserOnFolders = new System.Collections.Generic.Dictionary<DS.OID, DS.OID[]>(OID.EqualityComparer.Instance);

        #endregion Fields


        #region Methods

        public WelcomePage(IJalmeZoSession jalmeZoSession, DS.OID folderOID, bool isDictionary)
        {
            InitializeComponent();

            if (isDictionary)
            {
                PageDescription = Resources.DictionaryReferenceWizardText;
                _InfoLabel.Text = Resources.DictionaryReferenceWizardInfoText;
            }

            _JalmeZoSession = jalmeZoSession;
            FolderOID = folderOID;

            Users = jalmeZoSession.Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.UserDictionary.OID },
                                                                                  new DS.TPropertyTag[] { EmployeeDictionary.Attributes.Employees.Tag },
                                                                                  default(DS.TableRestriction),
                                                                                  true, true);

            // With no employees the folder search is skipped and UserOnFolders stays empty.
            if (Users.Length != 0)
            {
                _GetUserOnFolders(Users, FolderOID);
            }
        }

        private void _GetUserOnFolders(DS.OID[] userOIDs, DS.OID folderOID)
        {
            // Both arrays are read by the same index as userOIDs, so entry i belongs to the i-th
            // user.
            DS.OID[] privateFoldersOIDs = _JalmeZoSession.MessagingManager.GetUsersPrivateFolders(userOIDs);
            DS.OID[] publicFoldersOIDs = _JalmeZoSession.MessagingManager.GetUsersPublicFolders(userOIDs);

            DS.TPropertyTag[] propertyTagS = new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag };
            // A single OR restriction on ObjectOID equal to folderOID: the child query returns
            // only the target folder, so any result means it lies under the searched folders.
            PropertyRestrictionHelper referencedObjectOIDPropertyRestrictionHelper = new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, folderOID, DS.relopEQ.ConstVal);
            TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal, new IRestrictionHelper[] { referencedObjectOIDPropertyRestrictionHelper });

            for (int i = 0; i < userOIDs.Length; i++)
            {
                System.Collections.Generic.List<DS.OID> foldersOIDs = new System.Collections.Generic.List<DS.OID>();

                foldersOIDs.Add(privateFoldersOIDs[i]);

                // An empty or unspecified public folder is left out, so a user searches either one
                // folder or two.
                if (!DS.OIDExtensions.IsEmptyOrUnspecified(publicFoldersOIDs[i]))
                {
                    foldersOIDs.Add(publicFoldersOIDs[i]);
                }

                DS.OID[] oidSDRes = _JalmeZoSession.ObjectDataManager.GetChildren(foldersOIDs.ToArray(),
                                                                                  propertyTagS,
                                                                                  tableRestrictionHelper,
                                                                                  true,
                                                                                  true);

                if (oidSDRes != null && oidSDRes.Length > 0)
                {
                    // For example, a user with private folder P and no public folder whose search
                    // finds the target gets the entry user → [P]; users without a match get no
                    // entry.
                    UserOnFolders[userOIDs[i]] = foldersOIDs.ToArray();
                }
            }
        }

        #endregion Methods
    }
}
