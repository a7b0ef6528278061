/*
 * Describes a mail-folder container form to the hosting web framework. Most members return fixed
 * metadata: a localized name and description from Resource, an icon path built from the assembly
 * name, and the two categories the container applies to. The container binds to the folder's
 * PR_CONTAINER_CONTENTS attribute, which it exposes both as a tag string and as an attribute name.
 * Its content is rendered by the Mail controller's MailContainerControl action.
 * CreateObjectController gives each call a new MailContainerPartialViewObjectController wired to
 * this info object.
 */
using System.Web.Mvc;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace JalmeZo.Web.Mail.Models.MailContainer
{
	public class MailContainerPartialContainerInfo : JalmeZo.Web.Modules.Containers.IPartialContainerInfo, JalmeZo.Web.Modules.ToolBar.IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo
	{
		#region Constructor

		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static string FormUniqueName = typeof(MailContainerPartialContainerInfo).FullName;

		#endregion

		#region IToolBarInfo Members

		/// <summary>
		/// An empty string is returned, so no toolbar address is supplied.
		/// </summary>
		public string ToolBarUrl
		{
			get {
				return string.Empty;
			}
		}

		#endregion
		
		#region IPartialFormInfo Members

		public string URL
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Определяет место отображения формыв карточке.
		/// </summary>
		public PositionEnum Position
		{
			get { return default(PositionEnum); }
		}

		#endregion

		#region IDocumentCardFormInfo Members

		public string Name
		{
			get { return Resource.MailContainerName; }
		}

		public string Description
		{
			get { return Resource.MailContainerDescription; }
		}

		public string UniqueName
		{
			get { return FormUniqueName; }
		}

		public string Icon
		{
			// The path is built from the assembly's simple name. For an assembly named
			// JalmeZo.Web.Mail the result is
			// /Content/Temp/JalmeZo.Web.Mail.Content.Images.MessagesFolder.png.
			get { return string.Format("/Content/Temp/{0}.{1}", typeof(MailContainerPartialContainerInfo).Assembly.GetName().Name, "Content.Images.MessagesFolder.png"); }
		}

		public int PositionIndex
		{
			get { return 1; }
		}

		public string[] CategoryNames
		{
			get
			{
				// A new array is built on each call, so a caller that changes it does not affect
				// later callers.
				return new string[] {
					MessagesFolder.Category.Name,
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Categories.CategoryUserPrivateStorageName
				};
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return new MailContainerPartialViewObjectController(this, applicationController, partialFormModel);
		}

		#endregion

		#region IContanerInfo Members

		public string ContainerTag
		{
			// Both container members are read from the same PR_CONTAINER_CONTENTS attribute, so
			// the tag and the name always refer to one property.
			get { return MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag.ToStringRepresentation(); }
		}

		public string ContainerAttributeName
		{
			get { return MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Name; }
		}

		#endregion

		#region IControllerFormInfo Members

		/// <summary>
		/// ControllerName and ActionName together name the MVC controller and action that render
		/// the container.
		/// </summary>
		public string ControllerName
		{
			get
			{
				return "Mail";
			}
		}

		public string ActionName
		{
			get
			{
				return "MailContainerControl";
			}
		}

		public bool ShowInLoad
		{
			get { return true; }
		}

		#endregion
	}
}
