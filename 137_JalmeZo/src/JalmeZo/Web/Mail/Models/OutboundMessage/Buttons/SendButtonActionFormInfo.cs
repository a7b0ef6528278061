using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace JalmeZo.Web.Mail.Models.OutboundMessage.Buttons
{
	/// <summary>
	/// The send button on the outbound message card; it has no name, icon or controller of its own.
	/// </summary>
	public class SendButtonActionFormInfo : JalmeZo.Web.Modules.Actions.IPartialActionInfo,
														 JalmeZo.Web.Modules.Forms.IGuestFormInfo
	{
		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static string FormUniqueName = typeof(SendButtonActionFormInfo).FullName;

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
			get { return 1; }
		}

		/// <summary>
		/// The button is offered only for outbound messages.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				return new string[] {
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName
				};
			}
		}

		/// <summary>
		/// No object controller is returned, so the button adds no load or save steps; sending is
		/// driven by the card's SendAfterSave property.
		/// </summary>
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			return null;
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
				// The view is an embedded resource of the plugin assembly, addressed by assembly
				// name and resource name.
				return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.OutboundMessage.Buttons._SendButton.cshtml";
			}
		}

		public PositionEnum Position
		{
			get { return default(PositionEnum); }
		}

		#region IGuestFormInfo members

		/// <summary>
		/// Guest users never see this button.
		/// </summary>
		public bool HideForGuest
		{
			get { return true; }
		}

		#endregion


		#endregion

	}
}
