using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.EDMS.Plugins.LinkedDocuments
{
    /// <summary>
    /// Linked documents form info.
    /// </summary>
    public class LinkedDocumentsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
	{
        #region Static members fields

        /// <summary>
        /// Уникальное имя компонента выполняющего расширение.
        /// </summary>
        public static string UniqueName = typeof(LinkedDocumentsForm).FullName;
        
        #endregion

        #region IFormInfo members

        /// <summary>
        /// Контекст вызова формы.
        /// </summary>
        FormContext IFormInfo.Context
        {
            get { return FormContext.InplaceContainer; }
        }

		/// <summary>
        /// Приоритет игнорируем.
        /// </summary>
        FormPriority IFormInfo.Priority
        {
			get { return FormPriority.Normal; }
        }

		/// <summary>
		/// Создать экземпляр формы.
		/// </summary>
		/// <returns></returns>
		IForm IFormInfo.CreateInstance()
		{
			// Returns a new form on each call. The parameterless constructor only builds the
			// designer container.
			return new LinkedDocumentsForm();
		}

		/// <summary>
		/// Копирование метаданных. Если вернет null, то должен создать newInstance сам с помощью вызова IFormInfo.New.
		/// </summary>
		/// <returns></returns>
		IFormInfo IFormInfo.Clone()
		{
			return null;
		}

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Иконка расширения.
        /// </summary>
        Image IExtensionContextInfo.Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Уникальное имя расширения.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            // This is the form's full type name, so it changes if LinkedDocumentsForm is renamed
            // or moved to another namespace.
            get { return UniqueName; }
        }

        /// <summary>
		/// Имя, которое высвечивается пользователю.
		/// </summary>
        string IExtensionContextInfo.Name
        {
            get { return Resource.Name; }
        }

		/// <summary>
        /// А именно до какого места расширение имеет право перерисовывать. Например, список объектов, задание полей категории и т.д.
        /// Также включает всех потомков до которых расширение имеет право перерисовывать.
		/// </summary>
        string IExtensionContextInfo.Description
        {
            get { return Resource.Name; }
        }

        /// <summary>
        /// Возвращает базовую категорию, а также все потомки к которым будет применено это расширение в любом случае.
        /// </summary>
        string[] IExtensionContextInfo.CategoryNames
        {
            get { return new string[] { "JalmeZo.EDMS.Object with linked documents" }; }
        }

        /// <summary>
        /// Список имен атрибутов категорий определяющих распространение расширения. 
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        string[] IExtensionContextInfo.GetCategoryAttributeNames(string categoryName)
        {
            // The category name is ignored; every category gets the same attribute, named like the
            // PropertyTags member the form uses as its container attribute.
            return new string[] { "EDMS_FIELD_LINKED_DOCUMENTS" };
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get
            {
                return "000000046F422B9402F84D5FA5608CBC402D3857";
            }
        }

        #endregion

        #region IObjectContainerComponentInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The standard inplace container buttons come first, and this plugin's three
                // actions are appended after them.
                List<IActionInfo> actions = new List<IActionInfo>();
                // кнопки инплейсного контейнера
                actions.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // скрытое действие - добавление ссылки
                IActionInfo actionAddLink = new ActionInfo(
                    LinkedDocumentsForm.ActionAddLinkName, string.Empty, string.Empty,
                    null, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, null, null, true, Shortcut.None, -1);
                // Declared with empty text and no image; LinkedDocumentsForm.Init copies both from
                // the standard AppendReferences action at run time.
                actions.Add(actionAddLink);

                // действие вставки ссылки
                IActionInfo actionInsertLink = new ActionInfo(
                    LinkedDocumentsForm.ActionInsertLinkName, Resource.InsertLinkText, Resource.InsertLinkText,
                    Resource.insert, -1, ToolStripItemDisplayStyle.ImageAndText,
                    false, null, null, true, Shortcut.CtrlV, -1);
                // Bound to Ctrl+V, so pasting in the container runs the clipboard insert.
                actions.Add(actionInsertLink);

                // действие котрое однозначно позиционируется с действием добавления ссылок Actions.AppendReferences
                IActionInfo _ActionAppendReference2 = new ActionInfo(
                    LinkedDocumentsForm.ActionAppendReference2Name, Resource.AddCrossReference, Resource.AddCrossReference, 
                    Resource.AddLinks, -1, ToolStripItemDisplayStyle.ImageAndText,
                    true, StandardMenuNames.MenuItemFile, new [] { actionAddLink, actionInsertLink }, true, Shortcut.None, 1);
                // Takes actionAddLink and actionInsertLink as children and sits in the File menu.
                // Init looks up _ActionAddLink by name among these children, so that action must
                // stay in this array.
                actions.Add(_ActionAppendReference2);

                return actions.ToArray();
            }
        }

        #endregion
	}
}
