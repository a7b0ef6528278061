/*
 * Controls the outbound-message card. Before load, and after a save that does not send,
 * _ConfigureVisibility runs. It switches the form to view-only once the message counts as sent,
 * and to edit-only otherwise. It shows the tracking-messages container only for sent messages
 * whose icon index is NewMail. After save, a true SendAfterSave partial property makes the
 * controller send the message through BaseMessagingHelper and ask for the window to close.
 * DetectWasSubmittedAndSended judges sent state from PR_MESSAGE_FLAGS.
 */
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace JalmeZo.Web.Mail.Models.OutboundMessage
{
	/// <summary>
	/// Объект-контроллер карточки исходящего сообщения.
	/// </summary>
	public class OutboundMessageDocumentCardPartialViewObjectController : DocumentCardPartialViewObjectController
	{
		#region Constructor
		
		public OutboundMessageDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
			base(formInfo, ApplicationController, partialFormModel)
		{
		}

		#endregion

		#region BasePartialViewObjectController members

		public override void BeforeLoad()
		{
			// Edit mode and container visibility are set before the base BeforeLoad is called.
			_ConfigureVisibility();
			base.BeforeLoad();
		}

		#region AfterSave

		/// <summary>
		/// Происходит при отправки сообщения
		/// </summary>
		public override void AfterSave()
		{
			bool? sendAfterSave = _PartialFormModel.GetPartialPropertyBoolValue(OutboundMessageDocumentCardPartialFormInfo.FormUniqueName, OutboundMessageDocumentCardPartialFormInfo.SendAfterSave);
				
			// Both null and false skip sending; only an explicit true sends.
			if (sendAfterSave == true)
			{
				// Sending happens in AfterSave, once the object has been saved, and uses its
				// session and id.
				BaseMessagingHelper.SendMail(_PartialFormModel.ObjectHolder.Session, _PartialFormModel.ObjectHolder.Id);

				//Указываем, что нужно закрыть окно, так как сообщение отправлено
				_PartialFormModel.SetPartialPropertyValue(SystemCommandsNames.FormUniqueName, SystemCommandsNames.CloseWindow, true);
			}
			else
			{
				// When the message is not sent, edit mode and container visibility are recomputed
				// from the saved state.
				_ConfigureVisibility();
			}

			base.AfterSave();
		}

		#endregion

		private void _ConfigureVisibility()
		{
			bool isContainerVisible;

			if (DetectWasSubmittedAndSended(_PartialFormModel.ObjectHolder))
			{
				_PartialFormModel.EditMode = EditMode.ViewOnly;

				// The value -1 is used when PR_ICON_INDEX is absent.
				int messageIcon = -1;

				IObjectPropertyHolder messageIconHolder = _PartialFormModel.ObjectHolder[Message.PR_ICON_INDEX];

				if (messageIconHolder.Exists)
					messageIcon = messageIconHolder.IntValue;

				// Список получателей виден только для непрочитанных сообщений
				isContainerVisible = messageIcon == (int)MessageIconIndex.NewMail;
			}
			else
			{
				_PartialFormModel.EditMode = EditMode.EditOnly;
				isContainerVisible = false;
			}

			//Ищем форму со списком отслеживаний, и скрываем или отображаем ее.
			foreach (FormInfoHolder formInfoHolder in _PartialFormModel.FormInfosHolders)
			{
				// Only the first form with a matching unique name is changed, because the loop
				// stops there. If no form matches, nothing is changed.
				if (string.CompareOrdinal(formInfoHolder.FormInfo.UniqueName, TrackingMessage.TrackingMessagesPartialContainerInfo.FormUniqueName) == 0)
				{
					formInfoHolder.Visible = isContainerVisible;
					break;
				}
			}
		}

		public static bool DetectWasSubmittedAndSended(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder)
		{
			IObjectPropertyHolder messageFlagsHolder = objectHolder[Message.PR_MESSAGE_FLAGS];
			// A message counts as sent only when the flags property exists and the MSGFLAG_UNSENT
			// bit is clear; a missing property means not sent. For example, flags of 0 give true,
			// while any flags value with the unsent bit set gives false.
			return (messageFlagsHolder != null && messageFlagsHolder.Exists && (messageFlagsHolder.IntValue & (int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageFlags.MSGFLAG_UNSENT) == 0);
		}

		#endregion


		public override string UniqueName
		{
			get { return OutboundMessageDocumentCardPartialFormInfo.FormUniqueName; }
		}
	}
}
