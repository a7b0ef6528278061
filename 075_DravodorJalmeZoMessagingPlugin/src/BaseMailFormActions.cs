/*
 * Builds the list of commands for the base mail form. Each read of ActionInfos starts a new list
 * with the inherited BasePropertiesControlActions entries and then appends six mail commands:
 * reply, reply to all, forward, print, save as and move to wastebasket. It returns a new array
 * each time, so callers may change their copy without affecting later reads. Derived forms, such
 * as the inbound form's action list, add this array to their own.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Команды базовой формы для работы с сообщениями.
	/// </summary>
	public static class BaseMailFormActions
	{
		/// <summary>
		/// Возвращает информацию о всех командах формы <see cref="BaseMailForm"/>.
		/// </summary>
		public static IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> lst = new List<IActionInfo>();

				// The base entries go first, so the mail commands always follow them in the
				// resulting array.
				lst.AddRange(BasePropertiesControlActions.ActionInfos);

				ActionInfo ai;

				ai = new ActionInfo(
					ActionNames.Reply,
					Resource.ActionReply, Resource.ActionReply, Resource.ImageMailReply, -1,
					ToolStripItemDisplayStyle.ImageAndText, true,
					"Actions", null, true,
					Shortcut.None, 4);
				lst.Add(ai);

				ai = new ActionInfo(
					ActionNames.ReplyToAll,
					Resource.ActionReplyToAll, Resource.ActionReplyToAll, Resource.MailReplyToAll, -1,
					ToolStripItemDisplayStyle.ImageAndText, true,
					"Actions", null, true,
					Shortcut.None, 5);
				lst.Add(ai);

				ai = new ActionInfo(
					ActionNames.Forward,
					Resource.ActionForward, Resource.ActionForward, Resource.ImageMailForward, -1,
					ToolStripItemDisplayStyle.ImageAndText, true,
					"Actions", null, true,
					Shortcut.None, 6);
				lst.Add(ai);

				// Print is the only "Actions" entry shown as an image alone, without text.
				ai = new ActionInfo(
					ActionNames.Print,
					Resource.ActionPrintText, Resource.ActionPrintText, Resource.Printer, -1,
					ToolStripItemDisplayStyle.Image, true,
					"Actions", null, true,
					Shortcut.None, 9);
				lst.Add(ai);

				// Save as goes under the standard File menu rather than the "Actions" group, with
				// an empty string as its second text.
				ai = new ActionInfo(
					ActionNames.SaveAs,
					Resource.SaveAsButtonText, string.Empty, Resource.SaveAsImage, -1,
					ToolStripItemDisplayStyle.ImageAndText, false,
					ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, true,
					Shortcut.None, 2);
				lst.Add(ai);

				// This entry alone has a specific value (30) in the fifth argument instead of -1,
				// and -1 in the last argument where the others have small positive numbers.
				ai = new ActionInfo(
					ActionNames.MoveToWastebasket,
					Resource.ActionMoveToWastebasket, Resource.ActionMoveToWastebasketDesc, Resource.MailDelete1, 30,
					ToolStripItemDisplayStyle.ImageAndText, true,
					"Actions", null, true,
					Shortcut.None, -1);
				lst.Add(ai);

				return lst.ToArray();
			}
		}
	}
}
