/*
 * Registers the centre partial form at position index 1 for category
 * "JalmeZo.Vchasno.Multiside.Record", rendered by the _VchasnoMultisideRecordControl view.
 * CreateObjectController supplies a MultisideRecordPartialObjectController built with this form
 * info. Through IFormInfoOverride it names the document card partial form as overridden. The Order
 * and IsParallelDisabled keys declared here are the names under which MultisideRecordControlHelper
 * reads its values.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Vchasno.Models
{
    public class MultisideRecordPartialFormInfo : IPartialFormInfo,IFormInfoOverride
    {
        /// <summary>
        /// Derived from the type's full name; MultisideRecordControlHelper reads both keys below
        /// under this name, so renaming or moving the class changes where the values are found.
        /// </summary>
        public static string FormUniqueName = typeof(MultisideRecordPartialFormInfo).FullName;
        public static string OrderProperyName = "Order";
        /// <summary>
        /// The helper disables the IsParallel control only when the value stored under this key is
        /// exactly "true".
        /// </summary>
        public static string IsParallelDisabledProperyName = "IsParallelDisabled";

        #region Overrides of IPartialFormInfo

        /// <summary>
        /// Путь к представлению
        /// </summary>
        public string URL { get { return "~/Views/_VchasnoMultisideRecordControl.cshtml"; } }

        /// <summary>
        /// Расположение
        /// </summary>
        public PositionEnum Position { get { return PositionEnum.Center; } }

        /// <summary>
        /// Индекс позиции
        /// </summary>
        public int PositionIndex { get { return 1; } }

        #endregion

        #region Implementation of IBaseFormInfo

        /// <summary>
        /// Наименование формы
        /// </summary>
        public string Name { get { return Resources.MultisideRecordFormName; } }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description { get { return string.Empty; } }

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        public string UniqueName { get { return FormUniqueName; } }

        /// <summary>
        /// Иконка
        /// </summary>
        public string Icon { get { return "/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.document_exchange.png"; } }

        #endregion

        /// <summary>
        /// Коллекция типов на которые распространяется действие формы
        /// </summary>
        public string[] CategoryNames { get { return new string[] { "JalmeZo.Vchasno.Multiside.Record" }; } }

        /// <summary>
        /// Creates a new controller on each call, passing this instance and the given model.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new MultisideRecordPartialObjectController(this, applicationController, partialFormModel);
        }

        #region Overrides of IFormInfoOverride

        /// <summary>
        /// A hard-coded string rather than typeof, so it must equal the overridden form's unique
        /// name exactly and does not follow a rename of that type.
        /// </summary>
        public string[] OverridenFromsUniqueNames { get { return new[] { "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo" }; } }
        #endregion
    }
}
