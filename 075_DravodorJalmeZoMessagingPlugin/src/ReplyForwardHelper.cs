/*
 * Opens compose windows for replying to or forwarding a stored message. Each Do* method records
 * the source message and reply type, marks the source as read, and asks BaseMailMessageHelper to
 * build the new outbound message. It then finds the outbound in-place form inside the created
 * window, arranges for the source to be disposed when that form shuts down, attaches reply details
 * taken from the source's sender, and shows the window without blocking. A static method decides
 * which reply and forward buttons apply to a given message category.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using DS;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Класс предназначен для запуска инициализации формы и дальнейшей передачи управления формой нового письма 
	/// </summary>
	public class ReplyForwardHelper : NewMailMessageHelper
	{
		/// <summary>
		/// Возможные кнопки
		/// </summary>
		public enum ReplyForwardButtonsEnum
		{
			/// <summary>
			/// The values act as bit flags, so ReplyAndForward (0x03) equals Reply (0x01) combined
			/// with Forward (0x02).
			/// </summary>
			None = 0x00,
			Reply = 0x01,
			Forward = 0x02,
			ReplyAndForward = 0x03
		}
		private IObjectHolder _SourceMessage;
		private ReplyType _ReplyType;

		private IJalmeZoSession _Session;

		/// <summary>
		/// Предварительное оформление письма для реальной ОТПРАВКИ.
		/// </summary>
		/// <param name="sourceMessage"></param>
		public void DoForward(IObjectHolder sourceMessage, bool exludeBody)
		{
			// A later Do* call on the same instance replaces this field; each form's shutdown
			// disposes the message that form was opened from.
			_SourceMessage = sourceMessage;
			_ReplyType = ReplyType.Forward;

			using (FUIS.SystemWaitCursor waitCursor = new FUIS.SystemWaitCursor())
			{
				OID[] objsToSetRead = new OID[] { _SourceMessage.Id };
				// The source is marked as read before the forward message is built, and the wait
				// cursor stays on until the window is shown.
				ObjectModel.Data.ObjectHolderReadingHelper.SetReadingFlags(_SourceMessage.Session, true, objsToSetRead);
				IObjectHolder hMessage = BaseMailMessageHelper.CreateForwardMessage(_SourceMessage, exludeBody); //EXCCLUDE HTML из BODY если выбор.
				IWindowForm form;
				IOutboundMessageForm ofm = CreateFormForNewMessage(hMessage, _ReplyType, out form);
				if (ofm != null)
				{
					ofm.AfterShutDown += delegate { ((IDisposable)sourceMessage).Dispose(); };
					_AddReplyInfo(sourceMessage, ReplyType.Forward, ofm);
				}
				// The window is shown even when no outbound in-place form was found. In that case
				// there is no disposal hook and no reply details.
				form.Show();
			}
		}

		/// <summary>
		/// Works the same way as DoForward, but builds a reply addressed only under ReplyType.Reply
		/// rules, and the body is always included.
		/// </summary>
		public void DoReply(IObjectHolder sourceMessage)
		{
			_SourceMessage = sourceMessage;
			_ReplyType = ReplyType.Reply;

			using (FUIS.SystemWaitCursor waitCursor = new FUIS.SystemWaitCursor())
			{
				OID[] objsToSetRead = new OID[] { _SourceMessage.Id };
				ObjectModel.Data.ObjectHolderReadingHelper.SetReadingFlags(_SourceMessage.Session, true, objsToSetRead);
				IObjectHolder hMessage = BaseMailMessageHelper.CreateReplyMessage(
					_SourceMessage.Session, _SourceMessage, ReplyType.Reply);
				IWindowForm form;
				IOutboundMessageForm ofm = CreateFormForNewMessage(hMessage, _ReplyType, out form);
				if (ofm != null)
				{
					ofm.AfterShutDown += delegate { ((IDisposable)sourceMessage).Dispose(); };
					_AddReplyInfo(sourceMessage, ReplyType.Reply, ofm);
				}
				form.Show();
			}
		}

		/// <summary>
		/// Works the same way as DoReply, but passes ReplyType.ReplyToAll to the message builder.
		/// </summary>
		public void DoReplyToAll(IObjectHolder sourceMessage)
		{
			_SourceMessage = sourceMessage;
			_ReplyType = ReplyType.ReplyToAll;

			using (FUIS.SystemWaitCursor waitCursor = new FUIS.SystemWaitCursor())
			{
				OID[] objsToSetRead = new OID[] { _SourceMessage.Id };
				ObjectModel.Data.ObjectHolderReadingHelper.SetReadingFlags(_SourceMessage.Session, true, objsToSetRead);
				IObjectHolder hMessage = BaseMailMessageHelper.CreateReplyMessage(_SourceMessage.Session, _SourceMessage, ReplyType.ReplyToAll);
				IWindowForm form;
				IOutboundMessageForm ofm = CreateFormForNewMessage(hMessage, _ReplyType, out form);
				if (ofm != null)
				{
					ofm.AfterShutDown += delegate { ((IDisposable)sourceMessage).Dispose(); };
					_AddReplyInfo(sourceMessage, ReplyType.ReplyToAll, ofm);
				}
				form.Show();
			}
		}

		private void outBoundMessageForm_AfterShutDown(object sender, EventArgs e)
		{
			((IDisposable)_SourceMessage).Dispose();
		}

		/// <summary>
		/// If no sender address can be resolved from the source, ReplyInfo on the form stays unset.
		/// </summary>
		private void _AddReplyInfo(IObjectHolder sourceMessage, ReplyType replyType, IOutboundMessageForm outBoundMessageForm)
		{
			AddressDescription2 addressDescription = BaseMailMessageHelper.GetFromReplyInfo(sourceMessage);
			if (addressDescription == null)
				return;
			outBoundMessageForm.ReplyInfo = new ReplyInfo(sourceMessage, replyType, addressDescription);
		}

		/// <param name="hMessage">Создается пустое сообщение OutboundMessage </param>
		public static void OpenFormForNewMessage(IObjectHolder hMessage, ReplyType replyType)
		{
			// The window is shown modally and disposed by the using block once it closes. The
			// replyType argument is not read here.
			using (IWindowForm form = MailMessageHelper.CreateFormForNewMessage(hMessage))
			{
				IDefaultWindowForm pf = form as IDefaultWindowForm;
				if (pf == null)
					return;

				// Only the first outbound in-place form gets the AfterSend handler.
				foreach (IInplaceFormView inplaceFormView in pf.InplaceFormCollectionContainer)
				{
					if (inplaceFormView.InplaceForm is IOutboundMessageForm)
					{
						(inplaceFormView.InplaceForm as IOutboundMessageForm).AfterSend += new EventHandler(outboundMessageForm_AfterSend);
						break;
					}
				}
				form.ShowModal();
			}
		}

		/// <summary>
		/// The form out parameter is always assigned, even when null is returned. A null result
		/// means either that the window is not an IDefaultWindowForm or that none of its in-place
		/// forms is an outbound message form. Otherwise, the first matching one is returned.
		/// </summary>
		public IOutboundMessageForm CreateFormForNewMessage(IObjectHolder hMessage, ReplyType replyType, out IWindowForm form)
		{
			form = MailMessageHelper.CreateFormForNewMessage(hMessage);
			IDefaultWindowForm pf = form as IDefaultWindowForm;
			if (pf == null)
				return null;

			foreach (IInplaceFormView inplaceFormView in pf.InplaceFormCollectionContainer)
			{
				if (inplaceFormView.InplaceForm is IOutboundMessageForm)
				{
					return inplaceFormView.InplaceForm as IOutboundMessageForm;
				}
			}

			return null;
		}

		/// <summary>
		/// Конструктор с сессией
		/// </summary>
		public ReplyForwardHelper(IJalmeZoSession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Пустой конструктор
		/// </summary>
		public ReplyForwardHelper() { }

		private static void outboundMessageForm_AfterSend(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Заполнение кнопок. Должны ли соответствующие кнопки быть заполнены для этого типа писем.
		/// </summary>
		/// <param name="objectHolder">Объект</param>
		/// <returns>Набор кнопок</returns>
		public static ReplyForwardButtonsEnum GetReplyForwardButtonsToShow(IObjectHolder objectHolder)
		{

			// A null message gets no buttons.
			if (objectHolder == null)
				return ReplyForwardButtonsEnum.None;

			// Outbound is checked first, so a category that inherits from both outbound and
			// inbound takes this path. A draft that was not submitted and sent gets no buttons.
			if (objectHolder.Category.IsOrInheritedFrom(OutboundMessage.CategoryOID))
			{
				if (BaseMailMessageHelper.DetectWasSubmittedAndSended(objectHolder))
					return ReplyForwardButtonsEnum.ReplyAndForward;
				else
					return ReplyForwardButtonsEnum.None;
			}
			else if (objectHolder.Category.IsOrInheritedFrom(InboundMessage.CategoryOID))
			{
				// Received messages can always be replied to and forwarded. Any other category,
				// including delivery reports, can only be forwarded.
				return ReplyForwardButtonsEnum.ReplyAndForward;
			}
			else // Сообщения о доставке, прочтении?
				return ReplyForwardButtonsEnum.Forward;

		}
	}
}
