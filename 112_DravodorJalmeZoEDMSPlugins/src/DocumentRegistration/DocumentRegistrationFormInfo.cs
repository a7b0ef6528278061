using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Declaration class of document registration form plugin.
    /// <para id="NlsSummary">Класс объявления плагина формы регистрации документа.</para>
    /// </summary>
    public class DocumentRegistrationFormInfo : IFormInfoOverride
    {
        /// <summary>
        /// No form unique names are listed.
        /// </summary>
        public string[] OverridenFromsUniqueNames { get { return null; } }
        /// <summary>
        /// Extension context.
        /// <para id="NlsSummary">Контекст расширения.</para>
        /// </summary>
        public FormContext Context
        {
            get
            {
                // The form is declared for the edit context.
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Extension priority.
        /// <para id="NlsSummary">Приоритет расширения.</para>
        /// </summary>
        public FormPriority Priority
        {
            get {
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Extension instance class creating function.
        /// <para id="NlsSummary">Фукция создания экземпляра класса реализации расширения.</para>
        /// </summary>
        /// <returns>
        /// Instance
        /// <para id="NlsReturns">экземпляр</para>
        /// </returns>
        public IForm CreateInstance()
        {
            // Each call creates a separate form instance. Its numerator flag starts false until
            // the caller sets it.
            return new DocumentRegistrationForm();
        }

        /// <summary>
        /// Object copying function.
        /// <para id="NlsSummary">Функция копирования объекта.</para>
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Extension icon.
        /// <para id="NlsSummary">Пиктограмма расширения.</para>
        /// </summary>
        public Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Extension unique name.
        /// <para id="NlsSummary">Уникальное имя расширения.</para>
        /// </summary>
        public string UniqueName
        {
            get {
                // This must stay equal to the form's own UniqueName, which is what FormUniqueName
                // returns.
                return DocumentRegistrationForm.UniqueName;
            }
        }

        /// <summary>
        /// Extension name.
        /// <para id="NlsSummary">Имя расширения.</para>
        /// </summary>
        public string Name
        {
            get {
                // Name and Description use the same resource string.
                return Resources.DocumentRegistrationContainerForm_Name;
            }
        }

        /// <summary>
        /// Extension description.
        /// <para id="NlsSummary">Описание расширения.</para>
        /// </summary>
        public string Description
        {
            get {
                return Resources.DocumentRegistrationContainerForm_Name;
            }
        }

        /// <summary>
        /// Extension category names.
        /// <para id="NlsSummary">Названия категорий расширения.</para>
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // The form reads RegistrationRecord attributes from its object, so it is declared
                // for the registration record category.
                return new string[]{"JalmeZo.Business logic.Document registration.Registration record"};
            }
        }

        /// <summary>
        /// Getting extension category attribute names.
        /// <para id="NlsSummary">Получение названий атрибутов категорий расширения.</para>
        /// </summary>
        /// <returns>
        /// Array of attribute names
        /// <para id="NlsReturns">массив названий атрибутов</para>
        /// </returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Getting extension command information.
        /// <para id="NlsSummary">Получение информации о командах расширения.</para>
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new array is built on each call. Only the base properties actions are listed,
                // and ActionPerform only forwards to the base.
                List<IActionInfo> result = new List<IActionInfo>();
                result.AddRange(BasePropertiesControlActions.ActionInfos);

                return result.ToArray();
            }
        }
    }

}
