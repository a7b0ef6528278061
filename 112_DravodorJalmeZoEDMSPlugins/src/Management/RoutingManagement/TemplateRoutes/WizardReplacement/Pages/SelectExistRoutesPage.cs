/*
 * A wizard page that lists, each with a checkbox, the existing routes in which the original
 * executor still has an active or unfinished route point, and exposes the checked ones through
 * SelectedRouteOIDs. Each time the page is shown, PageShown gathers route OIDs from the route
 * storage, filters them with _SearchNeededRoutes, and fills the list with every match checked. The
 * ItemChecked handler keeps the wizard's Next button enabled only while at least one route is
 * checked. A context menu copies the selected route's identifier to the clipboard, and the save
 * button writes the checked identifiers to a text file.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.FUIS.Wizard;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Страница "Выбор маршрутов".
    /// </summary>
    public class SelectExistRoutesPage : Page
    {
        #region Конструкторы.

        /// <summary>
        /// Создает класс.
        /// </summary>
        public SelectExistRoutesPage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Свойства.

        /// <summary>
        /// Выбранные маршруты.
        /// </summary>
        public DS.OID[] SelectedRouteOIDs
        {
            // The array is rebuilt from the list on every read: the OIDs of the checked items in
            // list order, taken from each item's Tag, which PageShown sets to the route OID.
            get
            {
                List<DS.OID> selectedRequestOIDs = new List<DS.OID>();

                for (int i = 0; i < this._RoutesListView.Items.Count; i++)
                {
                    if (_RoutesListView.Items[i].Checked)
                    {
                        selectedRequestOIDs.Add((DS.OID)this._RoutesListView.Items[i].Tag);
                    }
                }

                // Returns an empty array when no item is checked.
                return selectedRequestOIDs.ToArray();
            }
        }

        #endregion

        #region Обработчики событий.

        #region Обработчики событий страницы.

        /// <summary>
        /// Обработка события отображения страницы.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Данные события.</param>
        private void SelectExistRoutesPage_PageShown(object sender, Page.ShowEventArgs e)
        {
            // The list is rebuilt from scratch every time the page is shown, so checkbox choices
            // from an earlier visit are not kept.
            this._RoutesListView.Items.Clear();
            // _Wizard is cached here and used later by _SearchNeededRoutes and the ItemChecked
            // handler, so the page must be shown before either of them runs.
            this._Wizard = this.Master as ReplacementWizard;
            if (this._Wizard == null)
            {
                throw new NullReferenceException("wizard == null");
            }

            // Next stays disabled on every early return below and is enabled only after the list
            // has been filled.
            this._Wizard.NextEnabled = false;

            // Найдем маршруты, в которых есть выбранный исполнитель.
            DS.OID user1OID = ((SelectUserPage)base.GetPreviousPage(typeof(SelectUserPage))).User1OID;

            // Получим все оиды маршрутов.
            HashSet<DS.OID> routeOIDHashSet = new HashSet<DS.OID>();

            // Route OIDs come from the routes directly under the storage root and from the routes
            // in each subfolder of each top-level folder; the HashSet drops any duplicates.
            var rootRoutes = this._Wizard.JalmeZoSession.ObjectDataManager.GetChildren(RoutesStorage.OID, RoutesStorage.Attributes.Routes.Tag);
            if (rootRoutes != null && rootRoutes.Length > 0)
            {
                for (int i = 0; i < rootRoutes.Length; i++)
                {
                    routeOIDHashSet.Add(rootRoutes[i]);
                }
            }

            // For folders, only the Routes of their subfolders are read, one level below each
            // top-level folder.
            var folders = this._Wizard.JalmeZoSession.ObjectDataManager.GetChildren(RoutesStorage.OID, RoutesStorage.Attributes.Folders.Tag);
            if (folders != null && folders.Length > 0)
            {
                for (int i = 0; i < folders.Length; i++)
                {
                    var subfolders = this._Wizard.JalmeZoSession.ObjectDataManager.GetChildren(folders[i], RoutesStorage.Attributes.Folders.Tag);
                    if (subfolders != null && subfolders.Length > 0)
                    {
                        for (int j = 0; j < subfolders.Length; j++)
                        {
                            var currentSubFolderRoutes = this._Wizard.JalmeZoSession.ObjectDataManager.GetChildren(subfolders[j], RoutesStorage.Attributes.Routes.Tag);
                            if (currentSubFolderRoutes != null && currentSubFolderRoutes.Length > 0)
                            {
                                for (int k = 0; k < currentSubFolderRoutes.Length; k++)
                                {
                                    routeOIDHashSet.Add(currentSubFolderRoutes[k]);
                                }
                            }
                        }
                    }
                }
            }

            // With no routes in storage, the list stays empty and Next stays disabled.
            if (routeOIDHashSet.Count == 0)
            {
                this._Wizard.NextEnabled = false;

                return;
            }

            // Получим подходящие маршруты.
            HashSet<DS.OID> neededRoutesHashSet = new HashSet<DS.OID>();

            // This returns each route with at least one active or unfinished point of user1OID. An
            // empty result leaves the list empty and Next disabled.
            var resultOIDs = this._SearchNeededRoutes(user1OID, routeOIDHashSet.ToArray());
            if (resultOIDs.Length == 0)
            {
                this._Wizard.NextEnabled = false;

                return;
            }

            for (int i = 0; i < resultOIDs.Length; i++)
            {
                neededRoutesHashSet.Add(resultOIDs[i]);
            }

            #region Контекстное меню

            // The context menu object is reused across showings, but its items are cleared and a
            // new copy item with its own Click handler is added each time, so one copy item exists
            // after every showing.
            if (this._ContextMenu == null)
            {
                this._ContextMenu = new ContextMenu();
            }

            if (this._ContextMenu.MenuItems != null && this._ContextMenu.MenuItems.Count > 0)
            {
                this._ContextMenu.MenuItems.Clear();
            }

            this._CopyIdentifierMenuItem = new MenuItem(Resource.CopyIdentifierText);
            this._ContextMenu.MenuItems.Add(this._CopyIdentifierMenuItem);

            this._RoutesListView.ContextMenu = this._ContextMenu;

            this._CopyIdentifierMenuItem.Click += new System.EventHandler(this._CopyIdentifierMenuItem_Click);

            #endregion // Контекстное меню

            foreach (DS.OID currentRouteOID in neededRoutesHashSet)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = currentRouteOID;
                // Every found route starts checked, so by default all of them are processed.
                item.Checked = true;

                item.Text = this._Wizard.JalmeZoSession.GetObjectDisplayName(currentRouteOID);
                // The second column shows the route OID as text, in the same form the copy and
                // save actions produce.
                item.SubItems.Add(DS.OIDExtensions.ToStringRepresentation(currentRouteOID));

                this._RoutesListView.Items.Add(item);
            }

            // Column 1 is the identifier column, and it is sized to its widest entry.
            this._RoutesListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
            // Removing the handler before adding it keeps exactly one subscription when the page
            // is shown more than once.
            this._RoutesListView.ItemChecked -= new ItemCheckedEventHandler(this._RoutesListView_ItemChecked);
            this._RoutesListView.ItemChecked += new ItemCheckedEventHandler(this._RoutesListView_ItemChecked);

            // Reached only when at least one route was found, and every listed item is checked.
            this._Wizard.NextEnabled = true;
        }

        /// <summary>
        /// Ищет подходящие маршруты.
        /// </summary>
        /// <param name="user1OID">Первоначальный сотрудник.</param>
        /// <param name="allRouteOIDs">Все найденные маршруты.</param>
        /// <returns>Подходящие маршруты.</returns>
        private DS.OID[] _SearchNeededRoutes(DS.OID user1OID, DS.OID[] allRouteOIDs)
        {
            // The HashSet collects each matching route once, even if allRouteOIDs repeats it.
            HashSet<DS.OID> neededRouteHashSet = new HashSet<DS.OID>();

            var userRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Executor.Tag, user1OID, DS.relopEQ.ConstVal);
            var userTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, userRestrictionHelper);

            // Точка активна, исполнитель есть, когда точка не завершена, а доп.атрибут "Активно" указывает, что точка активна.
            var activeRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag, true, DS.relopEQ.ConstVal);
            var activeTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, activeRestrictionHelper);

            var completeRestrictionHelper = new ExistRestrictionHelper(RoutePoint.Attributes.FinishDate.Tag);
            var completeTableRestrictionHelper = new TableRestrictionHelper(DS.resNOT.ConstVal, completeRestrictionHelper);

            var equalsTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, completeTableRestrictionHelper);
            // A point qualifies if its Active attribute is true or it has no FinishDate; the AND
            // below also requires user1OID as executor. ProgressPage uses the same filter when it
            // rewrites existing routes.
            var combinationTableRestrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal, activeTableRestrictionHelper, equalsTableRestrictionHelper);

            // Условие получения дочерних точек маршрута.
            var currentresultTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, userTableRestrictionHelper, combinationTableRestrictionHelper);

            // Runs one child query per route; a route is kept when at least one of its points
            // passes the filter.
            for (int i = 0; i < allRouteOIDs.Length; i++)
            {
                // Проверим, могут ли быть существовать маршруты с указанным сотрудником.
                var needRoutePointOIDs = this._Wizard.JalmeZoSession.ObjectDataManager.GetChildren(
                    new DS.OID[] { allRouteOIDs[i] },
                    new DS.TPropertyTag[] { Route.Attributes.RoutePoints.Tag },
                    currentresultTableRestrictionHelper,
                    true,
                    true);

                if (needRoutePointOIDs != null && needRoutePointOIDs.Length > 0)
                {
                    neededRouteHashSet.Add(allRouteOIDs[i]);
                }
            }

            return neededRouteHashSet.ToArray();
        }

        #region Событие изменения отметки маршрута

        /// <summary>
        /// Обработка события изменения отметки маршрута.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Данные события.</param>
        private void _RoutesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Recounts the unchecked items after every check change and enables Next only if that
            // count is below the total. For example, 3 items all unchecked give 3 == 3 and disable
            // Next, while one checked item gives 2 and enables it; an empty list also disables
            // Next.
            int notCheckedItems = 0;

            for (int i = 0; i < this._RoutesListView.Items.Count; i++)
            {
                if (!this._RoutesListView.Items[i].Checked)
                {
                    notCheckedItems++;
                }
            }

            this._Wizard.NextEnabled = this._RoutesListView.Items.Count == notCheckedItems ? false : true;
        }

        #endregion

        #region Пункт контекстного меню "Копировать идентификатор"

        /// <summary>
        /// Обработка события щелчка выбранного пункта контекстного меню.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Данные события.</param>
        /// <remarks>Пункт контекстного меню "Копировать идентификатор".</remarks>
        private void _CopyIdentifierMenuItem_Click(object sender, System.EventArgs e)
        {
            // Nothing is copied when no row is selected.
            if (this._RoutesListView.SelectedItems == null || this._RoutesListView.SelectedItems.Count == 0)
            {
                return;
            }

            // MultiSelect is off, so at most one row is selected, and the OID stored in its Tag is
            // copied as plain text.
            Clipboard.SetText(DS.OIDExtensions.ToStringRepresentation((DS.OID)this._RoutesListView.SelectedItems[0].Tag), TextDataFormat.Text);
        }

        #endregion

        #region Обработка события проверки страницы

        /// <summary>
        /// Обработка события проверки страницы.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Данные события.</param>
        private void SelectExistRoutesPage_ValidatePage(object sender, CancelEventArgs e)
        {
            // ЗАГЛУШКА (Уже обработано при заходе на страницу.)
        }

        #endregion

        #endregion

        #region Обработка события кнопки "Сохранить в файл"

        /// <summary>
        /// Обработка события кнопки "Сохранить в файл".
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Данные события.</param>
        /// <remarks>Кнопка "Сохранить в файл".</remarks>
        private void _SaveToFileButton_Click(object sender, EventArgs e)
        {
            // The user confirms first and then picks a file; cancelling either dialog returns
            // without writing anything.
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

            // FileMode.Create replaces any existing file, and the using blocks close the writer
            // and the stream even if a write throws.
            using (Stream stream = System.IO.File.Open(saveFileDialog.FileName, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    // Writes one identifier per checked route, one per line; SelectedRouteOIDs is
                    // rebuilt from the list on each access in this loop.
                    for (int i = 0; i < this.SelectedRouteOIDs.Length; i++)
                    {
                        writer.WriteLine(DS.OIDExtensions.ToStringRepresentation(this.SelectedRouteOIDs[i]));
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Методы компонента.

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        /// <param name="disposing">Указывает, нужно ли освобождать ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call, then lets the base
            // page release its own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Создает компоненты страницы.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectExistRoutesPage));
            this._SaveToFileButton = new System.Windows.Forms.Button();
            this._RoutesListView = new System.Windows.Forms.ListView();
            this._NameColumn = new System.Windows.Forms.ColumnHeader();
            this._IDColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _SaveToFileButton
            // 
            resources.ApplyResources(this._SaveToFileButton, "_SaveToFileButton");
            this._SaveToFileButton.Name = "_SaveToFileButton";
            this._SaveToFileButton.UseVisualStyleBackColor = true;
            this._SaveToFileButton.Click += new System.EventHandler(this._SaveToFileButton_Click);
            // 
            // _RoutesListView
            // 
            resources.ApplyResources(this._RoutesListView, "_RoutesListView");
            this._RoutesListView.CheckBoxes = true;
            this._RoutesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._NameColumn,
            this._IDColumn});
            this._RoutesListView.FullRowSelect = true;
            this._RoutesListView.HideSelection = false;
            this._RoutesListView.MultiSelect = false;
            this._RoutesListView.Name = "_RoutesListView";
            this._RoutesListView.UseCompatibleStateImageBehavior = false;
            this._RoutesListView.View = System.Windows.Forms.View.Details;
            // 
            // _NameColumn
            // 
            resources.ApplyResources(this._NameColumn, "_NameColumn");
            // 
            // _IDColumn
            // 
            resources.ApplyResources(this._IDColumn, "_IDColumn");
            // 
            // SelectExistRoutesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RoutesListView);
            this.Controls.Add(this._SaveToFileButton);
            this.Name = "SelectExistRoutesPage";
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectExistRoutesPage_PageShown);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectExistRoutesPage_ValidatePage);
            this.Controls.SetChildIndex(this._SaveToFileButton, 0);
            this.Controls.SetChildIndex(this._RoutesListView, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region Поля.

        /// <summary>
        /// Мастер.
        /// </summary>
        private ReplacementWizard _Wizard;

        /// <summary>
        /// Контекстное меню.
        /// </summary>
        private ContextMenu _ContextMenu;

        /// <summary>
        /// Пункт контекстного меню "Копировать идентификатор".
        /// </summary>
        private MenuItem _CopyIdentifierMenuItem;

        /// <summary>
        /// Необходимые компоненты.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Кнопка "Сохранить в файл".
        /// </summary>
        private System.Windows.Forms.Button _SaveToFileButton;

        /// <summary>
        /// Список маршрутов.
        /// </summary>
        private System.Windows.Forms.ListView _RoutesListView;

        /// <summary>
        /// Колонка "Имя".
        /// </summary>
        private System.Windows.Forms.ColumnHeader _NameColumn;

        /// <summary>
        /// Колонка "Идентификатор".
        /// </summary>
        private System.Windows.Forms.ColumnHeader _IDColumn;

        #endregion
    }
}
