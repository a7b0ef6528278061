/*
 * Lists the template routes in which the first user picked on SelectUserPage is the executor of
 * some route point, gathered from department route folders, the global template folder and
 * per-user template folders. The matches from all three sources are merged before display, and
 * each is listed checked with its display name and identifier. Checking and unchecking items
 * toggles the wizard's Next button. A context menu copies the selected route's identifier, and a
 * button writes the checked identifiers to a text file. SelectedTemplateRouteOIDs exposes the
 * checked OIDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    public partial class SelectTemplateRoutesPage : Page
    {
        /// <summary>
        /// Set from Master on each display; the handlers and the search helper take the session and
        /// the Next button from it, so they depend on the page having been shown first.
        /// </summary>
        private ReplacementWizard _Wizard;

        /// <summary>
        /// Created once and reused; its item is rebuilt on each display that finds routes.
        /// </summary>
        private ContextMenu _ContextMenu;
        private MenuItem _CopyIdentifierMenuItem;

        public SelectTemplateRoutesPage()
        {
            InitializeComponent();
        }

        private void SelectTemplateRoutesPage_ValidatePage(object sender, CancelEventArgs e)
        {
        }

        private void SelectTemplateRoutesPage_PageShown(object sender, Page.ShowEventArgs e)
        {
            // Clearing first means a repeat display, for example after going back and changing the
            // user, shows only the new results, and an empty result leaves an empty list.
            _RoutesListView.Items.Clear();

            // Every data query below goes through this wizard's session, so the page only works
            // inside ReplacementWizard.
            _Wizard = Master as ReplacementWizard;
            if (_Wizard == null)
            {
                throw new NullReferenceException("wizard == null");
            }

            // SelectUserPage must come before this page in the wizard; every template search below
            // filters on this user as a route point executor.
            OID user1Oid = ((SelectUserPage)GetPreviousPage(typeof(SelectUserPage))).User1OID;

            //получаем в глобальных шаблонХ
            OID[] departmentParents = _Wizard.JalmeZoSession.ObjectDataManager.
                GetChildren(new[] { DepartmentDictionary.Folder.OID }, new[] { DepartmentDictionary.Attributes.Departments.Tag },
                            new TableRestriction(), false, true);
            // Collects matches from all three sources; as a set it lists a route reached through
            // more than one source only once.
            HashSet<OID> oidHashSet = new HashSet<OID>();
            if (departmentParents != null && departmentParents.Length > 0)
            {
                // Route folders under each department, searched only when at least one department
                // was found.
                OID[] departmentParentsRoutesFolder = _Wizard.JalmeZoSession.ObjectDataManager.GetChildren(departmentParents,
                    new[] { RoutesStorage.Attributes.Routes.Tag }, new TableRestriction(), true, true);

                OID[] userRoutesParents = _SearchNeededTemplateRoutes(user1Oid, departmentParentsRoutesFolder);
                if (userRoutesParents != null && userRoutesParents.Length > 0)
                {
                    for (int i = 0; i < userRoutesParents.Length; i++)
                    {
                        oidHashSet.Add(userRoutesParents[i]);
                    }
                }
            }

            //получаем в обычных шаблонах
            OID[] templateRoutesParents = _Wizard.JalmeZoSession.ObjectDataManager.GetChildren(new[] { RoutesTemplates.OID },
                                                                                               new[] { RoutesTemplates.Attributes.Routes.Tag },
                                                                                               new TableRestriction(), true, true);

            // Global template routes are searched whether or not any departments exist.
            OID[] templateRoutesParentsUser = _SearchNeededTemplateRoutes(user1Oid, templateRoutesParents);
            if (templateRoutesParentsUser != null && templateRoutesParentsUser.Length > 0)
            {
                for (int i = 0; i < templateRoutesParentsUser.Length; i++)
                {
                    oidHashSet.Add(templateRoutesParentsUser[i]);
                }
            }

            //получаем в шаблоных пользователей
            OID[] folderTemplatesUsers = _Wizard.JalmeZoSession.ObjectDataManager.GetChildren(new[] { RoutesTemplatesUsers.OID },
                                                                                               new[] { Folder.Attributes.Folders.Tag },
                                                                                               new TableRestriction(), true, true);
            // Per-user templates take two steps: first the folders, then the routes inside them,
            // which then get the same executor filter.
            if (folderTemplatesUsers != null && folderTemplatesUsers.Length > 0)
            {
                OID[] folderTemplatesUsersRoutes = _Wizard.JalmeZoSession.ObjectDataManager.GetChildren(folderTemplatesUsers,
                                                                                                        new[] { RoutesTemplatesUsers.Attributes.Routes.Tag },
                                                                                                        new TableRestriction(), true, true);
                OID[] userTemplatesRoutesParents = _SearchNeededTemplateRoutes(user1Oid, folderTemplatesUsersRoutes);
                if (userTemplatesRoutesParents != null && userTemplatesRoutesParents.Length > 0)
                {
                    for (int i = 0; i < userTemplatesRoutesParents.Length; i++)
                    {
                        oidHashSet.Add(userTemplatesRoutesParents[i]);
                    }
                }
            }

            // With no matching route, Next is disabled and the list stays empty, so the wizard
            // cannot move on from here; the context menu is not set up in this case.
            if(oidHashSet.Count == 0)
            {
                _Wizard.NextEnabled = false;
                return;
            }

            if (_ContextMenu == null)
            {
                _ContextMenu = new ContextMenu();
            }

            // Removes the item left from an earlier display so the menu holds a single copy
            // command.
            if (_ContextMenu.MenuItems != null && _ContextMenu.MenuItems.Count > 0)
            {
                _ContextMenu.MenuItems.Clear();
            }

            _CopyIdentifierMenuItem = new MenuItem(Resource.CopyIdentifierText);
            _ContextMenu.MenuItems.Add(_CopyIdentifierMenuItem);

            _RoutesListView.ContextMenu = _ContextMenu;
            // This handler goes on the new menu item on every display that finds templates, and
            // the ItemChecked one is detached before being attached again, so neither accumulates.
            _CopyIdentifierMenuItem.Click += _CopyIdentifierMenuItem_Click;

            foreach (OID oid in oidHashSet)
            {
                // Tag keeps the OID for SelectedTemplateRouteOIDs and the copy command; items
                // start checked, so by default every found route is selected.
                ListViewItem item = new ListViewItem() { Tag = oid, Checked = true, Text = _Wizard.JalmeZoSession.GetObjectDisplayName(oid) };
                // The second column shows the same identifier string that the copy command and the
                // file export produce.
                item.SubItems.Add(oid.ToStringRepresentation());
                _RoutesListView.Items.Add(item);
            }


            // Only the identifier column, at index 1, is sized to its content; the name column
            // keeps its designer width.
            _RoutesListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
            _RoutesListView.ItemChecked -= _RoutesListView_ItemChecked;
            _RoutesListView.ItemChecked += _RoutesListView_ItemChecked;
        }
        /// <summary>
        /// Counts unchecked items and enables Next while at least one is checked: with 3 items all
        /// unchecked, checkCount is 3, equal to Items.Count, so Next is disabled; an empty list, 0
        /// equal to 0, also disables it.
        /// </summary>
        void _RoutesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            int checkCount = 0;
            for (int i = 0; i < _RoutesListView.Items.Count; i++)
            {
                if (!_RoutesListView.Items[i].Checked)
                {
                    checkCount++;
                }
            }

            _Wizard.NextEnabled = !(_RoutesListView.Items.Count == checkCount);
        }

        void _CopyIdentifierMenuItem_Click(object sender, EventArgs e)
        {
            // The list allows one selection only, so the first selected item is the one copied;
            // with nothing selected the command does nothing.
            if (_RoutesListView.SelectedItems == null || _RoutesListView.SelectedItems.Count == 0)
            {
                return;
            }

            Clipboard.SetText(((OID)_RoutesListView.SelectedItems[0].Tag).ToStringRepresentation(), TextDataFormat.Text);
        }


        /// <summary>
        /// Отобрать из указанных шаблонов маршрутов, те в которых заданный участник является исполнителем
        /// </summary>
        /// <param name="userOID">Кого отбираем</param>
        /// <param name="allTemplateRouteOIDs">В каких шаблонах ищем</param>
        /// <returns>OID шаблонов, которые подошли под заданные критерии</returns>
        private OID[] _SearchNeededTemplateRoutes(OID userOID, OID[] allTemplateRouteOIDs)
        {
            // As a set, a route OID repeated in the input is returned once; null or empty input
            // gives an empty array, not null.
            HashSet<OID> returningOIDs = new HashSet<OID>();
            if (allTemplateRouteOIDs != null && allTemplateRouteOIDs.Length > 0)
            {
                // One restriction, route points whose Executor equals the user, is built before
                // the loop and reused for every route.
                PropertyRestrictionHelper propertyRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Executor.Tag, userOID, DS.relopEQ.ConstVal);
                TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, propertyRestrictionHelper);

                for (int i = 0; i < allTemplateRouteOIDs.Length; i++)
                {
                    // Each route is queried on its own, and any route point passing the
                    // restriction qualifies it: for input [A, B] where only A has a point executed
                    // by the user, the result is [A].
                    OID[] routeRoutePoints = _Wizard.JalmeZoSession.ObjectDataManager.GetChildren(new[] { allTemplateRouteOIDs[i] }, new[] { Route.Attributes.RoutePoints.Tag },
                                                                                                  tableRestrictionHelper, true, true);
                    if (routeRoutePoints != null && routeRoutePoints.Length > 0)
                    {
                        returningOIDs.Add(allTemplateRouteOIDs[i]);
                    }
                }
            }

            return returningOIDs.ToArray();
        }

        /// <summary>
        ///  OID шаблонов, которые выбрал пользователя
        /// </summary>
        public OID[] SelectedTemplateRouteOIDs
        {
            get
            {
                // Rebuilt from the list's check state on each read, in list order.
                List<OID> returningValue = new List<OID>();
                for (int i = 0; i < _RoutesListView.Items.Count; i++)
                {
                    if (_RoutesListView.Items[i].Checked)
                    {
                        returningValue.Add((OID)_RoutesListView.Items[i].Tag);
                    }
                }

                return returningValue.ToArray();
            }
        }

        private void _SaveToFileButton_Click(object sender, EventArgs e)
        {
            // The user must confirm before the file dialog opens; any answer but OK ends without
            // writing.
            if (MessageBox.Show(Resource.SaveToFileQuestion, Resource.SaveToFileCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Resource.TextFilesMask;

            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // FileMode.Create replaces an existing file; each checked route gets one identifier
            // per line, in list order.
            using (Stream stream = File.Open(saveFileDialog.FileName, FileMode.Create))
            {
                using (StreamWriter streamWriter = new StreamWriter(stream))
                {
                    for (int i = 0; i < SelectedTemplateRouteOIDs.Length; i++)
                    {
                        streamWriter.WriteLine(SelectedTemplateRouteOIDs[i].ToStringRepresentation());
                    }
                } 
            }
        }
    }
}
