using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
    /// <summary>
    /// Реализует интерфейс IFormInfo, описывающий форму "Точка исполнения" 
    /// <seealso cref="IFormInfo"/>
    /// </summary>
    public class ExecutionExecutorFormInfo : IFormInfo
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalBaseFormActions.ActionInfos;

        #region Properties implementation

        /// <summary>
        /// Контекст, в котором выполняется форма
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет исполнения формы. Чем выше число, тем выше приоритет
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        public FormPriority Priority
        {
            // Uses the priority level for forms specialized for object classes, not the default
            // application level the other descriptions use.
            get { return FormPriority.High; }
        }

        /// <summary>
        /// Создает объект формы
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new ExecutionExecutorForm();
        }

        /// <summary>
        /// Клонирует информацию о форме
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка формы
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        public Image Icon
        {
            get { return Resources.image_PointExecution; }
        }

        /// <summary>
        /// Уникальное строковое имя типа формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            // Resolves to the static UniqueName below, which ApprovalExecutorFormInfo also lists
            // as the form it overrides.
            get { return UniqueName; }
        }

        /// <summary>
        /// Имя формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string Name
        {
            get { return Resources.ExecutionExecutorForm_Text; }
        }

        /// <summary>
        /// Описание формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string Description
        {
            get { return Resources.ExecutionExecutorForm_Description; }
        }

        /// <summary>
        /// Категории. Категорями определяется
        /// расположение формы в иерархическом древовидном списке модуля "Настройки"
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // This category path places the form under the route execution-point node in the
                // settings tree.
                return new string[] { "JalmeZo.EDMS.Routes.Execution point" };
            }
        }

        /// <summary>
        /// Атрибуты, принадлежащие категориям
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        /// <param name="categoryName">Имя категории</param>
        /// <returns>Атрибуты, принадлежащие указанной категории</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category, so no attributes are grouped under the category
            // above.
            return null;
        }
        #endregion //Properties implementation

        #region Statics fields
        /// <summary>
        /// Уникальное имя типа формы
        /// </summary>
        public static readonly string UniqueName = "ExecutionExecutorForm_00000000B85A925FC2AE4FEF9A8CC739A8A265E6";
        #endregion //Statics fields
    }
}
