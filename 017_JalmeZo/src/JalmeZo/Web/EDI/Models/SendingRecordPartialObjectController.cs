/*
 * Prepares the sending record form for display. BeforeLoad copies each present attribute of the
 * loaded record (recipient code and department, result file name, the send, delivery, accept and
 * reject dates, and error text) into the keys from SendingRecordPartialFormInfo, turning dates
 * into text with ToString. AfterLoad then puts the form into view-only mode.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.EDI.Models
{
	public class SendingRecordPartialObjectController : BasePartialViewObjectController
	{
		public SendingRecordPartialObjectController(JalmeZo.Web.Modules.Forms.IFormInfo formInfo
			, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{

		}

		public override void BeforeLoad()
		{
			base.BeforeLoad();

			// Each attribute is checked with Exists first; an absent one leaves its key unsaved,
			// and the helper then shows an empty string.
			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RcvEdrpou.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.EDRPOURecipientProperyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.RcvEdrpou.Tag].StringValue);

			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RcvDept.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.RecipientDepartmentProperyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.RcvDept.Tag].StringValue);

			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.ResultUniqueFileName.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.ResultingUniqueFileNameProperyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.ResultUniqueFileName.Tag].StringValue);

			// Dates are stored as their ToString text, so the shown format is whatever that
			// conversion yields, and the helper never parses it back.
			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.SendDate.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.SendedDateProperyName, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.SendDate.Tag].DateValue.ToString());

			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.DeliveredDate.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.DeliveredDateProperyName,
					_PartialFormModel.ObjectHolder[BaseRecord.Attributes.DeliveredDate.Tag].DateValue.ToString());

			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.AcceptDate.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.AcceptedDateProperyName,
					_PartialFormModel.ObjectHolder[BaseRecord.Attributes.AcceptDate.Tag].DateValue.ToString());

			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RejectDate.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.RejectedDateProperyName,
					_PartialFormModel.ObjectHolder[BaseRecord.Attributes.RejectDate.Tag].DateValue.ToString());

			// The error text attribute fills the receipt content field, which the helper shows in
			// a multi-string editor.
			if (_PartialFormModel.ObjectHolder[BaseRecord.Attributes.ErrorText.Tag].Exists)
				_SaveValue(SendingRecordPartialFormInfo.ReceiptContentProperyName
					, _PartialFormModel.ObjectHolder[BaseRecord.Attributes.ErrorText.Tag].StringValue);
		}

		public override void AfterLoad()
		{
			base.AfterLoad();

			// Set after base.AfterLoad so any edit mode the base applies is replaced and the
			// record stays read-only.
			_PartialFormModel.EditMode = EditMode.ViewOnly;
		}
	}
}
