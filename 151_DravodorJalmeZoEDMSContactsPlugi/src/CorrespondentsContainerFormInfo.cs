using System;
using System.Collections.Generic;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.Document;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    /// <summary>
    /// Информация о специализированной форме контейнера корреспондентов.
    /// </summary>
    public class CorrespondentsContainerFormInfo : IFormInfoOverride, IFormInfoContainerTag
    {
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static String UniqueName = typeof(CorrespondentsContainerForm).FullName;       
                        
        /// <summary>
        /// Тэг свойства атрибута, для которого данная форма используется в качестве формы контейнера.
        /// </summary>
        public TPropertyTag ContainerTag
        {            
            // The form is offered as the container form for this Documents attribute tag.
            get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag; }
        }

        /// <summary>
        /// Контекст поиска формы.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        /// <summary>
        /// Уровень приоритетности формы.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }

        /// <summary>
        /// Создание формы с штатным уникальным именем, переопределяемой информацией и т.д.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new CorrespondentsContainerForm();
        }

        /// <summary>
        /// Создание класса FormInfo
        /// </summary>
        /// <returns></returns>
		public IFormInfo Clone() 
		{
		    // Returns null on every call rather than a copy of this object.
		    return null;
		}

		/// <summary>
		/// Иконка формы.
		/// </summary>
    	System.Drawing.Image IExtensionContextInfo.Icon
		{
			get { return Resource.users3; }
		}

        /// <summary>
        /// Условный код формы.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            // Explicit implementation that returns the static field, so the form's name and its
            // registration key are always the same.
            get { return UniqueName; }
        }

        /// <summary>
		/// Имя класса.
		/// </summary>
		string IExtensionContextInfo.Name
		{
            get { return Resource.Name; }
		}

        /// <summary>
        /// Описание формы для редактирования справочников контрагентов.
        /// </summary>
        string IExtensionContextInfo.Description
		{
            get { return Resource.Name; }
		}

        /// <summary>
        /// Категории объекта, для которых данная форма неким образом выступает в роли формы класса.
        /// </summary>
        string[] IExtensionContextInfo.CategoryNames
        {
            get
            {
                // Limits the form to the correspondent dictionary category.
                // GetCategoryAttributeNames narrows it further to that category's Documents
                // attribute.
                return new string[] {"JalmeZo.Business logic.Korrespondent dictionary"}; 
						}
        }

        /// <summary>
        /// Имена атрибутов в категориях, для которых данная форма неким образом выступает в роли формы класса.
        /// </summary>
        /// <param name="categoryName">Условное имя категории, для которой определяется набор имен атрибутов.</param>
        /// <returns>Набор имен атрибутов.</returns>
		string[] IExtensionContextInfo.GetCategoryAttributeNames(string categoryName)
        {
            // Returns the same single attribute name whatever category name is passed.
            return new string[] { "Documents" };            
        }

        /// <summary>
        /// Полные условные имена форм, функциональность которых данная форма расширяет или заменяет.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Replaces DictionaryDocumentsContainerForm, so correspondent dictionaries open this
            // form instead.
            get { return new string[] { DictionaryDocumentsContainerForm.UniqueName }; }
        }

        /// <summary>
        /// Набор команд (кроме вызова форм), входящих в состав формы.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> ls = new List<IActionInfo>();
                // The standard container actions come first, and the write e-mail command is
                // appended after them.
                ls.AddRange(ObjectContainerInplaceFormActions.ActionInfos);
    
                // Добавление объекта actionInfo
                ActionInfo actionWriteEmail =
                    new ActionInfo(
                    CorrespondentsContainerForm.ActiomWriteEmailName,  // unique name
                    Resource.SendEmail,  // menu item hint
                    Resource.SendEmailDescription,  // short hint
                    Resource.image_MailNew,  // menu item icon
                    3,  // menu item icon id in image list
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile
                    );

                ls.Add(actionWriteEmail);
                
                return ls.ToArray();
            }
        }
    }
}
