/*
 * Fills a partial form model from an incoming document before the form loads. BeforeLoad first
 * runs the base load, then looks up nine attributes of the document's object holder by schema tag
 * and saves each one that is present under the matching DocumentIncomingPartialFormInfo property
 * name, where DocumentIncomingHelper reads it. The flag and times are saved as raw values,
 * rejection text as a string, and the two employee references as display names looked up through
 * the session.
 */
using Dravodor.JalmeZo.ExternalModules.Oblero.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Oblero.Models
{
    public class DocumentIncomingPartialObjectController : BasePartialViewObjectController
    {
        /// <summary>
        /// Only forwards its arguments; the model it works on, _PartialFormModel, is inherited from
        /// the base class.
        /// </summary>
        public DocumentIncomingPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel) :
            base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();

            var documentFromPortal = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.DocumentFromPortal.Tag];

            // The double negation means: save only when the attribute is non-null and Exists;
            // otherwise nothing is saved and DocumentIncomingHelper.DocumentFromPortal falls back
            // to false. The same guard repeats for every attribute below.
            if (!(documentFromPortal == null || !documentFromPortal.Exists))
            {
                _SaveValue(DocumentIncomingPartialFormInfo.DocumentFromPortalPropertyName, documentFromPortal.BoolValue);
            }

            // Time attributes are saved as their DateValue; an absent one leaves no entry, so the
            // matching helper getter returns DateTime.MinValue.
            var timeRegistrationDenied = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.TimeRegistrationDenied.Tag];
            if (!(timeRegistrationDenied == null || !timeRegistrationDenied.Exists))
            {
                this._SaveValue(DocumentIncomingPartialFormInfo.TimeRegistrationDeniedPropertyName, timeRegistrationDenied.DateValue);
            }

            var timeServiceDenide = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.TimeServiceDenide.Tag];
            if (!(timeServiceDenide == null || !timeServiceDenide.Exists))
            {
                this._SaveValue(DocumentIncomingPartialFormInfo.TimeServiceDenidePropertyName, timeServiceDenide.DateValue);
            }

            var timeSendingDigitalSignature = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.TimeSendingDigitalSignature.Tag];
            if (!(timeSendingDigitalSignature == null || !timeSendingDigitalSignature.Exists))
            {
                this._SaveValue(DocumentIncomingPartialFormInfo.TimeSendingDigitalSignaturePropertyName, timeSendingDigitalSignature.DateValue);
            }

            var timeInWork = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.TimeInWork.Tag];
            if (!(timeInWork == null || !timeInWork.Exists))
            {
                this._SaveValue(DocumentIncomingPartialFormInfo.TimeInWorkPropertyName, timeInWork.DateValue);
            }

            var timeRegistration = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.TimeRegistration.Tag];
            if (!(timeRegistration == null || !timeRegistration.Exists))
            {
                this._SaveValue(DocumentIncomingPartialFormInfo.TimeRegistrationPropertyName, timeRegistration.DateValue);
            }

            // This line is where the schema's RejectionText attribute is mapped to the form's
            // RejectText key.
            var rejectText = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.RejectionText.Tag];
            if (!(rejectText == null || !rejectText.Exists))
            {
                this._SaveValue(DocumentIncomingPartialFormInfo.RejectTextPropertyName, rejectText.StringValue);
            }

            var employeeWhoRejectedDocument = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.EmployeeWhoRejectedDocument.Tag];
            if (!(employeeWhoRejectedDocument == null || !employeeWhoRejectedDocument.Exists))
            {
                // The attribute holds a reference; its OID is turned into a display name through
                // the session, so the form stores readable text rather than the reference, and
                // DocumentIncomingHelper returns that text.
                string userDisplayName = this._PartialFormModel.JalmeZoSession.GetObjectDisplayName(employeeWhoRejectedDocument.OID);
                this._SaveValue(DocumentIncomingPartialFormInfo.EmployeeWhoRejectedDocumentPropertyName, userDisplayName);
            }

            var employeeWhoSentDigitalSignature = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes.EmployeeWhoSentDigitalSignature.Tag];
            if (!(employeeWhoSentDigitalSignature == null || !employeeWhoSentDigitalSignature.Exists))
            {
                // Same OID-to-display-name lookup as for the rejecting employee, stored under the
                // signature-sender key.
                string userDisplayName = this._PartialFormModel.JalmeZoSession.GetObjectDisplayName(employeeWhoSentDigitalSignature.OID);
                this._SaveValue(DocumentIncomingPartialFormInfo.EmployeeWhoSentDigitalSignaturePropertyName, userDisplayName);
            }
        }
    }
}
