/*
 * Serves the web client's object-selection dialogs for users, employees, address-book recipients,
 * generic containers and typical texts, plus two favorites endpoints and a JSON restriction
 * builder. A dialog action builds a SelectObjectContianerInfo and renders a shared _Show partial.
 * Its tree roots come either from RootInfoHelper or from a single root made out of the request.
 * Partial-control actions fill the container for one root: they either render the internal object
 * container partial directly or redirect to ObjectContainer/SelectContainer. A redirect passes
 * scalar settings as route values and column layouts or hidden OIDs through TempData. Tree-node
 * requests go through SelectObjectContianerGetChildren to Tree/GetChildren2, and many actions call
 * _InitializeViewBag first and read the session through SessionJalmeZo.
 */
using DS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Mvc;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Dictionaries.Models;
using JalmeZo.Web.Dictionaries.Models.EmployeeSelectContianerControl;
using JalmeZo.Web.Dictionaries.Models.SelectObjectContianer;
using JalmeZo.Web.Dictionaries.Models.SimpleSelectObjectContianer;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using MailLibrary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary;
using Objects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects;
using AddressBook = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.AddressBook;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace JalmeZo.Web.Dictionaries.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user. The simple select actions show how the pieces
    /// pair up: a dialog action puts the name of a partial-control action of this controller into a
    /// root's ContainerPartialUrl, and that action later fills the container for that root.
    /// </summary>
    [Authorize]
    public class DictionariesController : ApplicationController
    {
        /// <summary>
        /// Default entry point: shows the employee picker with multi-select on and every other
        /// option at its default, so the caption falls back to Resources.Executors and no OIDs
        /// start selected or hidden.
        /// </summary>
        [NoCache]
        public ActionResult Index()
        {
            return EmployeeSelectContianerControl(new EmployeeSelectContianerControlInfo() { MultiSelect = true });
        }

        /// <summary>
        /// Builds a dialog with exactly one root, the object in ObjectOID, and renders it through
        /// SelectObjectContianer. The template and employee variants below only preset fields of
        /// the same info object and then call here.
        /// </summary>
        [NoCache]
        public ActionResult SimpleSelectObjectContianer(SimpleSelectObjectContianerInfo simpleSelectObjectContianerInfo)
        {
            _InitializeViewBag();

            // An empty hierarchy tag falls back to the folder-contents tag, so a caller that names
            // only an object gets that object's plain contents as the tree.
            var hierarchyTag = simpleSelectObjectContianerInfo.HierarchyTag;
            if(PropertyTag.IsEmpty(hierarchyTag))
            {
                hierarchyTag = MessagesFolder.PR_FOLDER_CONTENTS;
            }

            // A blank or whitespace URL falls back to this controller's generic partial action.
            // The template and employee variants overwrite the URL before calling, so for them
            // this default is never reached.
            var partialUrl = string.IsNullOrWhiteSpace(simpleSelectObjectContianerInfo.ContainerPartialUrl)
                ? "Dictionaries/SimpleSelectContianerPartialControl"
                : simpleSelectObjectContianerInfo.ContainerPartialUrl;

                // The single root is marked Selected so the dialog opens on it. Its tree tag is
                // stored as text in TreeTagText, the field SelectObjectContianerGetChildren reads
                // back when the tree sends this root's JSON as additionalData.
                return SelectObjectContianer(new SelectObjectContianerInfo()
                {
                    ObjectSelectDisplayName = simpleSelectObjectContianerInfo.FieldDisplayName,
                    Roots = new[]
                    {
                        new RootInfo()
                        {
                            ObjectOID =  simpleSelectObjectContianerInfo.ObjectOID,
                            ContainerPartialUrl = partialUrl,
                            ContainerTagText =simpleSelectObjectContianerInfo.ContainerTagText,
                            TreeTagText = hierarchyTag.ToStringRepresentation(),

                            Selected = true
                        }
                    },
                    MultiSelect = simpleSelectObjectContianerInfo.MultiSelect,
                    SelectedObjectsOIDsText = simpleSelectObjectContianerInfo.SelectedObjectsOIDsText,
                    HideTree = simpleSelectObjectContianerInfo.HideTree,
                    Prefix = simpleSelectObjectContianerInfo.Prefix,
                    HideHeader= simpleSelectObjectContianerInfo.HideHeader,
                });
        }

        /// <summary>
        /// Same dialog as SimpleSelectObjectContianer, but the root's container is filled by
        /// SimpleSelectTemplateContianerPartialControl. Any ContainerPartialUrl the caller bound is
        /// discarded, while the empty-tag default still applies.
        /// </summary>
        [NoCache]
        public ActionResult TemplateSelectObjectContianer(SimpleSelectObjectContianerInfo simpleSelectObjectContianerInfo)
        {
            simpleSelectObjectContianerInfo.ContainerPartialUrl = "Dictionaries/SimpleSelectTemplateContianerPartialControl";
            return SimpleSelectObjectContianer(simpleSelectObjectContianerInfo);
        }

        /// <summary>
        /// Forces the dialog onto the user dictionary, the employees hierarchy and the employee
        /// partial control, so the bound ObjectOID, HierarchyTag and ContainerPartialUrl are always
        /// replaced. MultiSelect, SelectedObjectsOIDsText, HideTree, Prefix and the other fields
        /// still come from the caller.
        /// </summary>
        [NoCache]
        public ActionResult SimpleEmployeeSelectObjectContianer(SimpleSelectObjectContianerInfo simpleSelectObjectContianerInfo)
        {
            //Императивное присвоение параметров пользователям, т.к. декларативный атрибут не дает этого сделать (ругается)
            simpleSelectObjectContianerInfo.ObjectOID = UserDictionary.OID;
            simpleSelectObjectContianerInfo.HierarchyTag = EmployeeDictionary.Attributes.Employees.Tag;
            simpleSelectObjectContianerInfo.ContainerPartialUrl = "Dictionaries/SimpleSelectEmployeeContianerPartialControl";

           return SimpleSelectObjectContianer(simpleSelectObjectContianerInfo);
        }

        /// <summary>
        /// Fills the employee container by redirecting to ObjectContainer/SelectContainer. A
        /// redirect starts a new request, so the column layout and the hidden OIDs go into
        /// TempData, which carries them into that next request, while the scalar settings travel as
        /// route values.
        /// </summary>
        [NoCache]
        public ActionResult SimpleSelectEmployeeContianerPartialControl(string objectOID, bool mutiSelect, string containerTag)
        {
            this.ViewBag.JalmeZoSession = this.SessionJalmeZo;
            this.ViewBag.WebClientSettings = this.WebClientSettings;

            // Three columns: a 24-wide category icon column, then name and description at 300
            // each. The name column alone carries SortIndex 1 and SortOrder 1, making it the
            // list's sort key. Widths are given as strings.
            TempData["ColumnSettings"] = new[]
            {
                new ObjectContainerColumnSettings()
                {
                    Columns = new[]
                    {
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                            Width = "24"
                        },
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.DisplayName.ToStringRepresentation(),
                            Width = "300",
                            Title = Resources.Name,
                            SortIndex = 1, SortOrder = 1
                        },
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.Description.ToStringRepresentation(),
                            Width = "300",
                            Title = Resources.Description
                        }
                    },
                    AutoSize = true,
                    ShowCheckbox = true
                }
            };
            TempData["HiddenOIDs"] = new OID[] { SessionJalmeZo.ActAsUserOID }; // Запрещаем замещать себя

            // SingleSelect is the inverse of mutiSelect, so mutiSelect=false gives a single-choice
            // list. Buttons are off, the search panel is on, and objects cannot be opened from the
            // list.
            var selectContainerSettings = new SelectContainerSettings()
            {
                ObjectOID = objectOID,
                Tag = containerTag,
                PrefixID = "simpleSelect",
                SingleSelect = !mutiSelect,
                ShowButtons = false,
                ShowSearchPanel = true,
                DontOpenObjects = true
            };

            // RedirectToAction with an object turns each of its public properties into a route
            // value, so these settings reach SelectContainer as query parameters of a new GET
            // request.
            return RedirectToAction("SelectContainer", "ObjectContainer", selectContainerSettings);
        }

        /// <summary>
        /// Template variant of the redirect. It has two columns (the icon and the sorted name, with
        /// no description), puts no hidden OIDs in TempData, and keeps the search panel off.
        /// </summary>
        [NoCache]
        public ActionResult SimpleSelectTemplateContianerPartialControl(string objectOID, bool mutiSelect, string containerTag)
        {
            this.ViewBag.JalmeZoSession = this.SessionJalmeZo;
            this.ViewBag.WebClientSettings = this.WebClientSettings;

            TempData["ColumnSettings"] = new[]
            {
                new ObjectContainerColumnSettings()
                {
                    Columns = new[]
                    {
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                            Width = "24"
                        },
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.DisplayName.ToStringRepresentation(),
                            Width = "300",
                            Title = Resources.Name,
                            SortIndex = 1, SortOrder = 1
                        },
                    },
                    AutoSize = true,
                    ShowCheckbox = true
                }
            };

            // Apart from ShowSearchPanel being false, these settings match the employee partial
            // control's.
            var selectContainerSettings = new SelectContainerSettings()
            {
                ObjectOID = objectOID,
                Tag = containerTag,
                PrefixID = "simpleSelect",
                SingleSelect = !mutiSelect,
                ShowButtons = false,
                ShowSearchPanel = false,
                DontOpenObjects = true
            };

            return RedirectToAction("SelectContainer", "ObjectContainer", selectContainerSettings);
        }

        /// <summary>
        /// Generic container filler for SimpleSelectObjectContianer. It puts nothing in TempData
        /// and shows buttons, and properties not set here keep their SelectContainerSettings
        /// defaults through the redirect.
        /// </summary>
        [NoCache]
        public ActionResult SimpleSelectContianerPartialControl(string objectOID, bool mutiSelect, string containerTag)
        {
            _InitializeViewBag();

            var selectContainerSettings = new SelectContainerSettings
                                              {
                                                  ObjectOID = objectOID,
                                                  Tag = containerTag,
                                                  PrefixID = "simpleSelect",
                                                  SingleSelect = !mutiSelect,
                                                  ShowButtons = true
                                              };

            return RedirectToAction("SelectContainer", "ObjectContainer", selectContainerSettings);
        }

        /// <summary>
        /// Renders the shared selection dialog partial with the info exactly as received.
        /// SimpleSelectObjectContianer and its two variants all end here.
        /// </summary>
        [NoCache]
        public ActionResult SelectObjectContianer(SelectObjectContianerInfo selectObjectContianerInfo)
        {
            _InitializeViewBag();

            return PartialView("~/Views/SelectObjectContianer/_Show.cshtml", selectObjectContianerInfo);
        }

        /// <summary>
        /// Users picker. Its roots come from RootInfoHelper.UsersSelectRoots, built from the
        /// session and the requested icon size. A blank FieldDisplayName shows Resources.Executors,
        /// and the tree's context menu is always disabled.
        /// </summary>
        [NoCache]
        public ActionResult UsersSelectContianerControl(ObjectSelectContainerControl objectSelectContainerControl)
        {
            _InitializeViewBag();

            var helper = new RootInfoHelper(this.SessionJalmeZo, objectSelectContainerControl.IconSize);
            var roots = helper.UsersSelectRoots;

            // The dialog receives the model's FullRestriction as its Restriction, and the selected
            // and hidden OIDs as the model's text arrays, passed on unchanged.
            return PartialView(
                "~/Views/SelectObjectContianer/_Show.cshtml",
                new SelectObjectContianerInfo()
                {
                    ObjectSelectDisplayName = string.IsNullOrWhiteSpace(objectSelectContainerControl.FieldDisplayName) ? Resources.Executors : objectSelectContainerControl.FieldDisplayName,
                    Roots = roots,
                    MultiSelect = objectSelectContainerControl.MultiSelect,
                    SelectedObjectsOIDsText = objectSelectContainerControl.SelectedObjectsOIDsText,
                    Restriction = objectSelectContainerControl.FullRestriction,
                    HiddenOIDsText = objectSelectContainerControl.HiddenOIDsText,
                    DisableTreeContextMenu = true,
                    IconSize = objectSelectContainerControl.IconSize,
                    Prefix = objectSelectContainerControl.Prefix
                });
        }

        /// <summary>
        /// Same as the users picker except for two things: the roots come from EmployeeSelectRoots,
        /// and the view is the employee dialog's own _Show partial, the one Index also reaches.
        /// </summary>
        [NoCache]
        public ActionResult EmployeeSelectContianerControl(EmployeeSelectContianerControlInfo employeeSelectContianerControlInfo)
        {
            _InitializeViewBag();

            var helper = new RootInfoHelper(this.SessionJalmeZo, employeeSelectContianerControlInfo.IconSize);
            var roots = helper.EmployeeSelectRoots;

             return PartialView("~/Views/EmployeeSelectContianer/_Show.cshtml",
                new SelectObjectContianerInfo()
                {
                    ObjectSelectDisplayName = string.IsNullOrWhiteSpace(employeeSelectContianerControlInfo.FieldDisplayName) ? Resources.Executors : employeeSelectContianerControlInfo.FieldDisplayName,
                    Roots = roots,
                    MultiSelect = employeeSelectContianerControlInfo.MultiSelect,
                    SelectedObjectsOIDsText = employeeSelectContianerControlInfo.SelectedObjectsOIDsText,
                    Restriction = employeeSelectContianerControlInfo.FullRestriction,
                    HiddenOIDsText = employeeSelectContianerControlInfo.HiddenOIDsText,
                    DisableTreeContextMenu = true,
                    IconSize = employeeSelectContianerControlInfo.IconSize,
                    Prefix = employeeSelectContianerControlInfo.Prefix
                });
        }

        /// <summary>
        /// Tree callback for the selection dialog. The object OID and icon size pass through
        /// unchanged to Tree/GetChildren2, and size is 16 when the request omits it.
        /// </summary>
        [NoCache]
        public ActionResult SelectObjectContianerGetChildren(string objectOID, string hierarchyTag, string additionalData, int size = 16)
        {
            var serializer = new JavaScriptSerializer();

            // The tree (030's _TreeControl) asks for a node's children with its object, tag and additionalData alone: its
            // icons are then of the size the tree's own GetChildren gives them (16).
            // additionalData is expected to hold the JSON of a RootInfo, as the dialog built it.
            // Only its TreeTagText is used, and it replaces any hierarchy tag that came in the
            // request. The hierarchyTag parameter is ignored.
            var selectedRoot = serializer.Deserialize<RootInfo>(additionalData);
            
            // The anonymous object becomes the redirect's route values, so the child request is a
            // new GET carrying objectOID, hierarchyTag and size in its query.
            return RedirectToAction(
                "GetChildren2",
                "Tree",
                new
                {
                    objectOID = objectOID,
                    hierarchyTag = selectedRoot.TreeTagText,
                    size = size,
                });
        }

        /// <summary>
        /// Fills the employee dialog's container for one root and renders the internal container
        /// partial directly, without a redirect. When the root OID resolves to a department, the
        /// departments and users that department record lists are collected and handed to the
        /// container as DetachedOIDs.
        /// </summary>
        public ActionResult EmployeeSelectContianerPartialControl(SelectContainerPartialControlModel selectContainerPartialControlModel)
        {
            _InitializeViewBag();

            List<OID> hiddenOIDsList = new List<OID>();

            DeparmentInfo dept = null;
            // The manager is fetched from the external module named "Business logic" by the
            // interface's full type name, and the using block disposes it when the lookup ends.
            // The explicit cast throws InvalidCastException if the module returns an object of
            // another type.
            using (var usersAndDepartmentsManager = (IUsersAndDepartmentsManager2)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IUsersAndDepartmentsManager2).FullName))
            {
                // Only KeyNotFoundException is swallowed: dept then stays null, the OID list stays
                // empty and the container shows everything. Any other exception from GetDepartment
                // propagates.
                try
                {
                    dept = usersAndDepartmentsManager.GetDepartment(selectContainerPartialControlModel.objectOID.ToOID(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified);
                }
                catch (KeyNotFoundException)
                {
                }
            }

            // Department OIDs are added before user OIDs, each in its array's order. For example,
            // a record listing 2 departments and 3 users yields 5 OIDs, the 2 department OIDs
            // first. Null or empty arrays add nothing.
            if (dept != null)
            {
                if (dept.Departments != null && dept.Departments.Length > 0)
                {
                    var list = new List<OID>();
                    for (int i = 0; i < dept.Departments.Length; i++)
                    {
                        list.Add(dept.Departments[i].DeparmentOID);
                    }
                    hiddenOIDsList.AddRange(list);
                }

                if (dept.Users != null && dept.Users.Length > 0)
                {
                    var list = new List<OID>();
                    for (int i = 0; i < dept.Users.Length; i++)
                    {
                        list.Add(dept.Users[i].UserOID);
                    }
                    hiddenOIDsList.AddRange(list);
                }
            }

            // On mobile no columns are added, so the container gets an empty Columns array.
            // Otherwise 4 or 5 columns are built.
            var columnSettings = new List<ColumnSettings>();
            if (!selectContainerPartialControlModel.is_mobile)
            {
                // Desktop layout starts with the 24-wide icon, the 240-wide name and the 300-wide
                // position, none of them sorted.
                columnSettings.AddRange(
                    new[]
                {
                    new ColumnSettings()
                    {
                        Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                        Width = "24"
                    },
                    new ColumnSettings()
                    {
                        Tag = PropertyTags.DisplayName.ToStringRepresentation(),
                        Width = "240",
                        Title = Resources.Name
                    },
                    new ColumnSettings()
                    {
                        Tag = Employee.Attributes.Position.Tag.ToStringRepresentation(),
                        Width = "300",
                        Title = Resources.Position
                    },
                });

                // Only the actors dictionary root gets the 300-wide Department column, placed
                // between Position and Description. Every other root gets 4 columns.
                if (selectContainerPartialControlModel.objectOID.ToOID().IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
                {
                    columnSettings.Add(
                        new ColumnSettings()
                        {
                            Tag = Employee.Attributes.Department.Tag.ToStringRepresentation(),
                            Width = "300",
                            Title = Resources.Department
                        });
                }

                // Description always closes the desktop layout.
                columnSettings.Add(new ColumnSettings()
                {
                    Tag = PropertyTags.Description.ToStringRepresentation(),
                    Width = "300",
                    Title = Resources.Description
                });
            }

            // ToSplitString joins the collected OIDs into DetachedOIDs. That field is separate
            // from HiddenOIDsText, which comes straight from the request's hiddenOIDs.
            // DontUseReaded is on and objects cannot be opened from the list.
            var result = new ObjectContainerSettings()
            {
                ObjectOID = selectContainerPartialControlModel.objectOID,
                Tag = selectContainerPartialControlModel.containerTag,
                DetachedOIDs = hiddenOIDsList.ToArray().ToSplitString(),
                PrefixID = "EmployeeSelectContianer",
                ShowCheckbox = true,
                SingleSelect = !selectContainerPartialControlModel.mutiSelect,
                DontOpenObjects = true,
                DontUseReaded = true,
                Restriction = selectContainerPartialControlModel.restriction,
                HiddenOIDsText = selectContainerPartialControlModel.hiddenOIDs,
                ColumnSettings = new[]
                                    {
                                        new ObjectContainerColumnSettings
                                            {
                                                Columns = columnSettings.ToArray(),
                                                ShowCheckbox = true
                                            }
                                    },
                IsMobile = selectContainerPartialControlModel.is_mobile
            };
            result.HideMainConatianer = true;

            return PartialView("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", result);
        }

        /// <summary>
        /// Recipient picker over the address-book roots. It reads the mail library's
        /// DenySendToTheInternalAddressesJalmeZo flag and, when the flag is set, removes the
        /// users-and-groups and employee dictionaries from the roots.
        /// </summary>
        [NoCache]
        public ActionResult AddressBookSelectContianerControl(ObjectSelectContainerControl addressBookSelectContianerControlInfo)
        {
            _InitializeViewBag();

            var helper = new RootInfoHelper(this.SessionJalmeZo, addressBookSelectContianerControlInfo.IconSize);
            var roots = helper.AddressBooksSelectRoots;

            // GetProperties is asked for a single tag on the mail library object.
            var binaryPropertyValues = this.SessionJalmeZo.ObjectDataManager.GetProperties(
                MailLibrary.Objects.LibraryOID,
                new[]
                    {
                        MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag
                    });
            // The roots are filtered only when the result is non-null and non-empty, its first
            // value carries the requested tag, and that value's GetbVal is true. A missing or
            // differently tagged value leaves every root in place.
            if (binaryPropertyValues != null &&
                binaryPropertyValues.Length > 0 &&
                binaryPropertyValues[0].PropertyTag.IsEquals(MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag) &&
                binaryPropertyValues[0].Value.GetbVal())
            {
                // Filtering keeps the other roots in their original order. For example, roots A,
                // users-and-groups, B and the employee dictionary become A and B.
                var rootInfoList = new List<RootInfo>();
                foreach (var root in roots)
                {
                    if(!root.ObjectOID.IsEquals(Objects.UsersAndGroupsDictionaryOID) &&
                        !root.ObjectOID.IsEquals(EmployeeDictionary.ID)
                        )
                    {
                        rootInfoList.Add(root);
                    }
                }

                roots = rootInfoList.ToArray();
            }

            // A blank FieldDisplayName falls back to a fixed literal caption.
            // SelectedObjectsOIDsText is always an empty array and HiddenOIDsText always holds
            // only the Unspecified OID, so the caller's selected and hidden OIDs are not used
            // here.
            return PartialView("~/Views/SelectObjectContianer/_Show.cshtml",
                new SelectObjectContianerInfo()
                {
                    ObjectSelectDisplayName = string.IsNullOrWhiteSpace(addressBookSelectContianerControlInfo.FieldDisplayName) ? "Получатели" : addressBookSelectContianerControlInfo.FieldDisplayName,
                    Roots = roots,
                    MultiSelect = addressBookSelectContianerControlInfo.MultiSelect,
                    SelectedObjectsOIDsText = new string[0],
                    Restriction = addressBookSelectContianerControlInfo.FullRestriction,
                    HiddenOIDsText = new string[]
                    {
                        Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation()
                    },
                    DisableTreeContextMenu = true,
                    IconSize = addressBookSelectContianerControlInfo.IconSize,
                    Prefix = addressBookSelectContianerControlInfo.Prefix
                });
        }
        /// <summary>
        /// Fills one address-book root's container. It looks up the root's category, gives the
        /// delivery-groups root a fixed layout, and lets every other root load its column settings
        /// from the session.
        /// </summary>
        public ActionResult AddressBookSelectContianerPartialControl(SelectContainerPartialControlModel selectContainerPartialControlModel)       
        {
            _InitializeViewBag();

            // ShowSearchPanel is the inverse of hideSearch. CategoryOID takes element 0 of the
            // categories returned for a one-element OID array, so the categories manager must
            // return at least one entry for the root.
            ObjectContainerSettings r = new ObjectContainerSettings()
            {
                ObjectOID = selectContainerPartialControlModel.objectOID,
                Tag = selectContainerPartialControlModel.containerTag,
                PrefixID = "AddressBookSelectContianer",
                ShowCheckbox = true,
                SingleSelect = !selectContainerPartialControlModel.mutiSelect,
                ShowSearchPanel = !selectContainerPartialControlModel.hideSearch,
                DontOpenObjects = true,
                DontUseReaded = true,
                Restriction = selectContainerPartialControlModel.restriction,
                HiddenOIDsText = selectContainerPartialControlModel.hiddenOIDs,
                CategoryOID = this.SessionJalmeZo.CategoriesManager.GetObjectsCategoryOIDs(new OID[] { selectContainerPartialControlModel.objectOID.ToOID() })[0].ToStringRepresentation(),
                IsMobile = selectContainerPartialControlModel.is_mobile,
            };
            // The delivery-groups root gets three columns: the 24-wide icon, the name at 240 and
            // the description at 240, with no sort key.
            if (AddressBook.GroupsOfDeliveryOID.IsEquals(selectContainerPartialControlModel.objectOID.ToOID()))
            {
                r.ColumnSettings = new[]
                {                                                 new ObjectContainerColumnSettings
                    {
                        Columns = new[]
                        {
                                                                                          new ColumnSettings
                                                                                          {
                                                                                              Tag =
                                                                                                  PropertyTags.ObjectCategoryOID.
                                                                                                  ToStringRepresentation()
                            ,
                                                                                              Width = "24"
                                                                                          },
                                                                                          new ColumnSettings
                                                                                          {
                                                                                              Tag =
                                                                                                  PropertyTags.DisplayName.
                                                                                                  ToStringRepresentation(),
                                                                                              Width = "240",
                                                                                              Title = Resources.Name
                                                                                          },
                                                                                          new ColumnSettings
                                                                                          {
                                                                                              Tag =
                                                                                                  PropertyTags.Description.
                                                                                                  ToStringRepresentation(),
                                                                                              Width = "240",
                                                                                              Title = Resources.Description
                                                                                          },
                                                                                      },
                        ShowCheckbox = true
                    }
                };
            }
            else
            {
                // Every other root gets its ColumnSettings from LoadColumnSettings with the
                // session.
                r.LoadColumnSettings(this.SessionJalmeZo);
            }
            r.HideMainConatianer = true;
            return PartialView("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", r);
        }

        /// <summary>
        /// JSON endpoint that calls AddToFavorites on the users-and-departments manager with the
        /// parsed OID and returns true. Any exception, whether from OID parsing, the module lookup
        /// or the call, is caught and returned through JsonError rather than failing the request.
        /// GET is allowed for both outcomes.
        /// </summary>
        public ActionResult AddToFavorites(string employeeOID)
        {
            try
            {
                using (var usersAndDepartmentsManager = (IUsersAndDepartmentsManager2)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IUsersAndDepartmentsManager2).FullName))
                {
                    usersAndDepartmentsManager.AddToFavorites(employeeOID.ToOID());
                }
                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Mirror of AddToFavorites that calls RemoveFromFavorites, with the same module lookup,
        /// disposal and JsonError handling.
        /// </summary>
        public ActionResult DeleteFromFavorites(string employeeOID)
        {
            try
            {
                using (var usersAndDepartmentsManager = (IUsersAndDepartmentsManager2)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IUsersAndDepartmentsManager2).FullName))
                {
                    usersAndDepartmentsManager.RemoveFromFavorites(employeeOID.ToOID());
                }
                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        #region Typical text

        /// <summary>
        /// Typical-text picker container. It builds SelectContainerSettings, copies them into
        /// ObjectContainerSettings together with the object's category and a default tag, and
        /// renders through _TypicalTextContainerControl.
        /// </summary>
        [NoCache]
        public ActionResult TypicalTextSelectContianerPartialControl(string objectOID, bool mutiSelect, string containerTag, string prefix)
        {
            _InitializeViewBag();

            var selectContainerSettings = new SelectContainerSettings()
            {
                ObjectOID = objectOID,
                Tag = containerTag,
                PrefixID = prefix + "simpleSelect",
                SingleSelect = !mutiSelect,
                ShowButtons = true
            };
            

            // The category is element 0 of the categories returned for the single object OID.
            OID categoryOID = this.SessionJalmeZo.CategoriesManager.GetObjectsCategoryOIDs(new OID[] { selectContainerSettings.ObjectOID.ToOID() })[0];

            DS.TPropertyTag hierarchyTag = selectContainerSettings.Tag.ToPropertyTag();

            // An empty container tag falls back to the folder's Documents attribute tag, so an
            // object named without a tag lists its documents.
            if (PropertyTag.IsEmpty(hierarchyTag))
            {
                hierarchyTag = Folder.Attributes.Documents.Tag;
            }

            // ShowHeader and DontPushState are always on here. Fields the initializer above never
            // set, such as Restriction and HiddenOIDsText, pass through with
            // SelectContainerSettings defaults.
            var objectContainerSettings = new ObjectContainerSettings()
            {
                ObjectOID = selectContainerSettings.ObjectOID,
                Tag = hierarchyTag.ToStringRepresentation(),
                CategoryOID = categoryOID.ToStringRepresentation(),
                ShowHeader = true,
                ShowButtons = selectContainerSettings.ShowButtons,
                ShowCheckbox = true,
                SingleSelect = selectContainerSettings.SingleSelect,
                DontPushState = true,
                DontUseReaded = selectContainerSettings.DontUseReaded,
                ShowSearchPanel = selectContainerSettings.ShowSearchPanel,
                Restriction = selectContainerSettings.Restriction,
                HiddenOIDsText = selectContainerSettings.HiddenOIDsText
            };

            return _TypicalTextContainerControl(objectContainerSettings);

        }

        /// <summary>
        /// Second typical-text entry point, built from a PartialContainerModel with the session.
        /// DontPushState is forced to true after conversion, whatever the model held.
        /// </summary>
        public ActionResult TypicalTextContainerControl(PartialContainerModel partialContainerModel)
        {
            _InitializeViewBag();

            var objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(this.SessionJalmeZo, partialContainerModel);
            objectContainerSettings.DontPushState = true;

            return _TypicalTextContainerControl(objectContainerSettings);
        }

        /// <summary>
        /// Shared renderer for both typical-text entry points. It replaces any column settings with
        /// a fixed layout: the 24-wide icon, ReplaceShortcut at 100 and Text at 400. It does not
        /// initialize the ViewBag itself; both callers do that first.
        /// </summary>
        public ActionResult _TypicalTextContainerControl(ObjectContainerSettings objectContainerSettings)
        {
            objectContainerSettings.ColumnSettings = new[]
                                                                {
                                                                    new ObjectContainerColumnSettings
                                                                        {
                                                                            Columns = new[]
                                                                                          {
                                                                                              new ColumnSettings
                                                                                                  {
                                                                                                      Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                                                                                                      Width = "24"
                                                                                                  },
                                                                                              new ColumnSettings
                                                                                                  {
                                                                                                      Tag = Schema.Text.Attributes.ReplaceShortcut.Tag.ToStringRepresentation(),
                                                                                                      Width = "100",
                                                                                                      Title = Resources.ReplaceShortcut
                                                                                                  },
                                                                                              new ColumnSettings
                                                                                                  {
                                                                                                      Tag = Schema.Text.Attributes.Text.Tag.ToStringRepresentation(),
                                                                                                      Width = "400",
                                                                                                      Title = Resources.Text
                                                                                                  },
                                                                                          },
                                                                            ShowCheckbox = true
                                                                        }
                                                                };

            return PartialView("~/Views/TypicalTextContianer/Show.cshtml", objectContainerSettings);
        }

        /// <summary>
        /// Returns, as a JSON string, a restriction that filters typical texts by search text, by
        /// group, or by both.
        /// </summary>
        [NoCache]
        public ActionResult CreateTypicalTextSelectContianerRestriction(string text, string groupOID)
        {
            try
            {
                var rs = new List<IRestrictionHelper>();

                // Blank or whitespace text adds no text condition. Otherwise one node under resOR
                // holds two content restrictions, one on the Text attribute and one on
                // ReplaceShortcut, each with flSubString and flIgnoreCase combined bitwise.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    rs.Add(
                        new TableRestrictionHelper(DS.resOR.ConstVal,
                        new IRestrictionHelper[] { 
                        new ContentRestrictionHelper(Schema.Text.Attributes.Text.Tag, text, DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal),
                        new ContentRestrictionHelper(Schema.Text.Attributes.ReplaceShortcut.Tag, text, DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal)}));
                }
                // A non-blank groupOID is parsed with ToOID and compared with relopEQ against the
                // Group attribute. A parse failure lands in the catch and comes back through
                // JsonError.
                if (!string.IsNullOrWhiteSpace(groupOID))
                {
                    OID groupOIDConv = groupOID.ToOID();
                    rs.Add(new PropertyRestrictionHelper(Schema.Text.Attributes.Group.Tag, groupOIDConv, DS.relopEQ.ConstVal));
                }

                // The parts are joined under resAND even when only one exists. Text "abc" with
                // group G gives resAND(resOR(Text "abc", ReplaceShortcut "abc"), Group relopEQ G),
                // and text alone gives resAND over the single resOR node. With neither part, the
                // default TableRestriction value is serialized instead.
                if (rs.Any())
                    return JsonResult(new TableRestrictionHelper(DS.resAND.ConstVal, rs.ToArray()).GetTableRestriction().ToJSString(), JsonRequestBehavior.AllowGet);
                else
                    return JsonResult(default(TableRestriction).ToJSString(), JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion
    }
}
