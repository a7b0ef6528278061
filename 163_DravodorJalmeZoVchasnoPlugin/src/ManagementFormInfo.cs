using System;
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Информация о настройке формы управления поставщиком из плагина Vchasno.
    /// </summary>
    /// <remarks>
    /// Здесь задаётся контекст применения формы, <see cref="ManagementForm"/>, его типы и категории объектов, к которым форма применима, и т п.
    /// </remarks>
    public class ManagementFormInfo : IFormInfoOverride
    {
        #region Constants

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static readonly string UniqueName = "VchasnoMail.ManagementForm";

        #endregion

        #region IFormInfoOverride Members
        /// <summary>
        /// Контекст применения формы: Экземпляр объекта
        /// </summary>
        public FormContext Context
        {
            // The form is shown for a single object instance, not for a list or a category.
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет формы: средний.
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Создать экземпляр формы управления поставщиком из плагина Vchasno.
        /// </summary>
        public IForm CreateInstance()
        {
            return new ManagementForm();
        }

        /// <summary>
        /// Клонировать(создать шаблонный экземпляр) формы управления поставщиком из плагина Vchasno.
        /// </summary>
        public IFormInfo Clone()
        {
            // No template copy is provided; null is returned.
            return null;
        }

        /// <summary>
        /// Иконка формы.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Описание формы управления поставщиком из плагина Vchasno.
        /// </summary>
        public string Description
        {
            get { return Resource.ManagementFormDescription; }
        }

        /// <summary>
        /// Получить список наименований категорий, для которых строятся формы:
        ///     - "JalmeZo.Vchasno.Library"
        /// </summary>
        public string[] CategoryNames
        {
            // The form is offered only for objects of this category.
            get { return new string[] { "JalmeZo.Vchasno.Library" }; }
        }

        /// <summary>
        /// Получить строковое(названия атрибутов) список значений атрибута категории.
        /// </summary>
        /// <param name="categoryName">Наименование категории.</param>
        /// <returns>Список атрибутов.</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Null is returned, so no attribute names are filtered for the category.
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Имя формы.
        /// </summary>
        public string Name
        {
            get { return Resource.ManagementFormName; }
        }

        /// <summary>
        /// Имена форм для их переопределения.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                List<string> Names = new List<string>();
                
                Names.Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryForm.UniqueName);
                Names.Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer.DocumentTypeContainerForm.UniqueName);
                Names.Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder.FolderAccessForm.UniqueName);

                // Names this form by its full path string; it must match the registered unique
                // name of that form exactly.
                Names.Add("JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access");
                return Names.ToArray();
            }
        }
        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Получить список информации о действиях.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // Only the standard property-control actions are listed; the form adds none of its
                // own.
                List<IActionInfo> _ActionInfos = new List<IActionInfo>();
                _ActionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return _ActionInfos.ToArray();
            }
        }

        #endregion
    }
}
