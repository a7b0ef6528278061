/*
 * Declares the sending record partial form: view path, wide top placement at index 1, a display
 * name shared with the outgoing-document form, icon, and the five record-state categories it
 * applies to. Its static fields are the string keys its helper and controller use for saved
 * values. CreateObjectController gives each form model a new SendingRecordPartialObjectController,
 * and as an IFormInfoOverride it names the object-properties form by full type name.
 */
using System.Collections.Generic;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;

namespace JalmeZo.Web.EDI.Models
{
	public class SendingRecordPartialFormInfo : IPartialFormInfo, IFormInfoOverride
	{
		public static string FormUniqueName = typeof(SendingRecordPartialFormInfo).FullName;

		public static string EDRPOURecipientProperyName = "EDRPOURecipient";
		public static string RecipientDepartmentProperyName = "RecipientDepartment";
		public static string ResultingUniqueFileNameProperyName = "ResultingUniqueFileName";
		public static string SendedDateProperyName = "SendedDate";
		public static string DeliveredDateProperyName = "DeliveredDate";
		public static string AcceptedDateProperyName = "AcceptedDate";
		public static string RejectedDateProperyName = "RejectedDate";
		/// <summary>
		/// Unlike the other keys, this string equals the field name itself; saving and reading both
		/// go through this field, so they stay in step.
		/// </summary>
		public static string ReceiptContentProperyName = "ReceiptContentProperyName";

		public string URL { get { return "~/Views/_SendingRecordControl.cshtml"; } }

		public PositionEnum Position { get { return PositionEnum.TopWide; } }

		public int PositionIndex { get { return 1; } }

		/// <summary>
		/// Reuses the outgoing-document resource, so both forms show the same name.
		/// </summary>
		public string Name { get { return Resources.DocumentOutgoingPartialFormName; } }

		public string Description { get { return string.Empty; } }

		public string UniqueName { get { return FormUniqueName; } }

		public string Icon { get { return "/Content/Temp/JalmeZo.Web.EDI.Content.Images.ptah1.png"; } }

		public string[] CategoryNames
		{
			get
			{
				return new[] { "JalmeZo.EDI.Send record.Queue"
					, "JalmeZo.EDI.Send record.Document sent"
					, "JalmeZo.EDI.Send record.Delivered"
					, "JalmeZo.EDI.Send record.Accepted"
					, "JalmeZo.EDI.Send record.Rejected" };
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return new SendingRecordPartialObjectController(this, applicationController, partialFormModel);
		}

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// A plain string, so renaming or moving the named type does not update it.
				return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
			}
		}
	}
}
