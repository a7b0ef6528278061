/*
 * Declares an importance button for outbound-message cards, together with its object controller.
 * The info class supplies the button's view path and a sort position of 10. It also hides the
 * message's PR_IMPORTANCE property from the card, and hides the button from guests and in easy
 * mode. After load, the controller copies the importance into a partial form property, falling
 * back to the user's default importance. Before save, it writes that property back to
 * PR_IMPORTANCE. Both directions key the value by FormUniqueName together with the Importance
 * constant.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace JalmeZo.Web.Mail.Models.OutboundMessage.Buttons
{
	public class ImportanceButtonActionFormInfo : JalmeZo.Web.Modules.Actions.IPartialActionInfo,
																	IDocumentCardFormInfoTagsOverride,
																	IGuestFormInfo,
																	IEasyModeFormInfo
	{
		#region Constructor
		
		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static string FormUniqueName = typeof(ImportanceButtonActionFormInfo).FullName;

		/// <summary>
		/// This is the key of the partial property that carries the importance between the
		/// controller and the form.
		/// </summary>
		public const string Importance = "Importance";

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
			get { return 10; }
		}

		public string[] CategoryNames
		{
			get
			{
				return new string[] {
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName,
				};
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			return new ImportanceButtonActionObjectController(this, applicationController, objectModel);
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
				return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.OutboundMessage.Buttons._ImportanceButton.cshtml";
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
				// PR_IMPORTANCE is left out of the card's property list because this button
				// presents that value.
				return new string[] { 
					Message.PR_IMPORTANCE.ToStringRepresentation()
				};
			}
		}
		#endregion

		#region IGuestFormInfo members

		/// <summary>
		/// Returning true keeps the button away from guest users.
		/// </summary>
		public bool HideForGuest
		{
			get { return true; }
		}

		#endregion

		#region IEasyModeFormInfo Members

		/// <summary>
		/// Returning true removes the button in easy mode.
		/// </summary>
		public bool HideInEasyMode
		{
			get { return true; }
		}

		#endregion
	}

	public class ImportanceButtonActionObjectController : BasePartialViewObjectController
	{
		public ImportanceButtonActionObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
			base(formInfo, ApplicationController, partialFormModel)
		{
		}

		/// <summary>
		/// Событие, возникающее после загрузки свойств формы.
		/// </summary>
		public override void AfterLoad()
		{
			// Importance is placed in the form after the properties load and before the base
			// AfterLoad is called.
			_LoadImportance();

			base.AfterLoad();
		}

		public override void BeforeSave()
		{
			// PR_IMPORTANCE is written to the object before the base BeforeSave is called.
			_SaveImportance();

			base.BeforeSave();
		}

		private void _LoadImportance()
		{
			// This helper uses the edited object's own session rather than the application
			// session.
			Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper mailUserSettingsHelper = new Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail.MailUserSettingsHelper(_PartialFormModel.ObjectHolder.Session);
			// Any exception from LoadSettings is ignored, and MailSettings is read below
			// regardless.
			try
			{
				mailUserSettingsHelper.LoadSettings();
			}
			catch	{}

			int importance;

			// The holder read here is PR_IMPORTANCE.
			IObjectPropertyHolder sensitivityHolder = _PartialFormModel.ObjectHolder[Message.PR_IMPORTANCE];

			// A value already stored on the message takes priority, and the user's default applies
			// only when the property is absent. For example, a message without PR_IMPORTANCE shows
			// the default importance, while a message that already has the property keeps its own
			// value.
			if (sensitivityHolder.Exists)
				importance = sensitivityHolder.IntValue;
			else
				importance = mailUserSettingsHelper.MailSettings.Importance;

			_PartialFormModel.SetPartialPropertyValue(ImportanceButtonActionFormInfo.FormUniqueName, ImportanceButtonActionFormInfo.Importance, importance);
		}

		private void _SaveImportance()
		{
			int? importance = _PartialFormModel.GetPartialPropertyIntValue(ImportanceButtonActionFormInfo.FormUniqueName, ImportanceButtonActionFormInfo.Importance);

			// When the form returns no importance value, the message property is left untouched.
			if (importance.HasValue)
				_PartialFormModel.ObjectHolder[Message.PR_IMPORTANCE].IntValue = importance.Value;
		}

		public override string UniqueName
		{
			get { return ImportanceButtonActionFormInfo.FormUniqueName; }
		}
	}
}
