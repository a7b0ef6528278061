/*
 * Provides the read-only view of a received message, built on BaseMailForm. On activation, it
 * loads the message into the mail container, hides every recipient list whose text box is empty,
 * and sets captions meant for inbound messages. Two extra commands are handled after the base has
 * processed the command name: showing the raw internet headers in a modal dialog and opening the
 * recipients parameters view. Importance is read from the message and defaults to medium when the
 * property is absent.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Окно просмотра входящих сообщений.
	/// </summary>
	public class InboundMessageForm : BaseMailForm
	{

		public static string UniqueName
		{
			get
			{
				return typeof(InboundMessageForm).FullName;
			}
		}

		protected override string FormUniqueName
		{
			get
			{
				return InboundMessageForm.UniqueName;
			}
		}
		#region Private Methods

		public override void Activate()
		{
			base.Activate();
		}
		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
			// This is set after base initialization, so it overrides anything the base set.
			ReadOnly = true;
		}

		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

		/// <summary>
		/// These public static names must match the identifiers that InboundMessageFormActions
		/// registers. Changing one without the other disconnects the command.
		/// </summary>
		public static string ActionShowHeadName = "ActionShowHead";
		public static string ActionParametrsName = "InboundMessageForm.ActionComboRecipientsControlView";
		private void _ActionShowHead_Perform()
		{
			if (ObjectHolder == null)
				return;
			// Nothing is shown when the message has no stored headers.
			if (ObjectHolder[InboundMessage.PR_INTERNET_HEADERS].Exists)
			{
				byte[] message_headers = ObjectHolder[InboundMessage.PR_INTERNET_HEADERS].BinaryValue;
				// The stored bytes are decoded as UTF-8. The dialog is owned by Parent if it is a
				// window handle holder, and it is disposed as soon as it closes.
				using (ShowMessageHeadersForm showMessageHeaders = new ShowMessageHeadersForm(Encoding.UTF8.GetString(message_headers)))
					showMessageHeaders.ShowDialog(Parent as System.Windows.Forms.IWin32Window);
			}
		}

		protected override MessageImportance _MessageImportance()
		{
			IObjectPropertyHolder ophMessageImportance = ObjectHolder[Message.PR_IMPORTANCE];
			// The stored integer is cast directly to MessageImportance, so a value outside the
			// enum's defined members passes through unchanged.
			if (ophMessageImportance.Exists)
				return (MessageImportance)ophMessageImportance.IntValue;
			return MessageImportance.Medium;
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			((BasePropertiesControl)MailContainer).LoadObject(ObjectHolder, ContextContainerAttribute, ObjectSite);
			// For example, a message with no Bcc recipients leaves that text box empty, so its row
			// is hidden, while From and To stay visible when filled.
			MailContainer.RecipientListControlBlindCopy.Control.Visible = !string.IsNullOrEmpty(MailContainer.RecipientListControlBlindCopy.RichTextBox.RichTextBox.Text);
			MailContainer.RecipientListControlCopy.Control.Visible = !string.IsNullOrEmpty(MailContainer.RecipientListControlCopy.RichTextBox.RichTextBox.Text);
			MailContainer.RecipientListControlFrom.Control.Visible = !string.IsNullOrEmpty(MailContainer.RecipientListControlFrom.RichTextBox.RichTextBox.Text);
			MailContainer.RecipientListControlTo.Control.Visible = !string.IsNullOrEmpty(MailContainer.RecipientListControlTo.RichTextBox.RichTextBox.Text);

			MailContainer.RecipientListControlFrom.LabelText = Resource.RecipientControlFrom_CaptionInb;
			MailContainer.RecipientListControlTo.LabelText = Resource.RecipientControlTo_CaptionInb;
			MailContainer.RecipientListControlCopy.LabelText = Resource.RecipientControlCopy_CaptionInb;
			MailContainer.RecipientListControlBlindCopy.LabelText = Resource.RecipientControlBCopy_CaptionInb;
			MailContainer.RecipientListControlOnBenaf.LabelText = Resource.RecipientControlOnBenaf_CaptionInb;

		}

		#endregion Private Methods

		#region IActionsInfo

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <param name="actionUniqueName">Уникальный идентификатор команды.</param>
		public override void ActionPerform(string actionUniqueName)
		{
			// The base always runs first, including for the two names handled here. Each matching
			// branch returns, so at most one local handler runs.
			base.ActionPerform(actionUniqueName);
			if (actionUniqueName == ActionShowHeadName)
			{
				_ActionShowHead_Perform();
				return;
			}
			if (actionUniqueName == ActionParametrsName)
			{
				_ActionToolStripButtonParams_Click();
				return;
			}

		}

		#endregion IActionsInfo
	}
}
