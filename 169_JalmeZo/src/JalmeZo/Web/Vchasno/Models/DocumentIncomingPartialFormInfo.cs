/*
 * Registers a partial form shown on the right for objects of category
 * "JalmeZo.Vchasno.Incoming.BaseDocument", visible to the VchasnoOperators group and rendered by
 * the _VchasnoDocumentIncomingControl view. CreateObjectController supplies a
 * DocumentIncomingPartialObjectController whose BeforeLoad copies attributes of the loaded object
 * into partial form properties under the static key names declared here. DocumentIncomingHelper
 * reads the same keys under the same form name, so the writer and reader must keep these names in
 * step. For a delivered document that has a status but no rejection time, BeforeLoad saves the
 * status and false for the not-delivered flag, and the helper then reports DateTime.MinValue for
 * the rejection time.
 */
using DS;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ExternalModules.Vchasno;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Vchasno.Models
{
    public class DocumentIncomingPartialFormInfo: IPartialFormInfo, IFormInfoUserGroup
    {
        /// <summary>
        /// Derived from the type's full name, so renaming or moving this class changes the key that
        /// both the controller and DocumentIncomingHelper use; UniqueName returns the same value.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentIncomingPartialFormInfo).FullName;
        /// <summary>
        /// Each key below is used twice: by BeforeLoad to save and by DocumentIncomingHelper to
        /// read.
        /// </summary>
        public static string DocumentNotDeliveredVchasnoProperyName = "DocumentNotDeliveredVchasno";
        public static string StatusVchasnoProperyName = "StatusVchasno";
        public static string TimeDocumentRejectionPropertyName = "TimeDocumentRejection";
        public static string EmployeeWhoRejectedDocumentPropertyName = "EmployeeWhoRejectedDocument";
        public static string RejectionTextPropertyName = "RejectionText";
        public static string TimeSendingDigitalSignaturePropertyName = "TimeSendingDigitalSignature";
        public static string EmployeeWhoSentDigitalSignaturePropertyName = "EmployeeWhoSentDigitalSignature";
        /// <summary>
        /// The stored key is "FileIDProperty", not "FileID"; code that reads the value through this
        /// field is unaffected.
        /// </summary>
        public static string FileIDPropertyName = "FileIDProperty";

        #region Overrides of IPartialFormInfo

        /// <summary>
        /// Путь к представлению
        /// </summary>
        public string URL { get { return "~/Views/_VchasnoDocumentIncomingControl.cshtml"; } }

        /// <summary>
        /// Расположение
        /// </summary>
        public PositionEnum Position { get { return PositionEnum.Right; } }

        /// <summary>
        /// Индекс позиции
        /// </summary>
        public int PositionIndex { get { return 8; } }

        #endregion

        #region Implementation of IBaseFormInfo

        /// <summary>
        /// Наименование формы
        /// </summary>
        public string Name { get { return Resources.DocumentIncomingPartialFormName; } }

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
        public string Icon { get { return "/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.vchasno.png"; } }

        #endregion

        /// <summary>
        /// Коллекция типов на которые распространяется действие формы
        /// </summary>
        public string[] CategoryNames { get { return new string[] {"JalmeZo.Vchasno.Incoming.BaseDocument"}; } }

        /// <summary>
        /// Имена групп пользователей, кто может видеть данную форму
        /// </summary>
        public OID[] UserGroups { get { return new OID[] { Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Groups.VchasnoOperators }; } }

        /// <summary>
        /// Builds a new controller on each call, passing this instance as its form info together
        /// with the given model.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new DocumentIncomingPartialObjectController(this, applicationController, partialFormModel);
        }
    }

    /// <summary>
    /// Fills the partial form properties from the object holder's attributes before the form loads;
    /// it writes values only and reads none back.
    /// </summary>
    public class DocumentIncomingPartialObjectController: BasePartialViewObjectController
    {
        public DocumentIncomingPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {}

        /// <summary>
        /// Перед загрузкой
        /// </summary>
        public override void BeforeLoad()
        {
            // The base step runs before any values are saved here.
            base.BeforeLoad();
            // The status attribute decides the whole path: if it is null or does not exist, the
            // document is treated as never delivered and no other attribute is read.
            var statusDocumentValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.StatusDocument.Tag];
            if (statusDocumentValue == null || !statusDocumentValue.Exists)
            {
                // Only the flag is saved before returning, so every other key stays unset and
                // DocumentIncomingHelper falls back to empty strings and DateTime.MinValue for
                // them.
                _SaveValue(DocumentIncomingPartialFormInfo.DocumentNotDeliveredVchasnoProperyName, true);
                return;
            }
            // Status is saved unconditionally on this path because the check above has already
            // proved it exists.
            _SaveValue(DocumentIncomingPartialFormInfo.StatusVchasnoProperyName, statusDocumentValue.StringValue);
            var timeDocumentRejectionValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.TimeDocumentRejection.Tag];
            // Each optional attribute is saved only when it is present and exists; a missing one
            // leaves its key unset rather than storing an empty value.
            if (timeDocumentRejectionValue != null && timeDocumentRejectionValue.Exists)
                _SaveValue(DocumentIncomingPartialFormInfo.TimeDocumentRejectionPropertyName, timeDocumentRejectionValue.DateValue);
            var employeeWhoRejectedDocumentValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.EmployeeWhoRejectedDocument.Tag];
            if (employeeWhoRejectedDocumentValue != null && employeeWhoRejectedDocumentValue.Exists)
                _SaveValue(DocumentIncomingPartialFormInfo.EmployeeWhoRejectedDocumentPropertyName, _PartialFormModel.ObjectHolder.Session.GetObjectDisplayName(employeeWhoRejectedDocumentValue.OID));
            var rejectionTextValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.RejectionText.Tag];
            if (rejectionTextValue != null && rejectionTextValue.Exists)
                _SaveValue(DocumentIncomingPartialFormInfo.RejectionTextPropertyName, rejectionTextValue.StringValue);
            var timeSendingDigitalSignatureValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.TimeSendingDigitalSignature.Tag];
            if (timeSendingDigitalSignatureValue != null && timeSendingDigitalSignatureValue.Exists)
                _SaveValue(DocumentIncomingPartialFormInfo.TimeSendingDigitalSignaturePropertyName, timeSendingDigitalSignatureValue.DateValue);
            var employeeWhoSentDigitalSignatureValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.EmployeeWhoSentDigitalSignature.Tag];
            if (employeeWhoSentDigitalSignatureValue != null && employeeWhoSentDigitalSignatureValue.Exists)
                _SaveValue(DocumentIncomingPartialFormInfo.EmployeeWhoSentDigitalSignaturePropertyName, _PartialFormModel.ObjectHolder.Session.GetObjectDisplayName(employeeWhoSentDigitalSignatureValue.OID));
            // Reached only when the status exists, so the not-delivered flag is false exactly when
            // a status was found.
            _SaveValue(DocumentIncomingPartialFormInfo.DocumentNotDeliveredVchasnoProperyName, false);

            var fileValue = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseDocumentIncoming.Attributes.File.Tag];
            // The file's OID is stored as its string representation, which
            // DocumentIncomingHelper.FileID returns.
            if (fileValue != null && fileValue.Exists)
                _SaveValue(DocumentIncomingPartialFormInfo.FileIDPropertyName, fileValue.OID.ToStringRepresentation());
        }
    }
}
