using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    /// <summary>
    /// Takes the place of the generic document card in the object-container context for objects in
    /// the Employee Signer category.
    /// </summary>
    public class EmployeeSignerRecordFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        /// <summary>
        /// Список уникальных имен, наследников которого может переопределить данный плагин.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Only the generic document card form is listed, so only forms derived from it are
            // replaced.
            get { return new string[] {DocumentCardInplaceForm.UniqueName}; }
        }

        #endregion

        #region IFormInfo Members

        /// <summary>
        /// Контекст формы документа. Определяет, когда можно показывать форму.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Создать экземпляр формы создания/открытия документа.
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            return new EmployeeSignerRecordForm();
        }

        /// <summary>
        /// Клонирование плагина.
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Иконка.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return EmployeeSignerRecordForm.UniqName; }
        }

        public string Name
        {
            get { return Resource.EmployeeSignerRecordFormName; }
        }

        public string Description
        {
            // Description reuses the name resource, so both show the same text.
            get { return Resource.EmployeeSignerRecordFormName; }
        }

        /// <summary>
        /// Категория, выделенная в панели схемы плагинам.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.DigitalSignature.Employee Signer" }; }
        }

        /// <summary>
        /// Получить делегированные атрибуты категории.
        /// </summary>
        /// <param name="categoryName">Имя категории.</param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No delegated attributes. Callers get null, not an empty array.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Дополнительные команды плагина. 
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfo = new List<IActionInfo>();
                // Only the standard document-card actions. This form adds no commands of its own.
                actionInfo.AddRange(DocumentCardInplaceFormActions.ActionInfos);
                return actionInfo.ToArray();
            }
        }

        #endregion

    }

}
