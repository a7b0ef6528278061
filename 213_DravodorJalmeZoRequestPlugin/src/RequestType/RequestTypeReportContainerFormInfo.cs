using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.Request.Plugin.RequestType
{
    /// <summary>
    /// Информация о загрузчике формы редактирования контейнера для связи с шаблонами
    /// </summary>
    public class RequestTypeReportContainerFormInfo : IFormInfoOverride
    {
        #region Constants 

        /// <summary>
        /// Уникальное имя загрузчика формы
        /// </summary>
        public static readonly string FormUniqueName = typeof(RequestTypeReportContainerForm).FullName;

        #endregion

        #region IExtensionInfo

        /// <summary>
        /// Уникальные имена перегружаемых форм
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // No other form is overridden here, unlike the card-form loaders that return a
                // list of unique names.
                return null;
            }
        }

        /// <summary>
        /// Контекст выполнения
        /// </summary>
        public FormContext Context
        {
            get
            {
                // Registered for the main form context, not the document card, so it is offered
                // alongside the main window rather than inside a card.
                return (FormContext.InplaceContainer);
            }
        }

        /// <summary>
        /// Приоритет загрузчика
        /// </summary>
        public FormPriority Priority
        {
            get
            {
                // High priority, above the Medium and Low used by the other loaders in this
                // add-on.
                return (FormPriority.High);
            }
        }

        /// <summary>
        /// Получение экземпляра формы
        /// </summary>  
        public IForm CreateInstance()
        {
            // Each call builds a new form, so no state is shared between opened editors.
            return (new RequestTypeReportContainerForm());
        }

        /// <summary>
        /// Создание копии информации формы
        /// </summary>
        /// <returns>Копия информации формы</returns>
        public IFormInfo Clone()
        {
            // Информация формы "неизменяемая"
            return (null);
        }

        /// <summary>
        /// Значок загрузчика формы
        /// </summary>
        public Image Icon
        {
            get
            {
                // Нет значка
                return (null);
            }
        }

        /// <summary>
        /// Уникальное имя загрузчика формы
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Derived from the form's full type name, so renaming or moving the form class
                // changes this key.
                return (FormUniqueName);
            }
        }

        /// <summary>
        /// Мнемоническое имя загрузчика формы
        /// </summary>
        public string Name
        {
            get
            {
                return (Resource.ReportContainerFormName);
            }
        }

        /// <summary>
        /// Описание загрузчика формы
        /// </summary>
        public string Description
        {
            get
            {
                return (Resource.ReportContainerFormDescription);
            }
        }

        /// <summary>
        /// Категории атрибутов
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // The category and attribute strings are matching keys; they must stay in step
                // with the names used where the attributes are defined.
                return (new string[] { "Dravodor.JalmeZo.Request.Request type" });
            }
        }

        /// <summary>
        /// Возвращает перечень имен атрибутов для указанной категории
        /// </summary>
        /// <param name="categoryName">Имя категории атрибутов</param>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Имена атрибутов
            return (new string[] { "Linked templates" });
        }

        #endregion
        /// <summary>
        /// The container form offers the actions of the object container form it extends.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos; }
        }
    }
}
