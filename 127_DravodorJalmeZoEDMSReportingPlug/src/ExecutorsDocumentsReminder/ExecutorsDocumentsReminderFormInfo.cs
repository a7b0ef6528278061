using System;
using System.Collections.Generic;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Microsoft.Reporting.WinForms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsDocumentsReminder
{
    /// <summary>
    /// Registers the reminder form in the indicators context, with the shared executor-report
    /// toolbar actions.
    /// </summary>
    public class ExecutorsDocumentsReminderFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
    {
        #region IExtensionContextInfo Members

        /// <summary>
        /// Возвращает тип контекста.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        #endregion

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new ExecutorsDocumentsReminderForm();
        }

        public IFormInfo Clone()
        {
            // No clone is provided; callers receive null.
            return null;
        }

        /// <summary>
        /// Возвращает изображение, ассоциированное с формой.
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Возвращает уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            get { return typeof(ExecutorsDocumentsReminderForm).FullName; }
        }

        /// <summary>
        /// Возвращает наименование формы.
        /// Данное наименование отображается в списке форм.
        /// </summary>
        public string Name
        {
            // The name and the description come from the same resource string.
            get { return Resource.ExecutorsDocumentsReminderForm_Name; }
        }

        /// <summary>
        /// Возвращает описание формы.
        /// </summary>
        public string Description
        {
            get { return Resource.ExecutorsDocumentsReminderForm_Name; }
        }

        /// <summary>
        /// Возвращает список имен категорий атрибутов, значения которых
        /// данное расширение предоставляет внешней подсистеме.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new String[] { ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountReminder.Category.Name }; }
        }

        /// <summary>
        ///  Возвращает имена атрибутов, соответствующие запрошенной
        ///  категории атрибутов.
        /// </summary>
        /// <param name="categoryName">Имя категории.</param>
        /// <returns>Имена атрибутов.</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are provided for any category.
            return null;
        }

        public string URL
        {
            // The help reference is a fixed 40-character identifier.
            get { return "00000004E47C03C9474D497FBD79DCB09090A025"; }
        }

        /// <summary>
        /// Возвращает описания действий, для вызова которых
        /// на панели инструментов будут создаваться кнопки.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> plugInActionsInfos = new List<IActionInfo>();
                // Returns a new array on each call, so callers may change it without affecting
                // other callers.
                plugInActionsInfos.AddRange(BaseExecutorsReportFormActions.ActionInfos);
                return plugInActionsInfos.ToArray();
            }
        }
    }
}
