/*
 * Exposes, as typed read-only properties, the values that
 * DocumentIncomingPartialObjectController.BeforeLoad saves into the partial form model under
 * DocumentIncomingPartialFormInfo.FormUniqueName. Each getter looks up one string key under that
 * form name and substitutes a fixed default when the lookup yields null, so a key that was never
 * saved reads as a default value rather than failing.
 */
using System;
using System.Web.Mvc;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Vchasno.Models
{
    public class DocumentIncomingHelper
    {
        /// <summary>
        /// Holds the model that supplies the values; the constructor keeps the given reference as
        /// is and every getter reads through it on each access, with no caching.
        /// </summary>
        private readonly PartialFormModel _PartialFormModel;

        public DocumentIncomingHelper(PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
        }

        #region Документ не був доставлений, було помилкою при відправці
        public bool DocumentNotDeliveredVchasno
        {
            get
            {
               // Defaults to true, so a model where nothing was saved reads as not delivered;
               // BeforeLoad writes false only when the status attribute exists. For example, a
               // document with no status attribute gives true here and defaults in every other
               // property.
               return _PartialFormModel.GetPartialPropertyBoolValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.DocumentNotDeliveredVchasnoProperyName) ?? true;
            }
        }
        #endregion

        #region Статус документу в веб-сервісі Вчасно
        public string StatusVchasno
        {
            get
            {
                // Holds the raw string of the status attribute, or empty when BeforeLoad returned
                // early or the status was never saved.
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.StatusVchasnoProperyName) ?? String.Empty;
            }
        }
        #endregion

        #region Час відхилення документу
        public DateTime TimeDocumentRejection
        {
            get
            {
                // DateTime.MinValue marks "not recorded", because BeforeLoad saves this key only
                // when the rejection-time attribute exists; callers should compare against
                // MinValue rather than expect null.
                return _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeDocumentRejectionPropertyName) ?? DateTime.MinValue;
            }
        }
        #endregion

        #region Працівник, що відхилив документ
        public string EmployeeWhoRejectedDocument
        {
            get
            {
                // The saved value is the employee's display name resolved through the session, not
                // an object identifier.
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.EmployeeWhoRejectedDocumentPropertyName) ?? String.Empty;
            }
        }
        #endregion

        #region Причина відхилення
        public string RejectionText
        {
            get
            {
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.RejectionTextPropertyName) ?? String.Empty;
            }
        }
        #endregion

        #region Час додавання цифрового підпису
        public DateTime TimeSendingDigitalSignature
        {
            get
            {
                // Uses the same DateTime.MinValue sentinel as TimeDocumentRejection when the
                // signature time was not saved.
                return _PartialFormModel.GetPartialPropertyDateTimeValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TimeSendingDigitalSignaturePropertyName) ?? DateTime.MinValue; ;
            }
        }
        #endregion

        #region Працівник, що додав цифровий підпис
        public string EmployeeWhoSentDigitalSignature
        {
            get
            {
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.EmployeeWhoSentDigitalSignaturePropertyName) ?? String.Empty;
            }
        }
        #endregion

        #region FileID
        public string FileID
        {
            get
            {
                // The key behind FileIDPropertyName is "FileIDProperty", unlike the other keys,
                // which equal their property names; the value is the string representation of the
                // file attribute's OID.
                return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.FileIDPropertyName) ?? String.Empty;
            }
        }
        #endregion
    }
}
