/*
 * Adds the root nodes of the address books to a WinForms TreeView: personal contacts, then the
 * global address book, then contact persons. Each root goes through _Add, which looks the folder
 * up in the users and departments manager and names the node after it. _Add takes the node's icon
 * from the folder's category through the icon manager and tags the node with NodeData of type
 * ContactFolder. A folder that has subfolders gets one placeholder child so the node can be
 * expanded; no real subfolder nodes are added here.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.AddrBooks
{
using System;
using System.Windows.Forms;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeIcons;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeNames;
    using Dravodor.JalmeZo.ObjectModel.Data;

    class AddressBooksTree
    {
        private INodeNamesManager _NodeNamesManager;
        private INodeIconsManager _NodeIconsManager;
        /// <summary>
        /// Text for the placeholder child that is added under folders with subfolders.
        /// </summary>
        private string _DummyNode;

        // --- --- --- --- --- --- --- --- --- --- ---

        private TreeView _TreeView;
        private IJalmeZoSession _Session;
        private IUsersAndDepartmentsManager2 _UsersAndDepartmentsManager;

        /// <summary>
        /// Only the session and the manager are null-checked; the tree, the name and icon managers
        /// and the placeholder text are stored as given and are first used in _Add.
        /// </summary>
        public AddressBooksTree(IJalmeZoSession session, IUsersAndDepartmentsManager2 usersAndDepartmentsManager,
            TreeView tree, INodeNamesManager nodeNamesManager, INodeIconsManager nodeIconsManager, string dummyNode)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _UsersAndDepartmentsManager = usersAndDepartmentsManager ?? throw new ArgumentNullException("usersAndDepartmentsManager");

            _TreeView = tree;
            _NodeNamesManager = nodeNamesManager;
            _NodeIconsManager = nodeIconsManager;
            _DummyNode = dummyNode;
        }

        /// <summary>
        /// Nodes are appended after the tree's existing roots, so calling this twice adds each book
        /// again.
        /// </summary>
        public void AddAddressBooksToTree()
        {
            _AddPersonalContacts();
            _AddGlobalAddressBook();
            _AddContactPersons();
        }

        private void _AddGlobalAddressBook()
        {
            _Add(GlobalAddressBook.Objects.GlobalAddressBookOID);
        }

        private void _AddContactPersons()
        {
            _Add(Schema.ContactPersonsDictionaryID);
        }

        private void _AddPersonalContacts()
        {
            OID tmpFolderID = _Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Contacts);
            // With no contacts folder there is no personal contacts node; _Add repeats this check
            // for every ID.
            if (tmpFolderID.IsEmptyOrUnspecified())
            {
                return;
            }

            _Add(tmpFolderID);
        }

        private void _Add(OID folderID)
        {
            if (folderID.IsEmptyOrUnspecified())
            {
                return;
            }

            var tmpAdrBook = _UsersAndDepartmentsManager.GetContactFolder(folderID);
            // A folder that the manager cannot resolve is skipped without an error.
            if (tmpAdrBook == null)
            {
                return;
            }

            int tmpIconIndex = _NodeIconsManager.GetIconIndex(tmpAdrBook.CategoryID);

            TreeNode tmpBookNode = new TreeNode(tmpAdrBook.Name);
            tmpBookNode.ImageIndex = tmpIconIndex;
            tmpBookNode.SelectedImageIndex = tmpIconIndex;

            NodeData tmpBookData = new NodeData(NodeType.ContactFolder, folderID);
            tmpBookNode.Tag = tmpBookData;

            // A null or empty SubFolders array leaves the node without children, so it shows no
            // expand marker.
            if (tmpAdrBook.SubFolders != null && tmpAdrBook.SubFolders.Length != 0)
            {
                TreeNode tmpDummyNode = new TreeNode(_DummyNode);
                tmpBookNode.Nodes.Add(tmpDummyNode);
            }

            _TreeView.Nodes.Add(tmpBookNode);
        }
    }
}
