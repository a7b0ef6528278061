/*
 * Builds the ordered lists of tree roots shown by the employee, address-book and user selection
 * dialogs. Each getter assembles a new array on every read by querying the session given to the
 * constructor, so the results follow the current user and current data. A root is added only when
 * its backing object or folder is found, and the list order is the order the roots appear in. The
 * icon size given to the constructor is used only for the favorites icon.
 */
namespace JalmeZo.Web.Dictionaries.Models.SelectObjectContianer
{
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using JalmeZo.Web.Helpers;
    using System.Collections.Generic;
    using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
    using AddressBook = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.AddressBook;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

    public class RootInfoHelper
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Used as both the width and height of the favorites icon, so a value of 16 gives a 16 by
        /// 16 image.
        /// </summary>
        private int _IconSize;

        public RootInfoHelper(IJalmeZoSession jalmeZoSession, int iconSize)
        {
            this._JalmeZoSession = jalmeZoSession;
            this._IconSize = iconSize;
        }

        public RootInfo[] EmployeeSelectRoots
        {
            get
            {
                var result = new List<RootInfo>();
                // The favorites root comes first and is the only one marked Selected. Its object
                // is ActAsUserOID, its container lists that user's PersonalWorkersList property,
                // and it has no tree.
                result.Add(new RootInfo
                {
                    title = Resources.Favorites,
                    icon = ImageManagerHelper.GetCategoryImageURL(this._JalmeZoSession, Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048869864147AF47E18EEB4A0B96315151"), IconManager.IconTypes.CategoryObject, new System.Drawing.Size(this._IconSize, this._IconSize)),
                    ObjectOID = this._JalmeZoSession.ActAsUserOID,
                    ContainerPartialUrl = "Dictionaries/EmployeeSelectContianerPartialControl",
                    ContainerTag = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.PersonalWorkersList,
                    TreeTag = PropertyTag.Empty,
                    Selected = true
                });

                // The search-results root sits on the user dictionary but lists the employee
                // dictionary's Employees attribute.
                result.Add(new RootInfo
                {
                    title = Resources.SearchResults,
                    ObjectOID = UserDictionary.OID,
                    ContainerPartialUrl = "Dictionaries/EmployeeSelectContianerPartialControl",
                    ContainerTag = EmployeeDictionary.Attributes.Employees.Tag,
                    TreeTag = PropertyTag.Empty
                });

                // Reads the Department property of ActingUserOID. The batch call returns one row
                // per object with one cell per property, so [0][0] is the only value requested.
                var departmentSes = this._JalmeZoSession.GetObjectsProperties(new[] { this._JalmeZoSession.ActingUserOID }, new[] { Employee.Attributes.Department.Tag });
                // The own-department root is added only when exactly one row with one existing
                // value comes back. A user with no department simply gets no such root, and
                // nothing is reported.
                if (departmentSes != null && departmentSes.Length == 1 && departmentSes[0].Length == 1 && departmentSes[0][0].Exists)
                {
                    // The department's OID becomes a root that both the tree and the container
                    // browse by the Departments attribute.
                    var oid = departmentSes[0][0].Property.GetoidVal();
                    result.Add(new RootInfo
                    {
                        ObjectOID = oid,
                        TreeTag = DepartmentDictionary.Attributes.Departments.Tag,
                        ContainerPartialUrl = "Dictionaries/EmployeeSelectContianerPartialControl",
                        ContainerTag = DepartmentDictionary.Attributes.Departments.Tag,
                    });
                }

                // The whole department folder is always added, after the user's own department
                // when that one exists.
                result.Add(new RootInfo
                {
                    ObjectOID = DepartmentDictionary.Folder.OID,
                    TreeTag = DepartmentDictionary.Attributes.Departments.Tag,
                    ContainerPartialUrl = "Dictionaries/EmployeeSelectContianerPartialControl",
                    ContainerTag = DepartmentDictionary.Attributes.Departments.Tag
                });

                // The delivery-groups root is added only when that object exists. It uses the
                // address-book control and hides search.
                if (_JalmeZoSession.ObjectDataManager.GetExistance(AddressBook.GroupsOfDeliveryOID))
                {
                    result.Add(new RootInfo
                    {
                        ObjectOID = AddressBook.GroupsOfDeliveryOID,
                        ContainerPartialUrl = "Dictionaries/AddressBookSelectContianerPartialControl",
                        ContainerTag = Folder.Attributes.Documents.Tag,
                        TreeTag = AddressBookContainer.Attributes.AddressBooks.Tag,
                        HideSearch = true
                    });
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Lists the user dictionary first, then every address book in the container, then the sent
        /// and waste-basket messaging folders. Every root shares the address-book control, the
        /// Documents container and the AddressBooks tree.
        /// </summary>
        public RootInfo[] AddressBooksSelectRoots
        {
            get
            {
                var result = new List<RootInfo>();
                result.Add(new RootInfo
                {
                    ObjectOID = UserDictionary.OID,
                    ContainerPartialUrl = "Dictionaries/AddressBookSelectContianerPartialControl",
                    ContainerTag = Folder.Attributes.Documents.Tag,
                    TreeTag = AddressBookContainer.Attributes.AddressBooks.Tag
                });

                // The using block disposes the opened container once its OIDs have been read. When
                // the AddressBooks attribute is absent, no book roots are added and the later
                // roots still follow.
                using (var aBookContainerHolder = this._JalmeZoSession.OpenObject(AddressBookContainer.OID))
                {
                    if (aBookContainerHolder[AddressBookContainer.Attributes.AddressBooks.Tag].Exists)
                    {
                        foreach (var oid in aBookContainerHolder[AddressBookContainer.Attributes.AddressBooks.Tag].OIDs)
                        {
                            result.Add(new RootInfo
                            {
                                ObjectOID = oid,
                                ContainerPartialUrl = "Dictionaries/AddressBookSelectContianerPartialControl",
                                ContainerTag = Folder.Attributes.Documents.Tag,
                                TreeTag = AddressBookContainer.Attributes.AddressBooks.Tag
                            });
                        }
                    }
                }

                // The sent-messages folder becomes a root only when the messaging manager returns
                // a specified, non-empty OID.
                var sentOids = this._JalmeZoSession.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.SentMessages);
                if (!sentOids.IsEmptyOrUnspecified())
                {
                    result.Add(new RootInfo
                    {
                        ObjectOID = sentOids,
                        ContainerPartialUrl = "Dictionaries/AddressBookSelectContianerPartialControl",
                        ContainerTag = Folder.Attributes.Documents.Tag,
                        TreeTag = AddressBookContainer.Attributes.AddressBooks.Tag
                    });
                }

                // The waste basket follows the same rule and is always placed last when present.
                var deletedOids = this._JalmeZoSession.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);
                if (!deletedOids.IsEmptyOrUnspecified())
                {
                    result.Add(new RootInfo
                    {
                        ObjectOID = deletedOids,
                        ContainerPartialUrl = "Dictionaries/AddressBookSelectContianerPartialControl",
                        ContainerTag = Folder.Attributes.Documents.Tag,
                        TreeTag = AddressBookContainer.Attributes.AddressBooks.Tag
                    });
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Returns a single root on the actors dictionary that lists the UserContainer property and
        /// has no tree.
        /// </summary>
        public RootInfo[] UsersSelectRoots
        {
            get
            {
                return new List<RootInfo>()
                {
                    new RootInfo
                    {
                        ObjectOID = Objects.ActorsDictionaryOID,
                        ContainerPartialUrl = "Dictionaries/AddressBookSelectContianerPartialControl",
                        ContainerTag = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer,
                        TreeTag = PropertyTag.Empty
                    }
                }.ToArray();
            }
        }
    }
}
