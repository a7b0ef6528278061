using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic
{
    /// <summary>
    /// Класс, верифицирующий доступность модуля бизнес-логики.
    /// </summary>
    public class ExternalModuleBuisnesLogicFormValidator :
        ExternalModuleFormValidator
    {
        #region Конструкторы

        /// <summary>
        /// Создает новый экземпляр класса <see cref="ExternalModuleBuisnesLogicFormValidator"/>,
        /// на форме <paramref name="form"/>
        /// с сессией <paramref name="jalmeZoSession"/>
        /// </summary>
        private ExternalModuleBuisnesLogicFormValidator(
            BasePropertiesControl form,
            IJalmeZoSession jalmeZoSession)
            : base (form, jalmeZoSession)
        {
        }

        #endregion

        #region Статические методы

        /// <summary>
        /// Инициализурует и выполняет валидацию доступности внешнего модуля
        /// </summary>
        public static bool Validate(
            BasePropertiesControl form,
            IJalmeZoSession jalmeZoSession)
        {
            // A fresh validator is built on every call; none is cached between checks.
            ExternalModuleBuisnesLogicFormValidator validator =
                new ExternalModuleBuisnesLogicFormValidator(form, jalmeZoSession);
            return validator.ValidateExternalModule();
        }

        /// <summary>
        /// Инициализурует и выполняет валидацию доступности внешнего модуля
        /// при использовании уже определенного объекта
        /// </summary>
        public static bool ValidateByOID(
            BasePropertiesControl form,
            IJalmeZoSession jalmeZoSession)
        {
            ExternalModuleBuisnesLogicFormValidator validator =
                new ExternalModuleBuisnesLogicFormValidator(form, jalmeZoSession);
            return validator.ValidateExternalModuleByOID();
        }

        #endregion

        #region Публичные методы

        /// <summary>
        /// Выполняет валидацию доступности внешнего модуля
        /// при использовании уже определенного объекта.
        /// </summary>
        public bool ValidateExternalModuleByOID()
        {
            // Checks the module for the dictionary document category's OID rather than for the
            // form's own object.
            return _ValidateExternalModuleByOID(DictionaryDocument.Category.OID);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает название модуля
        /// </summary>
        protected override string ExternalModuleName
        {
            get
            {
                // This name is fixed and not localized, unlike the not-started text that comes
                // from resources.
                return "Business logic";
            }
        }

        protected override string ExternalModuleNotStarted
        {
            get
            {
                // Looked up with the resource culture on each access, so the current UI language
                // is used.
                return Resource.ExternalModuleBusinessLogicNotStarted;
            }
        }

        #endregion
    }
}
