/*
 * Builds the command list for the inbound message form. It copies every BaseMailFormActions entry
 * and then adds two commands whose identifiers are the form's static action names: show headers
 * and the recipients parameters view. A new array is returned on every read.
 */
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Класс действий для формы <see cref="InboundMessageForm"/>.
	/// </summary>
	public static class InboundMessageFormActions
	{
		/// <summary>
		/// Возвращает информацию о всех командах формы <see cref="InboundMessageForm"/>.
		/// </summary>
		public static IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> lst = new List<IActionInfo>();
				lst.AddRange(BaseMailFormActions.ActionInfos);
				ActionInfo ai;

				// Shown as an image alone, with an empty second text, in the "Actions" group.
				ai = new ActionInfo(
					JalmeZo.Messaging.Plugin.InboundMessageForm.ActionShowHeadName,
					Resource.ActionShowHeaders, string.Empty, Resource.text_align_justified, -1,
					ToolStripItemDisplayStyle.Image, false,
					"Actions", null, true,
					Shortcut.None, 7);
				lst.Add(ai);

				// This one goes under the standard File menu and carries 11 in the fifth argument,
				// where the headers command has -1.
				ai = new ActionInfo(JalmeZo.Messaging.Plugin.InboundMessageForm.ActionParametrsName,
					Resource.ActionComboRecipientsControlView_Text, Resource.ActionParametersInboundMessageDesc, Resource.ActionComboRecipientsControlView_Image, 11,
					ToolStripItemDisplayStyle.ImageAndText, true,
					StandardMenuNames.MenuItemFile, null, true,
					Shortcut.None, 6);
				lst.Add(ai);

				return lst.ToArray();
			}
		}
	}

}
