using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;


namespace Dravodor.JalmeZo.Request.Plugin
{
    /// <summary>
    /// Информация о загрузчике формы редактирования обращения
    /// </summary>
    public class RequestFormInfo : IFormInfoOverride
    {
        #region Constants 

        /// <summary>
        /// Уникальное имя загрузчика формы
        /// </summary>
        public static readonly string UniqueName = typeof(RequestForm).FullName;

        #endregion

        #region IExtensionInfo

        /// <summary>
        /// Контекст выполнения
        /// </summary>
        public FormContext Context
        {
            get
            {
                // Works in the document card context and replaces the in-place card form listed in
                // OverridenFromsUniqueNames.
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
                // Low priority, the lowest of the loaders in this add-on.
                return (FormPriority.Low);
            }
        }

        /// <summary>
        /// Получение экземпляра формы
        /// </summary>  
        public IForm CreateInstance()
        {
            return (new RequestForm());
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
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                // The unique name is derived from the RequestForm type's full name, so renaming
                // that class changes the key.
                return (UniqueName);
            }
        }

        /// <summary>
        /// Мнемоническое имя загрузчика формы
        /// </summary>
        string IExtensionContextInfo.Name
        {
            get
            {
                // Explicit implementation: Name is reachable only through the interface, not as a
                // public member of this class.
                return (Resources.RequestFormName);
            }
        }

        /// <summary>
        /// Описание загрузчика формы
        /// </summary>
        public string Description
        {
            get
            {
                return (Resources.RequestFormDescription);
            }
        }

        /// <summary>
        /// Категории атрибутов
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                return (new string[] { "Dravodor.JalmeZo.Request.Request" });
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
		/// Yникальные имена перегружаемых форм
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Overriding the in-place document card form makes requests open in RequestForm
				// instead.
				return (new string[] { DocumentCardInplaceForm.UniqueName });
			}
		}

        #endregion
        /// <summary>
        /// The card form offers the actions of the properties control it extends.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos; }
        }
    }
}
