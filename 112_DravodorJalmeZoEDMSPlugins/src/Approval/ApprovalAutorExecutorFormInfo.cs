using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Информация о форме поручения на согласовании
    /// </summary>
    public class ApprovalAutorExecutorFormInfo : IFormInfoOverride, ICommandsInfo
    {
        #region IFormInfoOverride
        /// <summary>
        /// Сдесь мы указываем форму, которую будем заменять
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Tasks that would open in the execution author/executor form open in this form
            // instead.
            get
            {
                return new string[]
                {
                    Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm.ExecutionAuthorExecutorFormInfo.UniqueName //оригинальная форма, которую требуется заменить
                };
            }
        }
        #endregion

        #region Форма и поддержка обоснованных событий
        /// <summary>
        /// Контекст формы
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }
        /// <summary>
        /// Приоритет формы
        /// </summary>
        public FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }
        /// <summary>
        /// Создание экземпляра формы
        /// </summary>
        /// <returns>Экземпляр формы</returns>
        public IForm CreateInstance()
        {
            return new ApprovalAutorExecutorForm();
        }
        /// <summary>
        /// Клонирование FormInfo
        /// </summary>
        /// <returns>Клон FormInfo</returns>
        public IFormInfo Clone()
        {
            return null;
        }
        /// <summary>
        /// Икобка формы
        /// </summary>
        public Image Icon
        {
           get{return Resources.image_Approval;}
        }
        /// <summary>
        /// Уникальное имя расширения
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            // The unique name is the full type name of ApprovalAutorExecutorForm, the same value
            // the form returns from FormUniqueName. Renaming or moving the form class changes it.
            get { return ApprovalAutorExecutorFormInfo.UniqueName; }
        }
        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        public static readonly string UniqueName = typeof(ApprovalAutorExecutorForm).FullName;
        /// <summary>
        /// Название формы
        /// </summary>
        public string Name
        {
            get { return Resources.ApprovalAutorForm_Text; }
        }
        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            get { return Resources.ApprovalAutorForm_Description; }
        }
        /// <summary>
        /// Категории (типов) для которых работает форма
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // The form applies only to this category name.
                return new string[] { "JalmeZo.EDMS.Approval.Approval" };
            }
        }
        /// <summary>
        /// Так как у нас одна закладка то ее отображению не препятствуем
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName) { return null; }

        #endregion

        #region ICommandsInfo Members
        /// <summary>
        /// Здесь мы указываем actions
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos
                    = new List<IActionInfo>();
                // The actions are those of the base author/executor form. A new array is built on
                // every read, so a caller changing it does not affect later reads.
                actionInfos.AddRange(BaseAuthorExecutorFormActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
