using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    /// <summary>
    /// Информация о задачах, отображаемых для фактического лица/роли в 
    /// случае, когда маршрут был запущен от имени представляемого лица/роли.
    /// </summary>
    internal class TaskType
    {
        /// <summary>
        /// Менеджер категорий.
        /// </summary>
        readonly IManager _CategoriesManager;

        /// <summary>
        /// Имя категории.
        /// </summary>
        readonly string _Name;

        /// <summary>
        /// ID категории задачи
        /// </summary>
        public DS.OID CategoryID { get; private set; }

        /// <summary>
        /// Начальное значение "опции", разрешающей сохранять информацию о выполнении задания от имени фактического лица.
        /// </summary>
        bool _StoreActingUserEnabledInitial;

        /// <summary>
        /// Опция, разрешающая сохранять информацию о выполнении задания от имени фактического лица.
        /// </summary>
        public bool StoreActingUserEnabled { get; set; }

        /// <summary>
        /// Создаем объект.
        /// </summary>
        public TaskType(IManager categoriesManager, string name, DS.OID categoryID,
            bool storeActingUserEnabled)
        {
            if (categoriesManager == null)
                throw new ArgumentNullException("categoriesManager");
            // The name is required because ToString returns it as the list text.
            if (name == null)
                throw new ArgumentNullException("name");

            _CategoriesManager = categoriesManager;
            _Name = name;
            CategoryID = categoryID;
            // Current and initial values start equal, so a fresh object has nothing to apply.
            StoreActingUserEnabled = _StoreActingUserEnabledInitial = storeActingUserEnabled;
        }

        /// <summary>
        /// Отображает данные объекта.
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }

        /// <summary>
        /// Сохранение установленного значения в классификаторе категорий.
        /// </summary>
        public void ApplyChanges()
        {
            // An unchanged flag makes no server call.
            if (StoreActingUserEnabled == _StoreActingUserEnabledInitial)
                return;
            // The flag is stored as category membership: enabling adds
            // PointWithActingInformation.Category as a parent of the task category, disabling
            // removes it.
            if (StoreActingUserEnabled)
                _CategoriesManager.AppendParentCategories(CategoryID,
                    new DS.OID[] { PointWithActingInformation.Category.ID });
            else
                _CategoriesManager.RemoveParentCategories(CategoryID,
                    new DS.OID[] { PointWithActingInformation.Category.ID });
            // The baseline moves only after the server call returns, so if that call throws, the
            // change stays pending and ApplyChanges can be called again.
            _StoreActingUserEnabledInitial = StoreActingUserEnabled;
        }

        /// <summary>
        /// Загружаем задания.
        /// </summary>
        internal static TaskType[] Load(IManager categoriesServerManager, DS.OID[] categoriesIDs)
        {
            // Null or empty input throws rather than yielding an empty array.
            if (categoriesIDs == null || categoriesIDs.Length == 0)
                throw new ArgumentException("categoriesIDs null or empty", "categoriesIDs");
            List<TaskType> result = new List<TaskType>();
            CategoryDescription[] categories = categoriesServerManager.GetCategoryDescriptions(categoriesIDs,
                CategoryDescription.Fields.DisplayName, AttributeDescription.Fields.None, true);
            // Descriptions are read by position, so they must come back in the order of
            // categoriesIDs; null entries are skipped and produce no TaskType.
            for (int i = 0; i < categoriesIDs.Length; i++)
            {
                CategoryDescription category = categories[i];
                if (category == null)
                    continue;
                DS.OID categoryID = category.CategoryOID;
                // Inherited membership also counts as enabled, not only a direct parent link.
                bool actingUserEnabled = categoriesServerManager.IsOrInheritedFrom(categoryID,
                    PointWithActingInformation.Category.ID);
                TaskType tt = new TaskType(categoriesServerManager, category.DisplayName,
                    categoryID, actingUserEnabled);
                result.Add(tt);
            }
            return result.ToArray();
        }
    }
}
