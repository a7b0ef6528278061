/*
 * A modal chooser that builds an address string from the global address book tree. The constructor
 * opens the global address book object as the tree root. It also registers a filter that keeps
 * only nodes at levels C, ADMD, PRMD, ORG or OU whose unique names the route list helper accepts
 * for that level. Selecting a node stores it and refreshes the label. Address walks from that node
 * up through its parents, adding each unique name at its level to a builder. CreateNewItem opens a
 * form under the selected node, reloads that level's list and tries to reselect the new object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;
using Dravodor.FUIS;
using Dravodor.JalmeZo.GalviNor.Plugin;
using Dravodor.JalmeZo.VelveLin.Address.Converters;
using Dravodor.GalviNor.Provider;
using ApplicationServerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
    public class SelectGalviNorAddressDialog : ChooseObjectDialog
    {
        /// <summary>
        /// These category and attribute names are requested for both the address book and folder
        /// categories when the root is appended to the tree.
        /// </summary>
        const string _HierarchyAttributeName = "Folders";
        const string _DisplayNameAttributeName = "Display name";
        const string _AddressBookCategoryName = "JalmeZo.Messaging.Transports.GalviNor.Address book";
        const string _AddressBookFolderCategoryName = "JalmeZo.Messaging.Transports.GalviNor.Address book.Folder";
        ObjectLevelHelper _ObjectLevelHelper = new ObjectLevelHelper();


        /// <summary>
        /// Root holder opened in the constructor; released in Dispose only when disposing is true
        /// and components is non-null.
        /// </summary>
        private IObjectHolder _GalviNorAddressBookDictionaryHolder;

        private IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Shared by the node filter and CreateNewItem; its per-level lists decide which unique
        /// names the tree may show.
        /// </summary>
        private RoutListHelper _RoutListHelper;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="session">сессия JalmeZo</param>
        public SelectGalviNorAddressDialog(IJalmeZoSession session): base()
        {
            InitializeComponent();

            _JalmeZoSession = session;
            _RoutListHelper = new RoutListHelper(_JalmeZoSession);

            ButtonCreateNew.Visible = true;

            this.Text = Resource.СhoiceOfGalviNorAddressPrefix;
            
            // No node is selected yet, so Address is empty here and the label shows the prefix
            // formatted with an empty string.
            _RefreshLabel();

            // Subscribed before the root is appended, so nodes the tree adds from then on pass
            // through the filter.
            ObjectTree.BeforeObjectTreeNodeAdd += new FUIS.ControlsGrid.Interface.CancelEventValueHandler(ObjectTree_BeforeObjectTreeNodeAdd);

            // Корневой список глобальных адресов
            CategoriesNamesCollection categoriesNamesCollection = new CategoriesNamesCollection();

            // Both categories get the same two attributes: the hierarchy attribute used for
            // children and the display name.
            AttributeNamesCollection addressBookNode = categoriesNamesCollection.Add(_AddressBookCategoryName);
            addressBookNode.Add(_HierarchyAttributeName);
            addressBookNode.Add(_DisplayNameAttributeName);

            AttributeNamesCollection addressBookFolderNode = categoriesNamesCollection.Add(_AddressBookFolderCategoryName);
            addressBookFolderNode.Add(_HierarchyAttributeName);
            addressBookFolderNode.Add(_DisplayNameAttributeName);

            _GalviNorAddressBookDictionaryHolder = session.OpenObject(GlobalAddressBook.Objects.GlobalAddressBookOID);
            _GalviNorAddressBookDictionaryHolder.SetRoot();

            ObjectTree.AppendRootObject(_GalviNorAddressBookDictionaryHolder, categoriesNamesCollection);

            // The dialog icon is set only when the root has a category; otherwise the default form
            // icon stays.
            if (_GalviNorAddressBookDictionaryHolder.Category != null)
            {
                int imageIndex = IconManager.GetIconIndex(_GalviNorAddressBookDictionaryHolder.Session, _GalviNorAddressBookDictionaryHolder.Category, IconManager.IconTypes.CategoryObject);
                base.Icon = IconManager.GetIcon(imageIndex);
            }

        }

        private void _RefreshLabel()
        {
            Label = string.Format(Resource.SelectedPrefix, Address);
        }

       /// <summary>
       /// Written only in ObjectTree_AfterSelect; the public setter moves the tree selection
       /// instead of writing this field directly.
       /// </summary>
       IObjectHolder _SelectedGalviNorNode;

        /// <summary>
        /// Выбранный адрес. Возвращает <see cref="IObjectHolder"/>. Если не выбран - null.
        /// </summary>
        public IObjectHolder SelectedGalviNorNode
        {
            get { return _SelectedGalviNorNode; }
            set
            {
                // A null value is ignored, so the selection cannot be cleared through this
                // property.
                if (value != null)
                {
                    ObjectTree.SelectedObject = value;
                }
            }
        }


        protected override void ObjectTree_AfterSelect(object sender, EventArgs e)
        {
            base.ObjectTree_AfterSelect(sender, e);

            // Stored before the label refresh because Address reads SelectedGalviNorNode.
            _SelectedGalviNorNode = ObjectTree.SelectedObject;
            _RefreshLabel();
        }

        private void ObjectTree_BeforeObjectTreeNodeAdd(object sender, FUIS.ControlsGrid.Interface.CancelEventValueArgs e)
        {
            IObjectHolder node = e.Value as IObjectHolder;
            // Values that are not object holders are dropped, as is everything when no helper
            // exists.
            if(node == null ||_RoutListHelper == null)
            {
                e.Cancel = true;
                return;
            }

            RouteLevel objectLevel = _ObjectLevelHelper.GetObjectLevel(node);
            
            // дальше проверим списки и ячейки
            if (
                node[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName].Exists == false
                )
            {
                // Nodes without a unique name are dropped because addresses are built from unique
                // names.
                e.Cancel = true;
                return;
            }
            string uniqueName = node[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName].StringValue;

            switch (objectLevel) 
            {
                case RouteLevel.C:
                case RouteLevel.ADMD:
                case RouteLevel.PRMD:
                case RouteLevel.ORG:
                case RouteLevel.OU:
                    // For example, an ORG node is kept only when the helper lists its unique name
                    // as an ORG; otherwise the add is cancelled.
                    if (_RoutListHelper.IsLevel(uniqueName, objectLevel))
                    {
                        return;
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }

                // Unknown levels and any other level value fall here and are never shown.
                default:
                    // соедениения или неизвестных объекты скидываем
                    e.Cancel = true;
                    return;
            }
        }

        /// <summary>
        /// Выбранный адрес. Возвращает строку с адресом GalviNor. Если не выбран - пустая строка.
        /// </summary>
        public string Address
        {
            get
            {
                // An empty string here is what disables the OK button in UpdateButtonsState.
                if (SelectedGalviNorNode == null)
                {
                    return string.Empty;
                }

                // The builder starts empty and is filled from the selected node upward; for a
                // selected OU under an ORG, the OU name is added first, then the ORG name, and so
                // on up the parents.
                GalviNorAddressBuilder galviNorAddressBuilder = new GalviNorAddressBuilder(string.Empty);
                return _RecurciveGetGalviNorAddressFromObectHolder(galviNorAddressBuilder, SelectedGalviNorNode).FullAddress;
            }
        }

        /// <summary>
        /// Имя по-умолчанию для создаваемых объектов
        /// </summary>
        public string DefaultCreateName
        {
            get;
            set;
        }

        /// <summary>
        /// Строка пути до корневого объекта
        /// </summary>
        public string SelectionLocationString
        {
            set
            {
                // A null or empty location is ignored, leaving the current selection unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                ObjectTree.SelectionLocationString = value;
            }

            get
            {
                // The tree's location string is returned converted to its generic form.
                return LocationStringUtility.ConvertToGeneric(ObjectTree.SelectionLocationString);
            }
        }

        /// <summary>
        /// Recursion ends at the first node whose level is Unknown or that lacks a unique name,
        /// returning the builder filled so far.
        /// </summary>
        private GalviNorAddressBuilder _RecurciveGetGalviNorAddressFromObectHolder(GalviNorAddressBuilder galviNorAddressBuilder, IObjectHolder objectHolder)
        {
            RouteLevel objectLevel = _ObjectLevelHelper.GetObjectLevel(objectHolder);

            if (objectLevel == RouteLevel.Unknown || objectHolder[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName].Exists == false)
            {
                return galviNorAddressBuilder;
            }
            string uniqueName = objectHolder[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName].StringValue;

            galviNorAddressBuilder.AddToLevel(uniqueName, objectLevel);

            return _RecurciveGetGalviNorAddressFromObectHolder(galviNorAddressBuilder, objectHolder.Parent);
        }


        /// <summary>
        /// Метод, вызываемый для создания нового объекта в дереве.
        /// </summary>
        protected override void CreateNewItem()
        {
            // A new object is created only under a selected node, inside that node's hierarchy
            // attribute.
            if (SelectedGalviNorNode == null)
            {
                return;
            }

            using (new SystemWaitCursor())
            {
                IFormManager formManager = SelectedGalviNorNode.Session.ViewSite.CreateFormManager();
                IObjectHolder newObject;
                IWindowForm windowForm = formManager.CreateNewForm(
                   SelectedGalviNorNode,
                    SelectedGalviNorNode.Category[_HierarchyAttributeName],
                    null,
                    this,
                    false,
                    out newObject);

                // A null form means nothing was created, so no reload or reselection happens.
                if (windowForm == null)
                {
                    return;
                }

                // запомним OID только что созданного объекта для восстановления выбора в объекте
                DS.OID newObjectOID = newObject.Id;
                // The level is read before the form is shown so the matching list can be reloaded
                // afterwards.
                RouteLevel objectLevel = _ObjectLevelHelper.GetObjectLevel(newObject);

                // проставимся имя тут же, чтобы токо можно было любую его меняьть
                newObject[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = DefaultCreateName;

                // Blocks until the user closes the creation form.
                windowForm.ShowModal();

                // The level's list is reloaded so the filter can accept the new object's unique
                // name.
                _RoutListHelper.ReloadLevel(objectLevel);

                // Refreshing the selected node re-adds its children, which pass through the filter
                // again with the reloaded list.
                ObjectTree.SelectedNode.Refresh();

                //Установка выбранного адреса
                string newLocationString = ObjectTree.SelectionLocationString;

                // The new object's path is the current selection's path, a fixed segment, and the
                // new OID converted to a string.
                newLocationString = newLocationString + "/0x360E1F00/" + ApplicationServerOID.ToString(newObjectOID);


                // Any exception from reselecting the new object is swallowed and the method ends
                // normally.
                try
                {
                    this.SelectionLocationString = newLocationString;
                }
                catch
                {
                }
            }
        }

        protected override void UpdateButtonsState()
        {

            base.UpdateButtonsState();
            // OK is enabled only when Address yields a non-empty string, which requires a selected
            // node.
            _OKButton.Enabled = !string.IsNullOrEmpty(Address);
        }

        protected override void OnClosed(EventArgs e)
        {
            // The tree is cleared before the base close handling runs.
            ObjectTree.Clear();
            base.OnClosed(e);
        }

        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The root holder is set to null after disposal so a later Dispose call does not
                // release it twice.
                if (_GalviNorAddressBookDictionaryHolder != null)
                {
                    _GalviNorAddressBookDictionaryHolder.Dispose();
                    _GalviNorAddressBookDictionaryHolder = null;

                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private IContainer components = null;

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "SelectGalviNorAddressDialog";
        }

        #endregion
    }
}
