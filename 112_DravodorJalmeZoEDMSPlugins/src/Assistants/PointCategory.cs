using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Assistants
{
    /// <summary>
    /// Структура данных описывает категорию
    /// </summary>
    public class PointCategory
    {
        /// <summary>
        /// Хранит старое состояние категории (true или false)
        /// </summary>
        public bool OldState = false;
        /// <summary>
        /// Хранит новое состояние категории (true или false)
        /// </summary>
        public bool State;
        /// <summary>
        /// Содержит в себе информацию о категории
        /// </summary>
        private CategoryDescription _CategoryDescr;
        /// <summary>
        /// Содержит имя категории
        /// </summary>
        public string DisplayName
        {
            get { return _CategoryDescr.DisplayName; }
        }
        /// <summary>
        /// Содержит в себе OID категории 
        /// </summary>
        public DS.OID OID
        {
            get { return _CategoryDescr.CategoryOID; }
        }
        /// <summary>
        /// Свойство возвращает успешность проверки состояния категории
        /// </summary>
        public bool Сhange
        {
            get
            {
                // True while the check box differs from the state last loaded or saved; toggling
                // twice makes it false again.
                if (State != OldState)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="categoryDescr">Ссылка на описание категории</param>
        public PointCategory(CategoryDescription categoryDescr)
        {
            _CategoryDescr = categoryDescr;

            // A category counts as enabled when the AssistPoint category is among its parents.
            // Repeated parent entries give the same result.
            foreach (DS.OID parentCategoryOID in _CategoryDescr.ParentCategoryOIDs)
            {
                if (DS.OIDExtensions.IsEquals(parentCategoryOID, AssistPoint.Category.ID))
                {
                    // Both fields start equal, so a freshly built object is never changed and the
                    // form opens clean. Without a match both stay false.
                    OldState = State = true;
                }
            }
        }
    }
}
