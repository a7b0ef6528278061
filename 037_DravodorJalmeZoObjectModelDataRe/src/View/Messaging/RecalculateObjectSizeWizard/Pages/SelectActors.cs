/*
 * Page where the operator picks the users whose object sizes will be recalculated. On its first
 * showing it opens the actors dictionary through the wizard session and binds the dictionary's
 * user container to the grid with three columns. It also subscribes to selection changes. Later
 * showings reuse that setup. SelectedActors turns the grid selection into an OID array that later
 * pages read, and _Update enables Next only when that array is non-empty.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages
{
    /// <summary>
    /// Страница выбора пользователей.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal partial class SelectActors : Page
    {
        /// <summary>
        /// Справочник пользователей.
        /// </summary>
        internal IObjectContainer _ObjectContainer;
        /// <summary>
        /// Справочник пользователей.
        /// </summary>
        internal IObjectHolder _UsersDictionary;
        /// <summary>
        /// Указывает на необходимость вызова функции Update.
        /// Данная переменная нужна для выставления кнопки Next 
        /// до выполнения анимации
        /// </summary>
        internal bool _NeedCallUpdateFunction = true;

        /// <summary>
        /// Простой конструктор.
        /// </summary>
        public SelectActors()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call when this Page is shown.
        /// </summary>
        protected override void OnPageShown(Page.ShowEventArgs e)
        {
            base.OnPageShown(e);

            // This is reset on every showing, so coming back to this page re-enables the Next
            // updates that OnValidatedPage switched off.
            _NeedCallUpdateFunction = true;

            // The setup runs only while _ObjectContainer is null, so showing the page again adds
            // no duplicate columns or second SelectionChanged subscription.
            if (_ObjectContainer == null)
            {
                IJalmeZoSession session = ((Wizard)Master).Session;
                // Теперь контейнер cправочника пользователей
                _UsersDictionary = session.OpenObject(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
                // The dictionary's UserContainer property supplies the container of child objects
                // that the grid lists.
                IObjectPropertyHolder docsProp = _UsersDictionary[ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer];
                _ObjectContainer = docsProp.OpenChildrenObjectsContainer();
                // Категории для отображения.
                ICategoryDescriptionHolder[] allCategoriesDescriptions = session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category", "JalmeZo.Business logic.Employee" });
                ICategoryDescriptionHolder docsContainer = allCategoriesDescriptions[0];
                ICategoryDescriptionHolder employee = allCategoriesDescriptions[1];

                // The category and display-name columns come from the first category, and the
                // department column comes from the employee category.
                _ActorsControl.Columns.Add(docsContainer[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);
                // The name and department columns fill the remaining width; the category column
                // keeps its default sizing.
                _ActorsControl.Columns.Add(docsContainer[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
                _ActorsControl.Columns.Add(employee[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag]).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

                _ActorsControl.ObjectContainer = _ObjectContainer;
                _ActorsControl.SelectionChanged += new EventHandler(_ActorsControl_SelectionChanged);
                // Reload is called after ObjectContainer is assigned, so the grid loads from that
                // container.
                _ActorsControl.Reload();
            }

            // This runs on every showing, so Next matches the current selection even when the grid
            // was already loaded earlier.
            _Update();
        }

        protected override void OnValidatedPage(EventArgs e)
        {
            base.OnValidatedPage(e);
            
            // From here until the page is shown again, selection changes leave the Next button as
            // it is.
            _NeedCallUpdateFunction = false;
        }

        private void _ActorsControl_SelectionChanged(object sender, EventArgs e)
        {
            if (_NeedCallUpdateFunction)
            {
                _Update();
            }
        }

        /// <summary>
        /// Возвращает выбранных пользователей.
        /// </summary>
        public OID[] SelectedActors
        {
            get
            {
                // Starts as an empty array, so callers get length 0, never null, when there is no
                // selection provider or nothing is selected.
                OID[] result = new OID[0];
                ISelectionProvider3 selection = _ActorsControl.Selection;
                if (selection != null)
                {
                    int selectedIndex = selection.GetFirstSelectedIndex();
                    if (selectedIndex != -1)
                    {
                        List<OID> selectedUsers = new List<OID>();

                        // The provider returns -1 when no further selected row exists. Each step
                        // adds the OID at the current index, so rows 2 and 5 selected give two
                        // OIDs in the order the provider yields them.
                        while (selectedIndex != -1)
                        {
                            selectedUsers.Add(selection.GetObjectOID(selectedIndex));
                            selectedIndex = selection.GetNextSelectedIndex(selectedIndex);
                        }
                        if (selectedUsers.Count > 0)
                        {
                            result = selectedUsers.ToArray();
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Обновление состояния контролов.
        /// </summary>
        private void _Update()
        {
            // Next is enabled only with at least one selected user, so the confirmation and
            // progress pages are not reached with an empty list through this page.
            Master.NextEnabled = SelectedActors.Length == 0 ? false : true;
        }
    }
}
