/*
 * Describes the bottom-positioned document-card form for a group of typical texts and declares
 * that it overrides the object properties form. Its CreateObjectController returns a
 * TypicalTextGroupDocumentCardPartialViewObjectController. That controller overrides only
 * UniqueName, so loading and saving follow DocumentCardPartialViewObjectController unchanged.
 * Unlike the form for a single text, no shortcut is checked before a group is saved.
 */
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.TextDictionary;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Dictionaries.Controllers;

namespace JalmeZo.Web.Dictionaries.Models.TypicalText
{
    /// <summary>
    /// Контроллер представления объекта.
    /// </summary>
    class TypicalTextGroupDocumentCardPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        /// <summary>
        /// Passes its arguments unchanged to the base; the class adds no load or save steps of its
        /// own.
        /// </summary>
        public TypicalTextGroupDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
            base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// Returns the group form info's unique name, so the controller and
        /// TypicalTextGroupDocumentCardPartialFormInfo share one identity.
        /// </summary>
        public override string UniqueName
        {
            get { return TypicalTextGroupDocumentCardPartialFormInfo.FormUniqueName; }
        }
    }

    /// <summary>
    /// Описание формы
    /// </summary>
    class TypicalTextGroupDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// Built from this class's own full name, so it differs from the single-text form's unique
        /// name even though the two share the same view.
        /// </summary>
        public static string FormUniqueName = typeof(TypicalTextGroupDocumentCardPartialFormInfo).FullName;
        /// <summary>
        /// URL
        /// </summary>
        public string URL
        {
            get
            {
                // Uses the same DocumentCard view as TypicalTextDocumentCardPartialFormInfo.
                return "~/Views/DocumentCard/_Show.cshtml";
            }
        }
        /// <summary>
        /// Позиция
        /// </summary>
        public PositionEnum Position
        {
            // Same Bottom position and PositionIndex 1 as the single-text form.
            get { return PositionEnum.Bottom; }
        }


        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            // The name and description come from resource strings specific to groups.
            get { return Resources.TypicalTextGroupName; }
        }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get { return Resources.TypicalTextGroupDescription; }
        }
        /// <summary>
        /// Уникальное имя
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }
        /// <summary>
        /// Иконка
        /// </summary>
        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Dictionaries.Content.Images.TypicalTextGroup_16.png";
            }
        }
        /// <summary>
        ///  Позиция в форме
        /// </summary>
        public int PositionIndex
        {
            get { return 1; }
        }
        /// <summary>
        /// Категория в форме загрузки.
        /// </summary>
        public string[] CategoryNames
        {
            // A new array is built on every get, so changes a caller makes do not carry over to
            // later reads.
            get { return new string[] { "JalmeZo.Business-logic.Typical text.Text group" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Passes itself as the form info, so the created controller reports this form's unique
            // name.
            return new TypicalTextGroupDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// Имена форм, которые заменяет эта форма.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Names the same object properties form that the single-text form overrides.
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }
    }
}
