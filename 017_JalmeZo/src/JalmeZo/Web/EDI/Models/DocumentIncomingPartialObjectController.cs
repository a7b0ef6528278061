/*
 * Fills the incoming-document form values before load by copying four attributes of the loaded
 * object, when present, into the keys from DocumentIncomingPartialFormInfo, then saves a flag
 * derived from whether any were found.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.EDI.Models
{
	public class DocumentIncomingPartialObjectController : BasePartialViewObjectController
	{
		public DocumentIncomingPartialObjectController(JalmeZo.Web.Modules.Forms.IFormInfo formInfo
			, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{

		}

		public override void BeforeLoad()
		{
			base.BeforeLoad();

			// Becomes true as soon as any one of the four attributes exists; the not-delivered
			// flag saved at the end is its negation.
			bool isSet = false;

			IObjectPropertyHolder propertyHolder;
			propertyHolder = _PartialFormModel.ObjectHolder[DocumentIncoming.Attributes.CharCode.Tag];

			// A missing attribute is skipped and leaves its key unsaved, which the helper then
			// reads as an empty string.
			if (propertyHolder != null && propertyHolder.Exists)
			{
				_SaveValue(DocumentIncomingPartialFormInfo.TemplateCodeProperyName, propertyHolder.StringValue);
				isSet = true;
			}

			propertyHolder = _PartialFormModel.ObjectHolder[DocumentIncoming.Attributes.TmplOwnerCode.Tag];

			if (propertyHolder != null && propertyHolder.Exists)
			{
				_SaveValue(DocumentIncomingPartialFormInfo.EDRPOUTemplateOwnerProperyName, propertyHolder.StringValue);
				isSet = true;
			}

			propertyHolder = _PartialFormModel.ObjectHolder[DocumentIncoming.Attributes.ResultUniqueFileName.Tag];

			if (propertyHolder != null && propertyHolder.Exists)
			{
				_SaveValue(DocumentIncomingPartialFormInfo.FileNameProperyName, propertyHolder.StringValue);
				isSet = true;
			}

			propertyHolder = _PartialFormModel.ObjectHolder[DocumentIncoming.Attributes.FileNameSentReceipt.Tag];

			if (propertyHolder != null && propertyHolder.Exists)
			{
				_SaveValue(DocumentIncomingPartialFormInfo.FileNameReceiptProperyName, propertyHolder.StringValue);
				isSet = true;
			}

			// Saved even when nothing else is: with no attributes present the flag is true, and
			// with only the template code found it is false.
			_SaveValue(DocumentIncomingPartialFormInfo.DocumentNotDeliveredEDIProperyName, !isSet);
		}
	}
}
