/*
 * Moves the user's mail defaults between the settings store and the settings form model. Load
 * reads four values through MailUserSettingsHelper into named form properties and then calls the
 * base Load. Save reads the same property names back and merges them into the manager's mail
 * settings, creating a settings object when none exists. It then persists the settings and calls
 * the base Save. The keys DeliveryRequest, ReadRequest, Label and Importance must match between
 * Load and Save.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Settings;

namespace JalmeZo.Web.Mail.Models.MailSettings
{
	/// <summary>
	/// Объект-контроллер для формы настроек почты.
	/// </summary>
	internal class MailSettingsPartialViewObjectController : BaseSettingsPartialViewObjectController
	{
		public MailSettingsPartialViewObjectController(ISettingsFormInfo settingsFormInfo, ApplicationController applicationController, SettingsFormModel settingsFormModel) 
			: base(settingsFormInfo, applicationController, settingsFormModel)
		{
		}

		public override void Load()
		{
			// The helper is bound to the current session, and LoadSettings must run before
			// MailSettings is read.
			Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper mailUserSettingsHelper = new Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper(_ApplicationController.SessionJalmeZo);
			mailUserSettingsHelper.LoadSettings();

			_SettingsFormModel.Properties["DeliveryRequest"] = mailUserSettingsHelper.MailSettings.DeliveryReportRequested;
			_SettingsFormModel.Properties["ReadRequest"] = mailUserSettingsHelper.MailSettings.ReadReportRequested;
			_SettingsFormModel.Properties["Label"] = mailUserSettingsHelper.MailSettings.Label;
			_SettingsFormModel.Properties["Importance"] = mailUserSettingsHelper.MailSettings.Importance;

			// All four properties are set before the base Load is called.
			base.Load();
		}

		public override void Save()
		{
			bool? deliveryRequest = _SettingsFormModel.GetPropertyBoolValue("DeliveryRequest");
			bool? readRequest = _SettingsFormModel.GetPropertyBoolValue("ReadRequest");
			int? label = _SettingsFormModel.GetPropertyIntValue("Label");
			int? importance = _SettingsFormModel.GetPropertyIntValue("Importance");

			Dravodor.JalmeZo.ApplicationServer.UserSettings.IUserSettingsManager userSettingsManager = _ApplicationController.UserSettingsManager;
			Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.MailSettings mailSettings = userSettingsManager.Settings.Mail;

			// When no mail settings are stored yet, a fresh MailSettings object is filled instead.
			if (mailSettings == null)
				mailSettings = new Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.MailSettings();

			// A missing report flag is stored as false. A missing label or importance keeps
			// whatever value mailSettings already holds.
			if (deliveryRequest.HasValue)
				mailSettings.DeliveryReportRequested = deliveryRequest.Value;
			else
				mailSettings.DeliveryReportRequested = false;
			if (readRequest.HasValue)
				mailSettings.ReadReportRequested = readRequest.Value;
			else
				mailSettings.ReadReportRequested = false;
			if (label.HasValue)
				mailSettings.Label = label.Value;
			if (importance.HasValue)
				mailSettings.Importance = importance.Value;

			// The object is assigned back before SaveSettings, so a newly created instance is the
			// one that gets persisted.
			userSettingsManager.Settings.Mail = mailSettings;
			userSettingsManager.SaveSettings();

			base.Save();
		}
	}
}
