/*
 * Reads back, on each access, the incoming-document values that
 * DocumentIncomingPartialObjectController saves into a PartialFormModel, using
 * DocumentIncomingPartialFormInfo.FormUniqueName and its property-name fields as keys. Nothing is
 * cached, so a getter reflects the model as it is when called. Every missing value is replaced by
 * a default: false for the flag, DateTime.MinValue for the times and an empty string for the
 * texts, so callers get no nulls.
 */
using Dravodor.JalmeZo.ExternalModules.Oblero.Schema;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using System;

namespace JalmeZo.Web.Oblero.Models
{
    public class DocumentIncomingHelper
    {
        /// <summary>
        /// The model whose saved partial values every getter reads; set once in the constructor and
        /// never replaced.
        /// </summary>
        readonly PartialFormModel _PartialFormModel;

        public DocumentIncomingHelper(PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
        }


        public bool DocumentFromPortal
        {
            get
            {
                // False both when the flag was saved as false and when it was never saved because
                // the source attribute did not exist on the document.
                return _PartialFormModel.GetPartialPropertyBoolValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.DocumentFromPortalPropertyName) ?? false;
            }
        }

        public DateTime TimeRegistrationDenied
        {
            get
            {
                // DateTime.MinValue marks a time that was never saved; callers that need to tell
                // set from unset compare against it, since the nullable is collapsed here.
                DateTime? timeRegistrationDenied = _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeRegistrationDeniedPropertyName);
                if (timeRegistrationDenied == null)
                    return DateTime.MinValue;

                return timeRegistrationDenied.Value;
            }
        }
        public DateTime TimeServiceDenide
        {
            get
            {
                // The key comes from DocumentIncomingPartialFormInfo, so the spelling here always
                // matches the key the controller saved under.
                DateTime? timeServiceDenide = _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeServiceDenidePropertyName);
                if (timeServiceDenide == null)
                    return DateTime.MinValue;

                return timeServiceDenide.Value;
            }
        }
        public DateTime TimeSendingDigitalSignature
        {
            get
            {
                DateTime? timeSendingDigitalSignature = _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeSendingDigitalSignaturePropertyName);
                if (timeSendingDigitalSignature == null)
                    return DateTime.MinValue;

                return timeSendingDigitalSignature.Value;
            }
        }
        public DateTime TimeInWork
        {
            get
            {
                DateTime? timeInWork = _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeInWorkPropertyName);
                if (timeInWork == null)
                    return DateTime.MinValue;

                return timeInWork.Value;
            }
        }
        public DateTime TimeRegistration
        {
            get
            {
                DateTime? timeRegistration = _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeRegistrationPropertyName);
                if (timeRegistration == null)
                    return DateTime.MinValue;

                return timeRegistration.Value;
            }
        }
        public string RejectText
        {
            get
            {
                // An empty string stands both for a blank rejection text and for one that was
                // never saved.
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.RejectTextPropertyName) ?? string.Empty;
            }
        }
        public string EmployeeWhoRejectedDocument
        {
            get
            {
                // Holds the display name the controller resolved from the employee reference at
                // load time, not an object identifier.
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.EmployeeWhoRejectedDocumentPropertyName) ?? string.Empty;
            }
        }
        public string EmployeeWhoSentDigitalSignature
        {
            get
            {
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.EmployeeWhoSentDigitalSignaturePropertyName) ?? string.Empty;
            }
        }
    }
}
