namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
    #region Using

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// Позволяет получить информацию об встраиваемой форме nomenclature.
    /// </summary>
    public class NomenclatureInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region IFormInfo Members

        /// <summary>
        /// Позволяет получить контекст в котором расположена форма, на текущий момент используется только Тип формы Inplace.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Характеризует будет ли отображена данная форма в UI. Данное свойство необходимо для того, что бы определить
        /// необходимость создания объектов вычислений напрямую из IFormInfo.
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Создает объект формы Inplace - <see cref="NomenclatureInplaceForm"/>
        /// </summary>
        /// <returns><see cref="NomenclatureInplaceForm"/></returns>
        public IForm CreateInstance()
        {
            // Each call creates a new, independent form instance; no form is cached or shared.
            return new NomenclatureInplaceForm();
        }

        /// <summary>
        /// Создает клон самого себя.
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            // Callers get null instead of a copy and must check for it before use.
            return null;
        }

        #endregion IFormInfo Members

        #region Visualisation information

        /// <summary>
        /// Иконка расширения
        /// Пока не используется
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        #endregion Visualisation information

        #region Main information

        /// <summary>
        /// Получает уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            // The unique name comes from the form class, so the info object and the form it
            // creates always report the same identifier.
            get { return NomenclatureInplaceForm.UniqueName; }
        }

        /// <summary>
        /// Получает имя формы.
        /// </summary>
        public string Name
        {
            // Name and description come from resources and follow the current UI culture.
            get { return Resources.NomenklatureChooseInplaceFormName; }
        }

        /// <summary>
        /// Получает описание формы.
        /// </summary>
        public string Description
        {
            get { return Resources.NomenklatureChooseInplaceFormDescription; }
        }

        /// <summary>
        /// Получает список имен категорий атрибутов, отображаемых встроенной формой в пользовательском интерфейсе. 
        /// Однако форма может использовать и атрибуты, не отображаемые в пользовательском интерфейсе.
        /// </summary>
        /// <remarks>Пример категории - "JalmeZo.Business logic.Nomenclature.Nomenclature".</remarks>
        public string[] CategoryNames
        {
            // The category name is a literal and must match the category key of the nomenclature
            // attributes exactly; a new array is built on every read, so callers that alter it
            // never touch later reads.
            get { return new[] { "JalmeZo.Business logic.Nomenclature.Nomenclature" }; }
        }

        #endregion

        /// <summary>
        /// Получает массив имен атрибутов из категории категорий атрибутов с указанным именем, отображаемых встроенной формой в пользовательском
        /// интерфейсе. Однако форма может использовать и атрибуты, не отображаемые в пользовательском интерфейсе.
        /// </summary>
        /// <param name="categoryName">Имя категории атрибутов.</param>
        /// <returns>
        /// Массив имен атрибутов из категории категорий атрибутов с указанным именем, отображаемых встроенным
        /// контролом в пользовательском интерфейсе. Однако форма может использовать и атрибуты, не отображаемые 
        /// в пользовательском интерфейсе.
        /// </returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Every category name, known or not, gets null rather than an empty array.
            return null;
        }
        #region ICommandsInfo Members

        /// <summary>
        /// Действия, которые будут отображены в UI
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh list is filled on every read so each caller gets its own array, and
                // changing that array never alters BasePropertiesControlActions.ActionInfos.
                var actionInfos = new List<IActionInfo>();
                // Only the shared property actions are offered; form-specific actions would be
                // appended after this line, which keeps the base actions first.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }

        #endregion ICommandsInfo Members
    }
}
