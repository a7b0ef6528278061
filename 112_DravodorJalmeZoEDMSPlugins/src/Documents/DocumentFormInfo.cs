using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    /// <summary>
    /// Информация о форме "Документ"
    /// </summary>
    class DocumentFormInfo : IFormInfoOverride
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => DocumentFormActions.ActionInfos;

        /// <summary>
        /// Уникальное имя формы, которое переопределяется формой
        /// <seealso cref="IFormInfoOverride"/>
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Naming the in-place document card form here is what makes this form take its
                // place; the array is built anew on every read.
                return new string[] { DocumentCardInplaceForm.UniqueName };
            }
        }

        /// <summary>
        /// Контект, в котором выполняется форма
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет исполнения формы. Чем выше число, тем выше приоритет.
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Создает объект формы
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            // Each call returns a new, independent form object; nothing is cached or shared
            // between callers.
            return new DocumentForm();
        }

        /// <summary>
        /// Клонирует информацию о форме
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            // Clone always returns null, so callers that copy form descriptions receive no copy of
            // this one.
            return null;
        }

        /// <summary>
        /// Иконка формы
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        public Image Icon
        {
            get
            {
                // No icon is supplied; consumers must cope with a null image.
                return null;
            }
        }

        /// <summary>
        /// Уникальное строковое имя типа формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string UniqueName
        {
            get
            {
                // The type name comes from DocumentForm, so the form and its description share one
                // identity.
                return DocumentForm.UniqueName;
            }
        }

        /// <summary>
        /// Имя формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string Name
        {
            get
            {
                return Resources.DocumentFormName;
            }
        }

        /// <summary>
        /// Описание формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string Description
        {
            get
            {
                return Resources.DocumentFormDescription;
            }
        }

        /// <summary>
        /// Категории. Категорями определяется расположение формы в иерархическом древовидном
        /// списке модуля "Настройки"
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string[] CategoryNames
        {
            //не переносим в ресурсы
            get { return new string[] { }; }
        }

        /// <summary>
        /// Атрибуты, принадлежащие категориям
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        /// <param name="categoryName">Имя категории</param>
        /// <returns>Атрибуты, принадлежащие указанной категории</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null rather than an empty array for every category name.
            return null;
        }
    }
}
