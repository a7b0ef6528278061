/*
 * Describes the bottom-positioned document-card form for a single typical-text record and declares
 * that it overrides the object properties form. Its CreateObjectController returns a
 * TypicalTextDocumentCardPartialViewObjectController. Before saving, that controller reads the
 * ReplaceShortcut property. It rejects a value that is empty or whitespace, and it rejects a
 * shortcut that TypicalTextsResolverHelper reports as already existing. Only a value that passes
 * both checks reaches the base save step.
 */
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.TextDictionary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Dictionaries.Controllers;
using System.Web.Mvc;
using System.Web;

namespace JalmeZo.Web.Dictionaries.Models.TypicalText
{
    /// <summary>
    /// Контроллер представления объекта.
    /// </summary>
    class TypicalTextDocumentCardPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        /// <summary>
        /// Passes its arguments unchanged to the DocumentCardPartialViewObjectController base.
        /// </summary>
        public TypicalTextDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
            base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// The checks run in order: empty shortcut, then duplicate, then base.BeforeSave. A
        /// JalmeZoException from either check stops the save before the base step runs. For
        /// example, a shortcut of "  " fails IsNullOrWhiteSpace and raises RecordTextCannotBeEmpty
        /// without the helper being called.
        /// </summary>
        public override void BeforeSave()
        {
            // Reads the shortcut by the Text schema attribute's Name from the values held in the
            // partial form model.
            var ReplaceShortcut = _PartialFormModel.GetPropertyStringValue(Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.ReplaceShortcut.Name);
            if (string.IsNullOrWhiteSpace(ReplaceShortcut))
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(Resources.RecordTextCannotBeEmpty);
            // Gives the helper the session, the shortcut text and the current object's OID,
            // converted with ToOID; a true result raises TextRecordWithSameCodeExists.
            if (TypicalTextsResolverHelper.IsExsitReplaceShortcut(_PartialFormModel.ObjectHolder.Session, ReplaceShortcut, _PartialFormModel.ObjectOID.ToOID()))
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(Resources.TextRecordWithSameCodeExists);
            base.BeforeSave();
        }

        /// <summary>
        /// Returns the form info's unique name, so the controller and
        /// TypicalTextDocumentCardPartialFormInfo share one identity.
        /// </summary>
        public override string UniqueName
        {
            get { return TypicalTextDocumentCardPartialFormInfo.FormUniqueName; }
        }
    }

    /// <summary>
    /// Описание формы
    /// </summary>
    class TypicalTextDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        public static string FormUniqueName = typeof(TypicalTextDocumentCardPartialFormInfo).FullName;
        /// <summary>
        /// URL
        /// </summary>
        public string URL
        {
            get
            {
                // Reuses the shared DocumentCard view; the group form points at the same view.
                return "~/Views/DocumentCard/_Show.cshtml";
            }
        }
        /// <summary>
        /// Позиция
        /// </summary>
        public PositionEnum Position
        {
            // Bottom position with PositionIndex 1, the same placement as the text group form.
            get { return PositionEnum.Bottom; }
        }


        /// <summary>
        /// Название
        /// </summary>
        public string Name
        {
            get { return Resources.TypicalTextName; }
        }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description
        {
            get { return Resources.TypicalTextDescription; }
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
                return "/Content/Temp/JalmeZo.Web.Dictionaries.Content.Images.TypicalText_16.png";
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
            // A new array is built on every get, so callers cannot alter the category for later
            // reads.
            get { return new string[] { "JalmeZo.Business-logic.Typical text.Text" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Passes itself as the form info, so the created controller is tied to this form
            // description.
            return new TypicalTextDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// Имена форм, которые заменяет эта форма.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Names the object properties form, so this card stands in for it wherever the
            // override applies.
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }
    }
}
