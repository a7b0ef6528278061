using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport
{
    /// <summary>
    /// Класс ховающий форму для библиотеки Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport
    /// </summary>
    public class ReportApprovalInfo : IFormInfoOverride
    {
        /// <summary>
        /// Создает форму
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            // Every call returns a new control; no instance is shared between openings.
            return new ReportApproval();
        }

        /// <summary>
        /// Возвращает контекст для формы
        /// </summary>
        /// <value>The context.</value>
        public FormContext Context
        {
            get
            {
                // The form is offered in the catalog list context.
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Возвращает приоритет формы
        /// </summary>
        /// <value>The priority.</value>
        public FormPriority Priority
        {
            get
            {
                // Highest priority, so this form is ranked first among forms offered for the same
                // context.
                return FormPriority.High;
            }
        }

        /// <summary>
        /// Клонирует объект
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            // Cloning yields null, so callers get no copy of this descriptor.
            return null;
        }

        /// <summary>
        /// Задает иконку для формы
        /// </summary>
        /// <value>The icon.</value>
        public Image Icon
        {
            get
            {
                return Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control.Resource.form_red;
            }
        }

        #region Глобальный ID формы
        /// <summary>
        /// Задает UniqueName для формы
        /// </summary>
        /// <value>The name of the unique.</value>
        public string UniqueName
        {
            get
            {
                // Shares the control's constant, so the descriptor and the form always report the
                // same unique name.
                return ReportApproval.UniqueName;
            }
        }
        #endregion

        /// <summary>
        /// Задает название формы
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return Resource.FormDisplayCaption;
            }
        }

        /// <summary>
        /// Задает описание для формы
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return Resource.RoutePointExecutorArrangerApprovalReportDescription;
            }
        }

        #region Implementation of ICategoryInfo

        /// <summary>
        /// Задает категорию для формы
        /// </summary>
        /// <value>The names of the category.</value>
        public string[] CategoryNames
        {
            get
            {
                // Single fixed category under which the report is grouped.
                return new string[] { "JalmeZo.EDMS.Reporting.Approval Report" };
            }
        }

        #endregion

        #region Implementation of IExtensionContextInfo

        /// <summary>
        /// Задает список категорий атрибутов
        /// </summary>
        /// <param name="categoryName">Name of the category.</param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are supplied for any category.
            return null;
        }

        #endregion

        #region Implementation of IFormInfoOverride

        /// <summary>
        /// Аттрибут перегрузки формы.
        /// </summary>
        /// <value>The overriden froms unique names.</value>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Null means this form overrides no other form.
                return null;
            }
        }

        #endregion

        #region Implementation of ICommandsInfo

        /// <summary>
        /// Задает список команд из базового класса
        /// </summary>
        /// <value>The command infos.</value>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                // Only the base properties-control actions are exposed; the report adds none of
                // its own.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
        #endregion
    }
}
