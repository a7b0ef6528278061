/*
 * Declares a mail-options button for both outbound and inbound message cards, along with the
 * controller that fills it. After load, the controller decides whether the message is inbound and
 * exposes a flag named IsSubmitedOrInbound. It copies importance for inbound messages only. It
 * then loads sensitivity, the delivery-report flag and the read-receipt flag, each taken from the
 * message when present and otherwise from the user's mail defaults. Before save, it writes
 * sensitivity and the two report flags back to the message. _IsInbound is set in AfterLoad and
 * read by the read-receipt loader, so AfterLoad must set it first.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.Plugin;

namespace JalmeZo.Web.Mail.Models.OutboundMessage.Buttons
{
	public class MailSettingsButtonActionFormInfo : JalmeZo.Web.Modules.Actions.IPartialActionInfo,
																	IDocumentCardFormInfoTagsOverride,
																	IGuestFormInfo,
																	IEasyModeFormInfo
	{
		#region Constructor
		
		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static string FormUniqueName = typeof(MailSettingsButtonActionFormInfo).FullName;

		/// <summary>
		/// These are the keys of the partial properties that carry each value between the
		/// controller and the form. All of them are scoped by FormUniqueName.
		/// </summary>
		public const string Sensitivity = "Sensitivity";
		public const string DeliveryReportRequested = "DeliveryReportRequested";
		public const string ReadReportRequested = "ReadReportRequested";
		public const string Importance = "Importance";
		public const string IsSubmitedOrInbound = "IsSubmitedOrInbound";

		#endregion

		#region IPartialActionInfo Members

		/// <summary>
		/// Имя действия.
		/// </summary>
		public string Name { get { return string.Empty; } }

		/// <summary>
		/// Описание действия.
		/// </summary>
		public string Description { get { return string.Empty; } }

		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public string UniqueName
		{
			get { return FormUniqueName; }
		}

		/// <summary>
		/// Иконка действия.
		/// </summary>
		public string Icon
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Определяет позицию действия, по которой выстраиаются действия.
		/// </summary>
		public int PositionIndex
		{
			// The value 15 is compared with the importance button's 10 when actions are ordered by
			// this index.
			get { return 15; }
		}

		public string[] CategoryNames
		{
			get
			{
				// Unlike the importance button, this button also applies to inbound messages.
				return new string[] {
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName,
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.CategoryName
				};
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			return new MailSettingsButtonObjectController(this, applicationController, objectModel);
		}

		#endregion

		#region IPartialFormInfo Members

		/// <summary>
		/// Путь к файлу с отображением формы.
		/// </summary>
		public string URL
		{
			get
			{
				return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.OutboundMessage.Buttons._MailSettingsButton.cshtml";
			}
		}

		public PositionEnum Position
		{
			get { return default(PositionEnum); }
		}

		#endregion

		#region IDocumentCardFormInfoTagsOverride Members

		public string[] PropertyTagsToHide
		{
			get
			{
				return new string[] { 
												"0x00360003"
				};
			}
		}
		#endregion

		#region IGuestFormInfo members

		public bool HideForGuest
		{
			get { return true; }
		}

		#endregion

		#region IEasyModeFormInfo Members

		public bool HideInEasyMode
		{
			get { return true; }
		}

		#endregion
	}

	internal class MailSettingsButtonObjectController : BasePartialViewObjectController
	{
		/// <summary>
		/// This field is set in AfterLoad from the object's category. It selects which read-receipt
		/// property is read and decides how IsSubmitedOrInbound is computed.
		/// </summary>
		private bool _IsInbound;
		
		public MailSettingsButtonObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
			base(formInfo, ApplicationController, partialFormModel)
		{
		}

		/// <summary>
		/// Событие, возникающее после загрузки свойств формы.
		/// </summary>
		public override void AfterLoad()
		{
			// Inheritance is checked, so a category derived from the inbound category also counts
			// as inbound.
			_IsInbound = _PartialFormModel.ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.CategoryOID);

			if (_IsInbound)
			{
				IObjectPropertyHolder importanceHolder = _PartialFormModel.ObjectHolder[Message.PR_IMPORTANCE];

				// Importance is copied only for inbound messages that have it. BeforeSave never
				// writes it back.
				if (importanceHolder.Exists)
					_PartialFormModel.SetPartialPropertyValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.Importance, importanceHolder.IntValue);

				// This branch runs only when _IsInbound is true, so inbound messages always get a
				// true flag.
				_PartialFormModel.SetPartialPropertyValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.IsSubmitedOrInbound, _IsInbound);
			}
			else
			{
				// For outbound messages, the flag comes from
				// BaseMailMessageHelper.DetectWasSubmittedAndSended applied to the object.
				_PartialFormModel.SetPartialPropertyValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.IsSubmitedOrInbound, BaseMailMessageHelper.DetectWasSubmittedAndSended(_PartialFormModel.ObjectHolder));
			}

			// Unlike the importance button, this helper uses the application session, and
			// exceptions from LoadSettings are not caught here.
			Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper userSettingsHelper = new Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper(_ApplicationController.SessionJalmeZo);
			userSettingsHelper.LoadSettings();

			// These loaders run after _IsInbound has been set, because the read-receipt loader
			// depends on it.
			_LoadSensitivity(userSettingsHelper);
			_LoadDeliveryReportRequest(userSettingsHelper);
			_LoadReadReceiptRequested(userSettingsHelper);

			base.AfterLoad();
		}

		public override void BeforeSave()
		{
			// Only sensitivity and the two report flags are saved. Importance and
			// IsSubmitedOrInbound are not written back.
			_SaveSensitivity();
			_SaveDeliveryReportRequest();
			_SaveReadReceiptRequested();

			base.BeforeSave();
		}

		private void _LoadReadReceiptRequested(Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper mailUserSettingsHelper)
		{
			bool readReceipRequested;

			// Inbound messages read PR_READ_RECEIPT_REQUESTED_ORIGINAL, and outbound messages read
			// PR_READ_RECEIPT_REQUESTED.
			IObjectPropertyHolder readReceiptRequestedHolder = _PartialFormModel.ObjectHolder[_IsInbound ? Message.PR_READ_RECEIPT_REQUESTED_ORIGINAL : Message.PR_READ_RECEIPT_REQUESTED];

			// When the chosen property is absent, the user's ReadReportRequested default is shown
			// instead. For example, a new draft with no stored flag shows the user's default.
			if (readReceiptRequestedHolder.Exists)
				readReceipRequested = readReceiptRequestedHolder.BoolValue;
			else
				readReceipRequested = mailUserSettingsHelper.MailSettings.ReadReportRequested;
			
			_PartialFormModel.SetPartialPropertyValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.ReadReportRequested, readReceipRequested);
		}

		private void _SaveReadReceiptRequested()
		{
			bool? readReceiptRequested = _PartialFormModel.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.ReadReportRequested);

			if (readReceiptRequested.HasValue)
				_PartialFormModel.ObjectHolder[Message.PR_READ_RECEIPT_REQUESTED].BoolValue = readReceiptRequested.Value;
		}

		private void _LoadDeliveryReportRequest(Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper mailUserSettingsHelper)
		{
			bool originatorDeliveryReportRequested;

			IObjectPropertyHolder originatorDeliveryReportRequestedHolder = _PartialFormModel.ObjectHolder[Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED];

			// The same pattern applies here: a stored PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED
			// takes priority, otherwise the user's DeliveryReportRequested default is used.
			if (originatorDeliveryReportRequestedHolder.Exists)
				originatorDeliveryReportRequested = originatorDeliveryReportRequestedHolder.BoolValue;
			else
				originatorDeliveryReportRequested = mailUserSettingsHelper.MailSettings.DeliveryReportRequested;
			
			_PartialFormModel.SetPartialPropertyValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.DeliveryReportRequested, originatorDeliveryReportRequested);
		}

		private void _SaveDeliveryReportRequest()
		{
			bool? deliveryReportRequested = _PartialFormModel.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.DeliveryReportRequested);

			// When the form returns no value, the message property is left as it is.
			if (deliveryReportRequested.HasValue)
				_PartialFormModel.ObjectHolder[Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED].BoolValue = deliveryReportRequested.Value;
		}

		private void _LoadSensitivity(Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper mailUserSettingsHelper)
		{
			int sensitivity;

			IObjectPropertyHolder sensitivityHolder = _PartialFormModel.ObjectHolder[Message.PR_SENSITIVITY];

			// When PR_SENSITIVITY is absent, the default comes from the user's Label setting.
			if (sensitivityHolder.Exists)
				sensitivity = sensitivityHolder.IntValue;
			else
				sensitivity = mailUserSettingsHelper.MailSettings.Label;

			_PartialFormModel.SetPartialPropertyValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.Sensitivity, sensitivity);
		}

		private void _SaveSensitivity()
		{
			int? sensitivity = _PartialFormModel.GetPartialPropertyIntValue(MailSettingsButtonActionFormInfo.FormUniqueName, MailSettingsButtonActionFormInfo.Sensitivity);

			// A sensitivity value is written only when the form returned one.
			if (sensitivity.HasValue)
				_PartialFormModel.ObjectHolder[Message.PR_SENSITIVITY].IntValue = sensitivity.Value;
		}

		public override string UniqueName
		{
			get { return MailSettingsButtonActionFormInfo.FormUniqueName; }
		}
	}
}
