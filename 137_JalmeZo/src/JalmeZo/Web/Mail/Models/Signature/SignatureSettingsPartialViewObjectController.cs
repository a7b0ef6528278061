using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Settings;

namespace JalmeZo.Web.Mail.Models.Signature
{
	/// <summary>
	/// Объект-контроллер для страницы настроек подписей. The part held only its caller (SignatureSettingsFormInfo); written
	/// after MailSettingsPartialViewObjectController. The page's view lists the signatures of the user's private storage
	/// itself and the page has no Save button (ShowSaveButton is false), so there is no form value to load or to save.
	/// </summary>
	internal class SignatureSettingsPartialViewObjectController : BaseSettingsPartialViewObjectController
	{
		public SignatureSettingsPartialViewObjectController(ISettingsFormInfo settingsFormInfo, ApplicationController applicationController, SettingsFormModel settingsFormModel)
			: base(settingsFormInfo, applicationController, settingsFormModel)
		{
		}
	}
}
