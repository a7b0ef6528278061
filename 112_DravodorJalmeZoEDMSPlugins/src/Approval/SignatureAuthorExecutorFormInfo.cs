using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Описание формы отчета об исполнении задачи для электронной подписи
    /// </summary>
    public class SignatureAuthorExecutorFormInfo : IFormInfoOverride
    {
        /// <summary>
        /// Уникальное имя интерфейса
        /// </summary>
        public static readonly string UniqueName = typeof(SignatureAuthorExecutorForm).FullName;
        /// <summary>
        /// "Подписать и сгенерировать PDF"
        /// </summary>
        public const string ACTION_SIGN_AND_GENEARATE_PDF = "Action Sign and Generate PDF";

        #region IFormInfo Members

		/// <summary>
		/// Контекст, в котором может находиться форма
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
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Создать экземпляр формы <see cref="SignatureAuthorExecutorForm"/>
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new SignatureAuthorExecutorForm();
        }

        /// <summary>
        /// Создать копию описания формы
        /// </summary>
        /// <returns>Всегда null</returns>
        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members

		/// <summary>
		/// Иконка формы
		/// </summary>
        public Image Icon
        {
            get { return Resources.image_Signature; }
        } // Icon

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

		/// <summary>
		/// Отображаемое имя формы
		/// </summary>
        public string Name
        {
            get { return Resources.SignatureAutorForm_Text; }
        }

		/// <summary>
		/// Описание формы
		/// </summary>
        public string Description
        {
            get { return Resources.SignatureAutorForm_Description; }
        }

        /// <summary>
        /// Имена категорий формы
        /// </summary>
        public string[] CategoryNames
        {
            // Form attributes are grouped under this single category.
            get { return new string[] { "JalmeZo.EDMS.Approval.Signature" }; } 
        }

        /// <summary>
        /// Построить список имен атрибутов формы для заданной категории <paramref name="categoryName"/>
        /// </summary>
        /// <param name="categoryName">Имя категории, для которой формируется список атрибутов</param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members
		/// <summary>
		/// Список команд формы
		/// </summary>
        public IActionInfo[] ActionInfos 
        {
            get
            {
                List<IActionInfo> infos = new List<IActionInfo>();
                // The base author/executor actions come first, and this form's own action is
                // appended after them.
                infos.AddRange(BaseAuthorExecutorFormActions.ActionInfos);

                /* Генерация отчета, подписание и создание PDF*/
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo pdfAndSign =
                    new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(ACTION_SIGN_AND_GENEARATE_PDF,
                                 Resources.ActionSignAndGenPDFText,
                                 Resources.ActionSignAndGenPDFDescr,
                                 Resources.ImageSignWithPDF,
                                 2,
                                 ToolStripItemDisplayStyle.ImageAndText,
                                 true,
                                 StandardMenuNames.MenuItemFile,
                                 null,
									true,
                                 Shortcut.None,
                                 2);
                infos.Add(pdfAndSign);

                return infos.ToArray(); 
            }
        }
        #endregion

        /// <summary>
        /// С каких форм наследуется форма. Все свойства и команды будут повторяться.
        /// </summary>
        public string[] OverridenFromsUniqueNames 
        {
            // Properties and commands of the execution author/executor form are repeated on this
            // form. This is in addition to the actions listed in ActionInfos.
            get { return new string[] { EDMS.Plugins.Routes.ExecutionAuthorExecutorForm.ExecutionAuthorExecutorFormInfo.UniqueName }; }
        }
    } // SignatureAuthorExecutorFormInfo
}
