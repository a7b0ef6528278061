using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

using JalmeZoview = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Describes the hidden registration-record form; unlike the other descriptions here, it
    /// overrides no other form.
    /// </summary>
    public class HiddenRegistrationFormInfo : IFormInfo
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => null;

        /// <summary>
        /// Уникальное имя типа формы
        /// </summary>
        public static string UniqueName = typeof(HiddenRegistrationForm).FullName;

        /// <summary>
        /// Контекст, в котором выполняется форма
        /// </summary>
        public FormContext Context
        {
            get
            {
                return FormContext.Hidden | FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет исполнения формы. Чем выше число, тем выше приоритет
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
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new HiddenRegistrationForm();
        }

        /// <summary>
        /// Клонирует информацию о форме
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка формы
        /// </summary>
        public Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Уникальное строковое имя типа формы
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                // The explicit interface implementation returns the static field, so both access
                // paths yield the same value.
                return UniqueName;
            }
        }

        /// <summary>
        /// Имя формы
        /// </summary>
        public string Name
        {
            get
            {
                return Properties.Resources.HidenFormName;
            }
        }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            get
            {
                // Description reuses the name resource, so the description and the name are the
                // same text.
                return Properties.Resources.HidenFormName;
            }
        }

        /// <summary>
        /// Категории. Категорями определяется
        /// расположение формы в иерархическом древовидном списке модуля "Настройки"
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // This category path places the form under the registration-record node in the
                // settings tree.
                return new string[] 
                {
                    "JalmeZo.Business logic.Document registration.Registration record"
                };
            }
        }

        /// <summary>
        /// Атрибуты, принадлежащие категориям
        /// </summary>
        /// <param name="categoryName">Имя категории</param>
        /// <returns>Атрибуты, принадлежащие указанной категории</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns a one-element array holding null for any category name.
            string[] arr = new string[1];
            return arr;
        }
    }
}
