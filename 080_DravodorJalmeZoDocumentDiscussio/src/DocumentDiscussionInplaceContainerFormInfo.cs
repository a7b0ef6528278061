using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin
{
    /// <summary>Информация для создания формы хранения обсуждений документов</summary>
    public class DocumentDiscussionInplaceContainerFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
    {
        #region IFormInfo Members

        /// <summary>Возвращает контекст для формы</summary>
        public FormContext Context
        {
            // The form is embedded inside the document view rather than opened in its own window.
            get { return FormContext.Inplace; }
        }

        /// <summary>Возвращает приоритет формы</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        /// <summary>Создает экземпляр формы</summary>
        public IForm CreateInstance()
        {
            return new DocumentDiscussionInplaceContainerForm();
        }

        public IFormInfo Clone()
        {
            // Returning null means this info object offers no copy.
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        #endregion IFormInfo Members

        #region IExtensionContextInfo Members

        /// <summary>Возвращает уникальное имя для формы</summary>
        public string UniqueName
        {
            // This must match FormUniqueName on the form so the host links this info to the form
            // it creates.
            get { return DiscussionDocument.UniqueFormName; }
        }

        /// <summary>Возвращает имя контекста, отображаемое пользователям</summary>
        public string Name
        {
            get { return Resources.DocumentDiscussion; }
        }

        /// <summary>Возвращает описание для формы</summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>Возвращает имена категорий, с которыми может работать форма</summary>
        public string[] CategoryNames
        {
            // The form is offered only for discussion documents.
            get { return new[] { DiscussionDocument.Category.UniqueName }; }
        }

        /// <summary>Возвращает имена атрибутов указанной категории
        /// с которыми может работать форма.</summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // A null result here means no specific attributes are listed for the category.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                // The form offers only the standard property-control actions and adds none of its
                // own.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        /// <summary>Возвращает URL страницы онлайн справки для данной формы.
        /// </summary>
        public string URL
        {
            get { return "https://docs.example/document-chat"; }
        }

        #endregion

    }
}
