using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    public class ApprovalExecutorFormInfo : IFormInfoOverride
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => ApprovalBaseFormActions.ActionInfos;

        #region Properties implementation
        /// <summary>
        /// Уникальное имя формы, которое переопределяется формой
        /// <seealso cref="IFormInfoOverride"/>
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Listing the execution-point form's unique name makes this approval form replace that
            // form; it depends on ExecutionExecutorFormInfo.UniqueName keeping its current value.
            get { return new string[] { Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionExecutorFormInfo.UniqueName }; }
        }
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
            // Sits 150 above the default application priority, so this form ranks above forms left
            // at the default.
            get { return FormPriority.Normal + 150; }
        }

        /// <summary>
        /// Создает объект формы
        /// <seealso cref="IFormInfo"/>
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new ApprovalExecutorForm();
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
            // Unlike the document and hidden forms, this one supplies an icon from the resources.
            get { return Resources.image_Approval; }
        }

        /// <summary>
        /// Уникальное строковое имя типа формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            // The interface member returns the static readonly UniqueName, so the override target
            // and this identity stay fixed.
            get { return UniqueName; }
        }

        /// <summary>
        /// Имя формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string Name
        {
            get { return Resources.ApprovalExecutorForm_Text; }
        }

        /// <summary>
        /// Описание формы
        /// <seealso cref="IExtensionContextInfo"/>
        /// </summary>
        public string Description
        {
            get { return Resources.ApprovalExecutorForm_Description; }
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
                // This category path places the form under the approval node in the settings tree.
                return new string[] { "JalmeZo.EDMS.Approval.Approval" };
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
            return null;
        }

        #endregion //Properties implementation

        #region Statics fields
        /// <summary>
        /// Уникальное имя типа формы
        /// </summary>
        public static readonly string UniqueName = "ApprovalExecutorForm_000000010CA7CAF77CE44207820BD70FBB1C2F70";

        #endregion //Statics fields
    }
}
