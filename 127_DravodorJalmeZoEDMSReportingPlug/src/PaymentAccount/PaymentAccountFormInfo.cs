using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PaymentAccount
{
    /// <summary>
    /// Печатная  Счет на оплату
    /// </summary>
    public class PaymentAccountFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo,
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo,
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo
    {
        /// <summary>
        /// 09.09.2008
        /// Описание расширения.
        /// Контекст, в котором будет доступно расширение. 
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; }
        }

        /// <summary>
        /// 09.09.2008
        /// Описание расширения.
        /// Приоритет доступности расширения. 
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }
        /// <summary>
        /// 09.09.2008
        /// Интерфейс поиска.
        /// Создает экземпляр формы.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new PaymentAccountForm();
        }

        /// <summary>
        /// 09.09.2008
        /// Интерфейс поиска.
        /// Создает копию информации.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// 09.09.2008
        /// Интерфейс поиска.
        /// Иконка поиска в списке расширений каталога поиска.
        /// </summary>
        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// 09.09.2008
        /// Интерфейс поиска.
        /// Уникальное имя. 
        /// </summary>
        public string UniqueName
        {
            // Shares the static name with the form, so the registration and the form always carry
            // the same identifier.
            get { return PaymentAccountForm.UniqueName; }
        }

        /// <summary>
        /// 09.09.2008
        /// Интерфейс поиска.
        /// Имя поиска в списке расширений каталога поиска.
        /// </summary>
        public string Name
        {
            // Name and Description both use the localized "PaymentAccountForm_Text" string.
            get { return Resource.PaymentAccountForm_Text; }
        }

        /// <summary>
        /// 09.09.2008
        /// Интерфейс поиска.
        /// Описание поиска в списке расширений каталога поиска.
        /// </summary>
        public string Description
        {
            get { return Resource.PaymentAccountForm_Text; }
        }

        /// <summary>
        /// 09.09.2008
        /// Расширение операции.
        /// Категории, которые поддерживает расширение. 
        /// </summary>
        public string[] CategoryNames
        {
            // Category string that the host must match exactly; altering it moves the form out of
            // its category.
            get { return new string[]{ "JalmeZo.EDMS.Reporting.Payment account report"}; }
        }

        /// <summary>
        /// 09.09.2008
        /// Расширение операции.
        /// Возвращает перечень атрибутов,
        /// применяемых к указанной категории.
        /// </summary>
        /// <param name="categoryName">Имя категории, 
        /// для которой необходимо получить перечень атрибутов.</param>
        /// <returns>
        /// Имена атрибутов, так как они указаны 
        /// при описании классом объекта CultureData.
        /// </returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are returned for any category.
            return null;
        }

        /// <summary>
        ///  09.09.2008
        /// Перечень поддерживаемых операций расширением для объекта в списке Документы
        /// из утилиты алминистрирования. 
        /// Как пример: для категории "Утилита Администрирования: Культуры" описана операция 
        /// добавления записи о новой культуре.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos = new List<IActionInfo>();
                // Unlike the citizens' requests report, this form takes its actions from the
                // generic properties control rather than the base report form.
                actionInfos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
    }
}
