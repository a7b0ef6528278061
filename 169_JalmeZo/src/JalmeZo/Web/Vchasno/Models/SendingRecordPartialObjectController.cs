/*
 * Fills the send-record partial form from the record object before it loads, then locks the form
 * to edit-only after load. BeforeLoad reads the record's attributes through ObjectHolder and
 * writes each one that exists into the form under the keys from SendingRecordPartialFormInfo. For
 * a multilateral record, _FillAllEDRPOUANDMailRecipients instead builds semicolon-joined recipient
 * codes and mailboxes from the correspondents of the parent document's records. The document
 * status and whether any signature or stamp children exist are turned into a status text and two
 * flags that enable the add-signature and reject actions.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Collections.Generic;
using System.Text;
using documentAttributes = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Document.Attributes;
using correspondentRecordAttributes = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes;
using kontragentAttributes = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes;

namespace JalmeZo.Web.Vchasno.Models
{
    public class SendingRecordPartialObjectController : BasePartialViewObjectController
    {
        public SendingRecordPartialObjectController(IFormInfo formInfo
            , ApplicationController applicationController
            , PartialFormModel partialFormModel
            )
            : base(formInfo, applicationController, partialFormModel)
        {

        }

        /// <summary>
        /// A value is written only for an attribute that exists, so a missing attribute leaves that
        /// form property unset by this method.
        /// </summary>
        public override void BeforeLoad()
        {
            bool payloadMulti = false;
            var objectPropertyIsMulti = _PartialFormModel.ObjectHolder[BaseRecord.Attributes.IsMultilateral.Tag];
            if (objectPropertyIsMulti.Exists && objectPropertyIsMulti.BoolValue)
                payloadMulti = true;

            // IsMultilateral counts only when present and true; then recipients come from all
            // correspondents, otherwise the record's own recipient code and email are copied.
            if (payloadMulti)
            {
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.IsMultilateralPropertyName, true);
                _FillAllEDRPOUANDMailRecipients();
            }
            else
            {
                if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RecipientEdrpou.Tag].Exists)
                    _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.EDRPOURecipientPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.RecipientEdrpou.Tag].StringValue);
                if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RecipientEmail.Tag].Exists)
                    _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.RecipientMailboxPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.RecipientEmail.Tag].StringValue);
            }
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.IDDocument.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.ResultDocIDPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.IDDocument.Tag].StringValue);
            // Dates are written as their ToString text, not as date values.
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.SendDate.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.SendedPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.SendDate.Tag].DateValue.ToString());
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.DeliveredDate.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.DeliveredPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.DeliveredDate.Tag].DateValue.ToString());
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.AcceptDate.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.AcceptedPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.AcceptDate.Tag].DateValue.ToString());
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RejectDate.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.RejectedPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.RejectDate.Tag].DateValue.ToString());
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.ErrorText.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.ErrorTextPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.ErrorText.Tag].StringValue);
            // The file is passed as its object id in string form, not by name or content.
            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.FileToSend.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.FileToSendPropertyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.FileToSend.Tag].OID.ToStringRepresentation());

            // A null or empty result counts as no signatures yet, and that drives both the status
            // text and the action flags below.
            var signaturesRepresenationsOid = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetChildren(_PartialFormModel.ObjectHolder.Id, BaseRecord.Attributes.SignaturesAndStamps.Tag);

            // Both actions stay disabled unless a status exists and there are no signatures.
            bool actionAddSignatureEnabled = false;
            bool actionRejectEnabled = false;

            if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.StatusDocument.Tag].Exists)
            {
                var statusDoc = _PartialFormModel.ObjectHolder[BaseRecord.Attributes.StatusDocument.Tag].StringValue;
                string statusText = string.Empty;

                // Known status codes map to resource texts; any other code is shown as its raw
                // string.
                switch (statusDoc)
                {
                    case "7002":
                        statusText = Resources.DocumentSentForFirstSignText;
                        break;
                    // A single-recipient record with no signatures gets
                    // DocumentSentToKorrsAndAwaitYourSignText; a multilateral record, or one that
                    // has signatures, gets DocumentSentToKorrsText.
                    case "7010":
                        if (!payloadMulti && (signaturesRepresenationsOid == null || signaturesRepresenationsOid.Length == 0))
                            statusText = Resources.DocumentSentToKorrsAndAwaitYourSignText;
                        else
                            statusText = Resources.DocumentSentToKorrsText;
                        break;
                    case "7006":
                        statusText = Resources.RejectDocumentDone;
                        break;
                    case "7008":
                        statusText = Resources.AllSignaturesArePresent;
                        break;
                    // With no signatures the text is AwaitingYourSignature; once any exist it
                    // becomes AwaitKontragentSignText.
                    case "7004":
                        if (signaturesRepresenationsOid == null || signaturesRepresenationsOid.Length == 0)
                            statusText = Resources.AwaitingYourSignature;
                        else
                            statusText = Resources.AwaitKontragentSignText;
                        break;
                    default:
                        statusText = statusDoc;
                        break;
                }

                _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.StatusTextPropertyName, statusText);

                // Actions are enabled only while no signatures exist: both start on, then 7002,
                // 7006 and 7008 turn both off and 7010 turns off only reject. For example, status
                // 7004 with no signatures enables both, and the same status with one signature
                // enables neither.
                if(signaturesRepresenationsOid == null || signaturesRepresenationsOid.Length == 0)
                {
                    actionAddSignatureEnabled = true;
                    actionRejectEnabled = true;

                    switch (statusDoc)
                    {
                        case "7002":
                        case "7006":
                        case "7008": // "Усі підписи присутні"
                            actionAddSignatureEnabled = false;
                            actionRejectEnabled = false;
                            break;
                        case "7010":
                            actionRejectEnabled = false;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Written even when no status exists, so the view always receives both flags.
            _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.ActionAddSignatureEnabledPropertyName, actionAddSignatureEnabled);
            _PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.ActionRejectEnabledPropertyName, actionRejectEnabled);

        }



		/// <summary>
		/// Each record's Correspondent property gives a correspondent OID, and those correspondents
		/// are then queried for code, Vchasno mailbox and email in that order. Results are read by
		/// position, so a step is skipped when the returned array count differs from the number
		/// requested.
		/// </summary>
		private void _FillAllEDRPOUANDMailRecipients()
		{
			var edrpous = new StringBuilder();
			var mail = new StringBuilder();

			// Records are children of the holder's parent, not of the holder itself.
			var rec = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetChildren(_PartialFormModel.ObjectHolder.Parent.Id, documentAttributes.Records.Tag);

			if (rec != null && rec.Length > 0)
			{
				var result = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetProperties(rec, new TPropertyTag[] { correspondentRecordAttributes.Correspondent.Tag });
				var listCorrespondents = new List<OID>();

				// Indexes pair with rec only when the counts match; a record whose first returned
				// property isn't Correspondent adds no correspondent.
				if (result != null && result.Length == rec.Length)
				{
					for (var i = 0; i < result.Length; i++)
					{
						if (result[i] != null && result[i].Length > 0 && result[i][0].PropertyTag.IsEquals(correspondentRecordAttributes.Correspondent.Tag))
						{
							listCorrespondents.Add(result[i][0].Value.GetoidVal());
						}
					}
				}

				if (listCorrespondents.Count > 0)
				{
					var resultCorrAtrr = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetProperties(listCorrespondents.ToArray(), new TPropertyTag[] { PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE , kontragentAttributes.MailboxForVchasno.Tag, PropertyTags.Kontragent.PR_EMAIL_ADDRESS });

					// resultCorrAtrr[i] belongs to listCorrespondents[i] only when the counts
					// match.
					if (resultCorrAtrr != null && resultCorrAtrr.Length == listCorrespondents.Count)
					{
						for (var i = 0; i < listCorrespondents.Count; i++)
						{
							// An entry that doesn't return all three properties is skipped and
							// adds to neither list.
							if (resultCorrAtrr[i] != null && resultCorrAtrr[i].Length == 3)
							{
								// A missing code still adds a single space as a placeholder, so
								// the code list keeps one slot per correspondent; for example,
								// code "123" followed by none gives "123;  ".
								var edrpoStr = " ";
								if (resultCorrAtrr[i][0].PropertyTag.IsEquals(PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
								{
									edrpoStr = resultCorrAtrr[i][0].Value.GetstrVal();
								}
								if (edrpous.Length > 0) edrpous.Append("; ");
								edrpous.Append(edrpoStr);


								// The Vchasno mailbox takes precedence over the plain email, and
								// with neither the space placeholder is kept; only a null or empty
								// stored value is dropped. For example, mailbox "A" and then
								// email-only "B" give "A; B".
								var mailStr = " ";
								if (resultCorrAtrr[i][1].PropertyTag.IsEquals(kontragentAttributes.MailboxForVchasno.Tag))
								{
									mailStr = resultCorrAtrr[i][1].Value.GetstrVal();
								}
								else if (resultCorrAtrr[i][2].PropertyTag.IsEquals(PropertyTags.Kontragent.PR_EMAIL_ADDRESS))
								{
									mailStr = resultCorrAtrr[i][2].Value.GetstrVal();
								}
								if (!string.IsNullOrEmpty(mailStr))
								{
									if (mail.Length > 0) mail.Append("; ");
									mail.Append(mailStr);
								}
							}
						}
					}
				}
			}

			// Both properties are written even when nothing was found, which leaves empty strings.
			_PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.EDRPOURecipientPropertyName, edrpous.ToString());
			_PartialFormModel.SetPartialPropertyValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.RecipientMailboxPropertyName, mail.ToString());
		}

		public override void AfterLoad()
        {
            base.AfterLoad();

            // Set after base.AfterLoad, so this mode is the one the form ends with, whatever the
            // base call set.
            _PartialFormModel.EditMode = EditMode.EditOnly;
        }
    }
}
