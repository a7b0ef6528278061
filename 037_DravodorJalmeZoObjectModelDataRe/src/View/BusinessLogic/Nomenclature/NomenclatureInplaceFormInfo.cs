using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature
{
    /// <summary>
    /// Описание формы выбора значения номенклатуры.
    /// </summary>
    public class NomenclatureInplaceFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public NomenclatureInplaceFormInfo()
        {
        }

        /// <summary>
        /// OverridenFromsUniqueNames Not supported.
        /// </summary>
        /// <value></value>
        public string[] OverridenFromsUniqueNames
        {
            // Null, not an empty array; callers must check for null before iterating.
            get{ return null; }
        }

        /// <summary>
        /// Контекст формы.
        /// </summary>
        /// <value></value>
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет.
        /// </summary>
        /// <value></value>
        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Создать экземпляр формы.
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            // Each call builds a new form, so no form instance is shared between callers.
            return new NomenclatureInplaceForm();
        }

        /// <summary>
        /// Клонирование не поддерживается.
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            // Always null, so callers of Clone get no copy and must handle a null result.
            return null;
        }

        /// <summary>
        /// Иконка.
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Уникальное имя.
        /// </summary>
        public string UniqueName
        {
            // Taken from the form class, so the registration and the form always agree on one
            // name.
            get { return NomenclatureInplaceForm.UniqueName; }
        }

        /// <summary>
        /// Локализованное имя.
        /// </summary>
        public string Name
        {
            get { return Resource.NomenklatureChooseInplaceFormName; }
        }

        /// <summary>
        /// Описание.
        /// </summary>
        public string Description
        {
            get { return Resource.NomenklatureChooseInplaceFormDescription; }
        }

        /// <summary>
        /// Категории, для которых предназначена форма.
        /// </summary>
        public string[] CategoryNames
        {
            // Must match the category name exactly. A new array is built on every call, so
            // changing it affects no other caller.
            get { return new string[] { "JalmeZo.Business logic.Nomenclature.Nomenclature" }; }
        }

        /// <summary>
        /// Получить имена атрибутов категории.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Null for every category, including the one listed in CategoryNames.
            return null;
        }

        /// <summary>
        /// Действия формы: стандартные действия формы свойств.
        /// </summary>
        public Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return BasePropertiesControlActions.ActionInfos; }
        }
    }
}
