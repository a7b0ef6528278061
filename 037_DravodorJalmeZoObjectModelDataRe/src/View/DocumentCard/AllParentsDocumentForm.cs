/*
 * Two dialogs work on a document's links. AllParentsDocumentForm lists the objects that hold the
 * document as a child, opens a selected one, and adds or removes parent links at once through the
 * session's ObjectDataManager. A map from parent OID to container tag is the state that load, add,
 * remove and reload all share. DeleteDocumentForm lists the objects passed for deletion: by
 * default the first one plus those whose category is or inherits Document or Message, or every
 * object when "show all" is ticked. Its OK button stays disabled until the agree box is ticked.
 * Both forms fill an ObjectContainerControl by opening a detached container over an OID list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS.ErrorUI;
using AttributeResources = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Attribute.Resources;
using SchemaPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    /// <summary> Форма списка родителей документа </summary>
    public partial class AllParentsDocumentForm : Form
    {
        private IJalmeZoSession _JalmeZoSession;
        private OID _DocumentOID;
        /// <summary>
        /// Set while the list is loaded; it decides whether every link is listed and whether
        /// open-on-double-click and the context menu are wired.
        /// </summary>
        private bool _IsUserInGroupAdministrator;
        /// <summary>
        /// Maps each listed parent to the container tag that links it to the document. Removal
        /// needs that tag. The map is filled when the list is first loaded and by adding
        /// parents. If an OID occurs under several tags, the last tag wins, because the indexer
        /// overwrites without throwing.
        /// </summary>
        private Dictionary<OID, TPropertyTag> _ObjectAndTagDictionary = new Dictionary<OID, TPropertyTag>();

        // контекстное меню
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripItem _ToolStripItemOpen;
        private IFormManager _FormManager;
        /// <summary>
        /// Null until IsRoute is first read; after that it holds the cached category check.
        /// </summary>
        private bool? _IsRoute;
        /// <summary>
        /// Конструктор формы
        /// </summary>
        /// <param name="session"></param>
        /// <param name="documentOID"></param>
        /// <param name="formManager"></param>
        public AllParentsDocumentForm(IJalmeZoSession session, OID documentOID, IFormManager formManager)
        {
            // InitializeComponent must run first so the controls exist and Width already holds its
            // resource value before the columns are sized from it.
            InitializeComponent();
            FontApplier.ApplyFont(this);

            _JalmeZoSession = session;
            _DocumentOID = documentOID;
            _FormManager = formManager;

            // Needs the session and document OID assigned above, because loading reads both and
            // also evaluates IsRoute.
            _InitializeObjectContainerControl();
        }
        /// <summary>
        /// The Route category test runs once per form; later reads return the cached value, so a
        /// category change made while the form is open is not seen.
        /// </summary>
        private bool IsRoute
        {
            get
            {
                if (!_IsRoute.HasValue)
                {
                    // The result decides which container tags are skipped on load, which tag new
                    // links use, and the caption.
                    _IsRoute = _JalmeZoSession.CategoriesManager.IsObjectBelongToCategory(_DocumentOID, Route.Category.OID);
                }
                return _IsRoute.Value;
            }
        }

        /// <summary>
        /// Builds the columns, picks which parents to list by admin membership, records each
        /// parent's tag in _ObjectAndTagDictionary, and binds a detached container of those OIDs.
        /// An early return on an empty result leaves the control without a container, selection
        /// mode or selection handler, and leaves the caption unchanged.
        /// </summary>
        private void _InitializeObjectContainerControl()
        {
            // получение необходимого контейнера

            ICategoryDescriptionHolder category = _JalmeZoSession.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];

            // инициализация ширины колонок
            int width = this.Width - 40;
            _ParentsContainerControl.Columns.Clear();
            _ParentsContainerControl.Columns.Add(category[SchemaPropertyTags.ObjectCategoryOID]);
            IFieldSettings fieldSettingsGridView;
            fieldSettingsGridView = _ParentsContainerControl.Columns.Add(category[SchemaPropertyTags.DisplayName]) as IFieldSettings;
            // The usable width is the form width minus 40, split between the display-name and
            // parent-OID columns; for a 640-pixel form each gets 300. The category column keeps
            // its default width.
            fieldSettingsGridView.Width = width / 2;
            fieldSettingsGridView.Resizable = true;
            fieldSettingsGridView = _ParentsContainerControl.Columns.Add(category[AccessControlPropertyTags.ParentObjectOID]) as IFieldSettings;
            fieldSettingsGridView.Width = width / 2;
            fieldSettingsGridView.Resizable = true;

            // если пользователь в группе админов, то выводим полный список родителей
            _IsUserInGroupAdministrator = _JalmeZoSession.IsUserInGroups(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];

            // список OID-ов родителей
            List<OID> parentOIDs = new List<OID>();
            // Administrators get links under every container tag; other users only get folder
            // parents linked under the Documents tag.
            if (_IsUserInGroupAdministrator)
            {
                // получаем все связи из таблицы документа, на него самого и родителей и всех уровней предков
                ParentAndChildren[] results = _JalmeZoSession.ObjectDataManager.GetParents(new OID[] { _DocumentOID }, null, false);
                // With no result or no child groups the dialog shows nothing.
                if (results == null || results.Length == 0 || results[0].Children == null)
                {
                    return;
                }
                // Each group is one container tag with the OIDs linked under it. An OID found
                // under several tags is added to parentOIDs once per tag but kept once in the map.
                foreach (ParentAndChildren.ContainerTagsAndChildren folder in results[0].Children)
                {
                    // For a route, links under the ParentObjectOID tag are skipped, so they are
                    // neither shown nor removable here.
                    if (IsRoute && folder.ContainerTag.IsEquals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
                    {
                        continue;
                    }
                    parentOIDs.AddRange(folder.OIDs);
                    for (int index = 0; index < folder.OIDs.Length; index++)
                    {
                        _ObjectAndTagDictionary[folder.OIDs[index]] = folder.ContainerTag;
                    }
                }
                // Only administrators can open a parent from the list, by double-click or the
                // context menu.
                _ParentsContainerControl.DataGridView.MouseDoubleClick += DataGridView_MouseDoubleClick;

                _InitializeContextMenuStrip();
            }
            else // иначе выводим только теку документов
            {
                // получаем тех родителей, которые находятся в каталоге документов и являются папками
                OID[] results = _JalmeZoSession.ObjectDataManager.GetParents(new OID[] { _DocumentOID }, new TPropertyTag[] { Folder.Attributes.Documents.Tag }, default(TableRestriction), true, true);
                if (results == null || results.Length == 0)
                {
                    return;
                }
                parentOIDs.AddRange(results);
                foreach (OID parentOID in results)
                {
                    // Every parent found here is recorded under the Documents tag the query
                    // filtered by, so Remove hands that same tag back to RemoveChild.
                    _ObjectAndTagDictionary[parentOID] = Folder.Attributes.Documents.Tag;
                }
            }
            // The document can come back among its own links. It is dropped from both the list and
            // the map, so it is neither shown nor removable as its own parent.
            if (parentOIDs.Contains(_DocumentOID))
            {
                parentOIDs.Remove(_DocumentOID);
            }
            _ObjectAndTagDictionary.Remove(_DocumentOID);

            // Single selection makes the first selected index the only row that Open and Remove
            // act on.
            _ParentsContainerControl.Selection.SelectionMode = SelectionModeEnum.SingleSelect;

            // The first load builds the container from parentOIDs; later reloads build it from the
            // map keys.
            IObjectContainer parentsContainer = _JalmeZoSession.OpenDetachedObjectsContainer(parentOIDs.ToArray());
            _ParentsContainerControl.ObjectContainer = parentsContainer;
            _ParentsContainerControl.Selection.SelectionChanged += Selection_SelectionChanged;

            if (IsRoute)
            {
                Text = Resources.AllParentsRouteCaption;
            }
        }

        /// <summary>
        /// The remove button is enabled only while a row is selected; -1 means no selection.
        /// </summary>
        private void Selection_SelectionChanged(object sender, EventArgs e)
        {
            _RemoveButton.Enabled = false;
            if (_ParentsContainerControl.Selection.GetFirstSelectedIndex() != -1)
            {
                _RemoveButton.Enabled = true;
            }
        }

        /// <summary>
        /// The menu has a single Open item, which leads to the same action as a double-click.
        /// </summary>
        private void _InitializeContextMenuStrip()
        {
            _ContextMenuStrip = new ContextMenuStrip();
            _ToolStripItemOpen = _ContextMenuStrip.Items.Add(Resources.OpenText, Resources.image_open);
            _ToolStripItemOpen.Click += _ToolStripItemOpen_Click;

            _ParentsContainerControl.ContextMenuStrip = _ContextMenuStrip;
        }

        private void _ToolStripItemOpen_Click(object sender, EventArgs e)
        {
            _OpenParent();
        }

        /// <summary>
        /// Opens the selected parent as a centered modal form from the form manager; the using
        /// block disposes it once it closes. Without a selection nothing happens.
        /// </summary>
        private void _OpenParent()
        {
            int selectedIndex = _ParentsContainerControl.Selection.GetFirstSelectedIndex();
            if (selectedIndex == -1)
            {
                return;
            }
            OID selectedOid = _ParentsContainerControl.Selection.GetObjectOID(selectedIndex);
            using (IWindowForm formToOpen = _FormManager.OpenForm(_JalmeZoSession, null, selectedOid, null, false))
            {
                formToOpen.Form.StartPosition = FormStartPosition.CenterScreen;
                formToOpen.ShowModal();
            }
        }

        private void DataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _OpenParent();
        }

        /// <summary>
        /// Closing saves nothing, because each add and remove already wrote its link when its
        /// button was clicked.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Сделать видимым/скрыть кнопки Добавить и Удалить
        /// </summary>
        /// <param name="show"></param>
        public void ShowAddRemoveButtons(bool show)
        {
            // The two buttons are shown or hidden together; the caller decides whether editing
            // links is offered.
            _AddButton.Visible
                = _RemoveButton.Visible
                = show;
        }

        /// <summary>
        /// Lets the user browse for objects limited to the System.Object category, links each new
        /// one as a parent of the document, and refreshes the list once.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            // Without an IViewSite2 the button silently does nothing.
            IViewSite2 iviewsite2 = _JalmeZoSession.ViewSite as IViewSite2;
            if (iviewsite2 == null)
            {
                return;
            }
            try
            {
                using (ISelectionHelper selectionHelper = iviewsite2.CreateSelectionHelper())
                {
                    selectionHelper.BrowserForm.ObjectsTree.AppendRoot(_JalmeZoSession, null);

                    selectionHelper.BrowserForm.Text = Resources.AddingLinkToParentCaption;

                    // получить категорию системного объекта
                    ICategoryDescriptionHolder systemCategory = null;
                    ICategoryDescriptionHolder[] systemCategories = _JalmeZoSession.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Object" });
                    if (systemCategories == null || systemCategories.Length == 0 || systemCategories[0] == null)
                    {
                        throw new InvalidOperationException(string.Format(AttributeResources.CannotFindCategoryP, "JalmeZo.System.Object"));
                    }
                    systemCategory = systemCategories[0];

                    selectionHelper.SetSelectionRestrictCategory(systemCategory, true);

                    selectionHelper.BrowserForm.ShowModal();

                    // Read after the modal browser closes; a null or empty result, such as after a
                    // cancel, changes nothing.
                    OID[] selectedOIDs = selectionHelper.SelectedOIDs;
                    if (selectedOIDs != null && selectedOIDs.Length != 0)
                    {
                        // Folder parents link the document under Documents; for a route the link
                        // goes under the route templates' Routes tag instead.
                        TPropertyTag documentParentTag = Folder.Attributes.Documents.Tag;
                        if (IsRoute)
                        {
                            documentParentTag = RoutesTemplates.Attributes.Routes.Tag;
                        }

                        bool wasAdded = false;
                        for (int index = 0; index < selectedOIDs.Length; index++)
                        {
                            // Objects already in the map are skipped, so no duplicate link is
                            // made. Picking A, which is listed, and B adds only B and reloads
                            // once.
                            if (!_ObjectAndTagDictionary.ContainsKey(selectedOIDs[index]))
                            {
                                wasAdded = true;
                                _JalmeZoSession.ObjectDataManager.AddChild(selectedOIDs[index], documentParentTag, _DocumentOID);
                                _ObjectAndTagDictionary[selectedOIDs[index]] = documentParentTag;
                            }
                        }
                        // The reload runs only when at least one link was made.
                        if (wasAdded)
                        {
                            _ReloadObjectContainer();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including the missing category above, is shown under the adding
                // caption, and the dialog stays open.
                ExceptionForm.ShowException(exception, Resources.AddingLinkToParentCaption);
            }
        }

        /// <summary>
        /// Removes the link between the selected parent and the document, using the tag recorded
        /// for that parent.
        /// </summary>
        private void _RemoveButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = _ParentsContainerControl.Selection.GetFirstSelectedIndex();
            if (selectedIndex == -1)
            {
                return;
            }
            // At least one parent link is kept. With two rows, one can be removed; after that the
            // last one is refused with a message.
            if (_ParentsContainerControl.ObjectContainer.Count == 1)
            {
                MessageBox.Show(Resources.CannotRemoveLinkToParentText, Resources.RemovingLinkOnParentCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                OID objectToDeleteOid = _ParentsContainerControl.Selection.GetObjectOID(selectedIndex);
                TPropertyTag documentParentPropertyTag;
                // A row missing from the map returns without removing anything.
                if (! _ObjectAndTagDictionary.TryGetValue(objectToDeleteOid, out documentParentPropertyTag))
                {
                    return;
                }
                // The server link goes first, then the map entry, and the reload rebuilds the rows
                // from the map, so the map and server stay in step only when RemoveChild succeeds.
                _JalmeZoSession.ObjectDataManager.RemoveChild(objectToDeleteOid, documentParentPropertyTag, _DocumentOID);
                _ObjectAndTagDictionary.Remove(objectToDeleteOid);

                _ReloadObjectContainer();
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, Resources.RemovingLinkOnParentCaption);
            }
        }

        /// <summary>
        /// Detaches the old container, then lists exactly the map keys, so the rows reflect every
        /// add and remove. Row order follows the dictionary's enumeration.
        /// </summary>
        private void _ReloadObjectContainer()
        {
            _ParentsContainerControl.ObjectContainer = null;

            List<OID> removedListOfOID = new List<OID>();
            foreach (KeyValuePair<OID, TPropertyTag> pair in _ObjectAndTagDictionary)
            {
                removedListOfOID.Add(pair.Key);
            }

            IObjectContainer parentsContainer = _JalmeZoSession.OpenDetachedObjectsContainer(removedListOfOID.ToArray());
            _ParentsContainerControl.ObjectContainer = parentsContainer;
        }
    }

    /// <summary> Форма подтверждения удаления документов </summary>
    public partial class DeleteDocumentForm : Form
    {
        private IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Every OID passed in; shown only while "show all" is ticked.
        /// </summary>
        private OID[] _AllObjectForDeleteOIDs;
        /// <summary>
        /// The first passed OID plus the others whose category is or inherits Document or Message;
        /// shown by default.
        /// </summary>
        private List<OID> _DocumentOrMessageOIDs = new List<OID>();
      
        /// <summary>
        /// Конструктор формы
        /// </summary>
        /// <param name="jalmeZoSession"></param>
        /// <param name="documentObjectsOIDs"></param>
        public DeleteDocumentForm( IJalmeZoSession jalmeZoSession,OID[] documentObjectsOIDs )
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            _AllObjectForDeleteOIDs = documentObjectsOIDs;
            _DocumentOrMessageOIDs = new List<OID> { };
            // Setting Checked to false raises no CheckedChanged when it is already false, so the
            // explicit refresh keeps OK disabled until the user agrees.
            _AgreeСheckBox.Checked=false;
            _RefreshButtonOkState();

            // Must be set before the container control is initialised, because column setup
            // queries categories through it.
            _JalmeZoSession = jalmeZoSession;

            _InitializeObjectContainerControl();
            // The first OID is listed without a category check, and indexing it requires a
            // non-empty array.
            _DocumentOrMessageOIDs.Add(documentObjectsOIDs[0]);

            //проверка того что выбреные объекты документы
            List<OID> anotherObject = new List<OID>() {};
          
            // Only the remaining OIDs, from index 1 on, are tested by category.
            for (int index = 1; index < documentObjectsOIDs.Length; index++)
            {
                anotherObject.Add(documentObjectsOIDs[index]);
            }
            // The later loops pair category[index] with anotherObject[index], so the categories
            // are read in the same order as the objects.
            OID[] category=jalmeZoSession.ObjectDataCategoriesManager.GetObjectsCategory(anotherObject.ToArray());

            List<OID> listDocumentCategoryOID;
            List<OID> listMessageCategoryOID;
            listDocumentCategoryOID =new List<OID>() {};
            listMessageCategoryOID = new List<OID>() { };
            // One target category per object, so the arrays line up by index. Three passed OIDs
            // give two entries in each list.
            for (int index = 0; index < category.Length;index++ )
            {
                listDocumentCategoryOID.Add(Document.Category.OID);
                listMessageCategoryOID.Add(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.CategoryOID);
                
            }       
         

            bool[] isDocument=jalmeZoSession.ObjectDataCategoriesManager.IsOrInheritedFrom(category, listDocumentCategoryOID.ToArray()); 
            bool[] isMail = jalmeZoSession.ObjectDataCategoriesManager.IsOrInheritedFrom(category, listMessageCategoryOID.ToArray()); 
            for (int index = 0; index < category.Length; index++)
            {
                // An object is kept if its category is or inherits either Document or Message.
                if (isDocument[index] || isMail[index])
                    {
                        _DocumentOrMessageOIDs.Add(anotherObject[index]); 
                    }
        }
            // As with the agree box, the explicit refresh loads the filtered list even when no
            // CheckedChanged fires.
            _ShowAllCheckBox.Checked = false;
            _RefreshShowAllDocumentButtonState();
            }


        /// <summary>
        /// Columns are icon, display name, message subject, owner, creation time and modification
        /// time. The subject column comes from the message category because the system category
        /// lacks it.
        /// </summary>
        private void _InitializeObjectContainerControl()
        {
            // получение необходимого контейнера
            ICategoryDescriptionHolder systemCategory = _JalmeZoSession.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];
            ICategoryDescriptionHolder mailCategory = _JalmeZoSession.CategoriesManager.FindCategories(new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.CategoryName })[0];

            // инициализация ширины колонок
            _DocumentsObjectContainerControl.Columns.Clear();
            _DocumentsObjectContainerControl.Columns.Add(systemCategory[CategoryPropertyTags.Icon]);
            _DocumentsObjectContainerControl.Columns.Add(systemCategory[SchemaPropertyTags.DisplayName]);
            _DocumentsObjectContainerControl.Columns.Add(mailCategory[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT]);
            _DocumentsObjectContainerControl.Columns.Add(systemCategory[AccessControlPropertyTags.ObjectOwnerOID]);
            _DocumentsObjectContainerControl.Columns.Add(systemCategory[ SchemaPropertyTags.ObjectCreationTime ]);
            _DocumentsObjectContainerControl.Columns.Add(systemCategory[SchemaPropertyTags.ObjectModificationTime]);
            // The display-name column fills whatever width the other columns leave.
            _DocumentsObjectContainerControl.Columns[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Rebuild: the messaging column value provider that drew message-state icons is not in
            // this part, so rows keep the default provider and messages show their category icon.
            _DocumentsObjectContainerControl.ColumnValueProvider
                = _DocumentsObjectContainerControl.DefaultColumnValueProvider;

            
        }

        private void _AgreeСheckBox_CheckedChanged( object sender, EventArgs e )
        {
            _RefreshButtonOkState();
        }

        /// <summary>
        /// OK carries DialogResult.OK, so it can close the dialog with consent only while the agree
        /// box is ticked.
        /// </summary>
        private void _RefreshButtonOkState()
        {
            _OKButton.Enabled = _AgreeСheckBox.Checked;
        }

        private void _ShowAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _RefreshShowAllDocumentButtonState();
        }

        /// <summary>
        /// Each toggle opens a fresh detached container, over all passed OIDs or over the filtered
        /// list.
        /// </summary>
        private void _RefreshShowAllDocumentButtonState()
        {
            if (_ShowAllCheckBox.Checked)
            {
                IObjectContainer documentsContainer = _JalmeZoSession.OpenDetachedObjectsContainer(_AllObjectForDeleteOIDs);
                _DocumentsObjectContainerControl.ObjectContainer = documentsContainer;
            }
            else
            {
                IObjectContainer documentsContainer = _JalmeZoSession.OpenDetachedObjectsContainer(_DocumentOrMessageOIDs.ToArray());
                _DocumentsObjectContainerControl.ObjectContainer = documentsContainer;
            }

           
        }


    }
}
