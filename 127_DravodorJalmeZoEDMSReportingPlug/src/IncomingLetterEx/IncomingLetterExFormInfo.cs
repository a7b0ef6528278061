using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.IncomingLetterEx
{
    /// <summary>
    /// Класс для описания информации о плагине формы
    /// </summary>
    public class IncomingLetterExFormInfo : IFormInfoOverride
    {
        /// <summary>
        /// Переопределенная информация
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get { return null; }
        }

        /// <summary>
        /// Контекст
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace | FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        ///  Создать инстанц формы
        /// </summary>
        /// <returns>Инстанц формы</returns>
        public IForm CreateInstance()
        {
            return new IncomingLetterExForm();
        }

        /// <summary>
        /// Клонировать объект
        /// </summary>
        /// <returns>Нулевой объект</returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Уникальное имя
        /// </summary>
        public string UniqueName
        {
            get
            {
                return IncomingLetterExForm.UniqueName;
            }
        }

        /// <summary>
        /// Имя
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.IncomingLetterExFormName;
            }
        }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get
            {
                return Resource.IncomingLetterExFormName;
            }
        }

        /// <summary>
        /// Имя категории
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                return new string[]
                {
                    "JalmeZo.EDMS.Reporting.IncomingLetter.Execution extended"
                };
            }
        }

        /// <summary>
        /// Имена аттрибутов
        /// </summary>
        /// <param name="categoryName">Имя категории</param>
        /// <returns>Имена</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Список доступных действий
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> vList = new List<IActionInfo>();
                vList.AddRange(BasePropertiesControlActions.ActionInfos);
                return vList.ToArray();
            }
        }
    }
}
