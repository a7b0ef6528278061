using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary;


namespace Dravodor.JalmeZo.Request.Plugin.DepartmentRoutes
{
    /// <summary>
    /// Информация о загрузчике формы редактирования подразделения для связи с маршрутами
    /// </summary>
    public class RoutesDepartmentsFormInfo : IFormInfoOverride
    {
        #region Constants 

        /// <summary>
        /// Уникальное имя загрузчика формы
        /// </summary>
        public static readonly string UniqueName = typeof(RoutesDepartmentsForm).FullName;

        #endregion

        #region IExtensionInfo

        /// <summary>
        /// Контекст выполнения
        /// </summary>
        public FormContext Context
        {
            get
            {
                // Shown inside the document card, where it takes the place of the dictionary
                // document form.
                return (FormContext.Inplace);
            }
        }

        /// <summary>
        /// Приоритет загрузчика
        /// </summary>
        public FormPriority Priority
        {
            get
            {
                // Medium priority, between the High and Low used by the other loaders in this
                // add-on.
                return (FormPriority.Normal);
            }
        }

        /// <summary>
        /// Получение экземпляра формы
        /// </summary>  
        public IForm CreateInstance()
        {
            // A new form instance is created for each request for one.
            return (new RoutesDepartmentsForm());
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
        string ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get
            {
                // Explicit implementation: the public static field of the same name holds the
                // value, so the interface member just forwards to it.
                return (UniqueName);
            }
        }

        /// <summary>
        /// Мнемоническое имя загрузчика формы
        /// </summary>
        public string Name
        {
            get
            {
                return (Resources.RoutesDepartmentsFormName);
            }
        }

        /// <summary>
        /// Описание загрузчика формы
        /// </summary>
        public string Description
        {
            get
            {
                return (Resources.RoutesDepartmentsFormDescription);
            }
        }

        /// <summary>
        /// Категории атрибутов
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Category key for this form's attributes; GetCategoryAttributeNames returns null,
                // so the category lists no attribute names.
                return (new string[] { "Dravodor.JalmeZo.Request.Routes departments" });
            }
        }

        /// <summary>
        /// Возвращает перечень имен атрибутов для указанной категории
        /// </summary>
        /// <param name="categoryName">Имя категории атрибутов</param>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Нет имен атрибутов
            return (null);
        }

        /// <summary>
        /// Уникальные имена перегружаемых форм
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Replaces the standard dictionary document form, which gives departments the
                // route-linking editor in its place.
                return (new string[] { DictionaryDocumentForm.UniqueName });
            }
        }

        #endregion
        /// <summary>
        /// The form offers the actions of the dictionary document form it extends.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.DictionaryDocumentFormActions.ActionInfos; }
        }
    }
}
