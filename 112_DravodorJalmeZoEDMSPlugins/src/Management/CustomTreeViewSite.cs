using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    /// <summary>
    /// Представляет текущий объект типа <see cref="CustomTreeViewSite"/>.
    /// </summary>
    internal class CustomTreeViewSite : ITreeViewSite
    {
        /// <summary>
        /// Место отображения дерева объектов.
        /// </summary>
        private readonly ITreeViewSite _TreeViewSite;

        /// <summary>
        /// Инициализирует текущий объект типа <see cref="CustomTreeViewSite"/>.
        /// </summary>
        /// <param name="treeViewSite">Место отображения дерева объектов.</param>
        public CustomTreeViewSite(ITreeViewSite treeViewSite)
        {
            // Every call except NeedToShowAttribute passes straight to this wrapped site.
            _TreeViewSite = treeViewSite;
        }

        /// <summary>
        /// Добавляет к выводу дерева атрибуты указанных категорий и свойства, указанные в <paramref name="visibleTags"/>.
        /// </summary>
        /// <param name="treeNode">Узел, в который нужно добавить атрибуты и в которые нужно раскрыть.</param>
        /// <param name="categoryAttributesToShow">Имена категорий, атрибуты которых нужно отобразить.</param>
        /// <param name="visibleTags">Тэги атрибутов, которые нужно отобразить.</param>
        public void AddTreeViewVisibleData(IBasicTreeNode treeNode, CategoriesNamesCollection categoryAttributesToShow, params TPropertyTag[] visibleTags)
        {
            _TreeViewSite.AddTreeViewVisibleData(treeNode, categoryAttributesToShow, visibleTags);
        }

        /// <summary>
        /// Добавляет к выводу дерева атрибуты категрии узла с копированием атрибутов исходного узла дерева.
        /// </summary>
        /// <param name="treeNode">Узел, в который нужно добавить атрибуты и в которые нужно раскрыть.</param>
        /// <param name="sourceTreeNode">Узел атрибуты которого нужно скопировать.</param>
        public void AddTreeViewVisibleData(IBasicTreeNode treeNode, IBasicTreeNode sourceTreeNode)
        {
            _TreeViewSite.AddTreeViewVisibleData(treeNode, sourceTreeNode);
        }

        /// <summary>
        /// Возвращает коллекцию имен категорий атрибуты которых нужно отобразить в узле дерева объектов.
        /// </summary>
        /// <param name="treeNode">Узел дерева, для которого необходимо получить список имен категорий.</param>
        public CategoriesNamesCollection GetCategoryAttributesToShow(IBasicTreeNode treeNode)
        {
            return _TreeViewSite.GetCategoryAttributesToShow(treeNode);
        }

        /// <summary>
        /// Возвращает значение показывающее необходимо ли добавлять тэг атрибута в список тегов для показа в узле дерева для указанной категории и атрибута схемы объекта.
        /// </summary>
        /// <param name="treeNode">Узел дерева, для которого необходимо получить список имен категорий.</param>
        /// <param name="category">Объект <see cref="ICategoryDescriptionHolder" />, представляющий категорию схемы.</param>
        /// <param name="attributeDescriptionHolder">Объект <see cref="IAttributeDescriptionHolder" />, содержащий описание атрибута схемы.</param>
        public bool NeedToShowAttribute(IBasicTreeNode treeNode, ICategoryDescriptionHolder category, IAttributeDescriptionHolder attributeDescriptionHolder)
        {
            // Storage categories are checked first and keep the wrapped site's full rules; the
            // checks below apply only to other categories.
            if (category.IsOrInheritedFrom(DocumentsLibraryStorage.Category.OID))
            {
                return _TreeViewSite.NeedToShowAttribute(treeNode, category, attributeDescriptionHolder);
            }
            // A library shows only its folder collection, so the tree lists the folder structure
            // and no documents.
            if (category.IsOrInheritedFrom(DocumentsLibrary.Category.OID))
            {
                if (attributeDescriptionHolder.AttributeDescription.Tag.IsEquals(DocumentsLibrary.Attributes.Folders.Tag))
                {
                    return true;
                }
                return false;
            }
            // A folder likewise shows only its child folders, which keeps every level of the tree
            // limited to folders.
            if (category.IsOrInheritedFrom(Folder.Category.OID))
            {
                if (attributeDescriptionHolder.AttributeDescription.Tag.IsEquals(Folder.Attributes.Folders.Tag))
                {
                    return true;
                }
                return false;
            }
            // Attributes of any other category are hidden.
            return false;
        }
    }
}
