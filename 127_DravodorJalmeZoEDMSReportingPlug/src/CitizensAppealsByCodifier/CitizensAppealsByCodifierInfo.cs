using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizensAppealsByCodifier
{
    /// <summary>
    /// Информация о типовой форме
    /// </summary>
    public class CitizensAppealsByCodifierInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// Контекст расширения
        /// </summary>
        public FormContext Context
        {
            get
            {
                // The form is offered in the OOP context with neutral priority.
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет расширения
        /// </summary>
        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Получить экземпляр формы
        /// </summary>
        public IForm CreateInstance()
        {
            return new CitizensAppealsByCodifier();
        }

        /// <summary>
        /// Получить копию информации о типовой форме
        /// </summary>
        public IFormInfo Clone()
        {
            // No copy is provided. Callers receive null.
            return null;
        }

        /// <summary>
        /// Получить пиктограмму формы
        /// </summary>
        public Image Icon
        {
            get 
			{
				return null;
			}
        }

        /// <summary>
        /// Получить уникальное имя формы
        /// </summary>
        public string UniqueName
        {
            get
            {
                // The full type name of the form class keeps the unique name tied to that class.
                return typeof(CitizensAppealsByCodifier).FullName;
            }
        }

        /// <summary>
        /// Наименование формы
        /// </summary>
        public string Name
        {
            get
            {
            	// Name and Description both return the same resource string.
            	return Resource.Description;
            }
        }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            get
            {
            	return Resource.Description;
            }
        }

        /// <summary>
        /// Получить список имен категорий для типа объекта
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
            	// The form is shown only for this one category name, which must match the category
            	// of the object type exactly.
            	return new string[] { @"JalmeZo.EDMS.Reporting.Citizens appeals by codifier" };
            }
        }

        /// <summary>
        /// Получить список атрибутов категории по категории для типа объекта
        /// </summary>
        /// <param name="categoryName"> Имя категории показа формы в области просмотра </param>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Получить набор информации, описывающей действия
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new array is built on each call, so callers may change it without affecting
                // the shared base action set.
                List<IActionInfo> ai = new List<IActionInfo>();
                ai.AddRange(BaseReport2Actions.ActionInfos);
                return ai.ToArray();
            }
        }
	}
}
