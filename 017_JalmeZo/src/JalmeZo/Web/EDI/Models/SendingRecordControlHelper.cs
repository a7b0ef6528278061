/*
 * Builds read-only display settings for a sending record form from values saved in a
 * PartialFormModel under SendingRecordPartialFormInfo keys. Eight private getters read those
 * values and turn null into an empty string. Seven of the public settings properties are built on
 * first read with SimpleControlSettingsBuilder.Create and field type 30, then disabled, given the
 * getter's value and cached. The receipt content settings instead come from the multi-string
 * editor builder keyed by the object's OID. The values are saved by
 * SendingRecordPartialObjectController.BeforeLoad, which stores dates as text.
 */
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.DocumentCard.Helpers;

namespace JalmeZo.Web.EDI.Models
{
	public class SendingRecordControlHelper
	{
		/// <summary>
		/// Shared by every getter and settings builder; all reads use
		/// SendingRecordPartialFormInfo.FormUniqueName as the form key.
		/// </summary>
		private readonly PartialFormModel _PartialFormModel;

		private readonly DocumentCardHelper _DocumentCardHelper;

		public SendingRecordControlHelper(PartialFormModel partialFormModel)
		{
			_PartialFormModel = partialFormModel;

			_DocumentCardHelper = new DocumentCardHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel);
		}

		private string EDRPOURecipient
		{
			// Returns an empty string when the controller found no recipient code on the record
			// and saved nothing under this key.
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.EDRPOURecipientProperyName) ?? string.Empty; }
		}

		private string RecipientDepartment
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.RecipientDepartmentProperyName) ?? string.Empty; }
		}

		private string ResultingUniqueFileName
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.ResultingUniqueFileNameProperyName) ?? string.Empty; }
		}

		/// <summary>
		/// The date arrives already as text, the ToString result of the record's date saved by the
		/// controller, so no parsing or formatting happens here.
		/// </summary>
		private string SendedDate
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.SendedDateProperyName) ?? string.Empty; }
		}

		private string DeliveredDate
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.DeliveredDateProperyName) ?? string.Empty; }
		}

		private string AcceptedDate
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.AcceptedDateProperyName) ?? string.Empty; }
		}

		private string RejectedDate
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.RejectedDateProperyName) ?? string.Empty; }
		}

		private string ReceiptContent
		{
			// Holds the record's error text, which the controller saves under the receipt content
			// key.
			get { return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName, SendingRecordPartialFormInfo.ReceiptContentProperyName) ?? string.Empty; }
		}

		private SimpleControlSettings _EDRPOURecipientFieldSettings;
		public SimpleControlSettings EDRPOURecipientFieldSettings
		{
			get
			{
				// Cached after the first build, so the value shown is the one present at that
				// first read; later changes in the model do not reach it.
				if (_EDRPOURecipientFieldSettings != null)
					return _EDRPOURecipientFieldSettings;

				_EDRPOURecipientFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.EDRPOURecipientProperyName
					, fieldType: 30);

				// Every settings property here is disabled, in line with the view-only mode the
				// controller sets after load.
				_EDRPOURecipientFieldSettings.IsDisabled = true;
				_EDRPOURecipientFieldSettings.Property = EDRPOURecipient;

				return _EDRPOURecipientFieldSettings;
			}
		}

		private SimpleControlSettings _RecipientDepartmentFieldSettings;
		public SimpleControlSettings RecipientDepartmentFieldSettings
		{
			get
			{
				if (_RecipientDepartmentFieldSettings != null)
					return _RecipientDepartmentFieldSettings;

				_RecipientDepartmentFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.RecipientDepartmentProperyName
					, fieldType: 30);

				_RecipientDepartmentFieldSettings.IsDisabled = true;
				// Empty when the record has no recipient department attribute, since the
				// controller then saves nothing under this key.
				_RecipientDepartmentFieldSettings.Property = RecipientDepartment;

				return _RecipientDepartmentFieldSettings;
			}
		}

		private SimpleControlSettings _ResultingUniqueFileNameFieldSettings;
		public SimpleControlSettings ResultingUniqueFileNameFieldSettings
		{
			get
			{
				if (_ResultingUniqueFileNameFieldSettings != null)
					return _ResultingUniqueFileNameFieldSettings;

				_ResultingUniqueFileNameFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.ResultingUniqueFileNameProperyName
					, fieldType: 30);

				_ResultingUniqueFileNameFieldSettings.IsDisabled = true;
				// Carries the record's result unique file name as saved by the controller, or an
				// empty string if none was found.
				_ResultingUniqueFileNameFieldSettings.Property = ResultingUniqueFileName;

				return _ResultingUniqueFileNameFieldSettings;
			}
		}

		private SimpleControlSettings _SendedDateFieldSettings;
		public SimpleControlSettings SendedDateFieldSettings
		{
			get
			{
				if (_SendedDateFieldSettings != null)
					return _SendedDateFieldSettings;

				_SendedDateFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.SendedDateProperyName
					, fieldType: 30);

				_SendedDateFieldSettings.IsDisabled = true;
				// An empty string here means no send date was found on the record when the form
				// loaded.
				_SendedDateFieldSettings.Property = SendedDate;

				return _SendedDateFieldSettings;
			}
		}

		private SimpleControlSettings _DeliveredDateFieldSettings;
		public SimpleControlSettings DeliveredDateFieldSettings
		{
			get
			{
				if (_DeliveredDateFieldSettings != null)
					return _DeliveredDateFieldSettings;

				_DeliveredDateFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.DeliveredDateProperyName
					, fieldType: 30);

				_DeliveredDateFieldSettings.IsDisabled = true;
				// Like the send date, this is the saved text of the delivery date; it is not
				// converted back to a date.
				_DeliveredDateFieldSettings.Property = DeliveredDate;

				return _DeliveredDateFieldSettings;
			}
		}

		private SimpleControlSettings _AcceptedDateFieldSettings;
		public SimpleControlSettings AcceptedDateFieldSettings
		{
			get
			{
				if (_AcceptedDateFieldSettings != null)
					return _AcceptedDateFieldSettings;

				_AcceptedDateFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.AcceptedDateProperyName
					, fieldType: 30);

				_AcceptedDateFieldSettings.IsDisabled = true;
				_AcceptedDateFieldSettings.Property = AcceptedDate;

				return _AcceptedDateFieldSettings;
			}
		}

		private SimpleControlSettings _RejectedDateFieldSettings;
		public SimpleControlSettings RejectedDateFieldSettings
		{
			get
			{
				if (_RejectedDateFieldSettings != null)
					return _RejectedDateFieldSettings;

				_RejectedDateFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					SendingRecordPartialFormInfo.FormUniqueName
					, SendingRecordPartialFormInfo.RejectedDateProperyName
					, fieldType: 30);

				_RejectedDateFieldSettings.IsDisabled = true;
				// Empty unless the record has a reject date; the accepted and rejected dates are
				// read independently, and neither clears the other.
				_RejectedDateFieldSettings.Property = RejectedDate;

				return _RejectedDateFieldSettings;
			}
		}

		private SimpleControlSettings _ReceiptContentFieldSettings;
		public SimpleControlSettings ReceiptContentFieldSettings
		{
			get
			{
				if (_ReceiptContentFieldSettings != null)
					return _ReceiptContentFieldSettings;

				// Built from the object's OID rather than the form and property keys, so the form
				// value is supplied through the Property assignment below.
				_ReceiptContentFieldSettings = SimpleControlSettingsBuilder.CreateMultiStringEditorSettings(_PartialFormModel.ObjectOID);

				_ReceiptContentFieldSettings.IsDisabled = true;
				// May be empty when the record has no error text; the control is still created and
				// disabled.
				_ReceiptContentFieldSettings.Property = ReceiptContent;

				return _ReceiptContentFieldSettings;
			}
		}
	}
}
