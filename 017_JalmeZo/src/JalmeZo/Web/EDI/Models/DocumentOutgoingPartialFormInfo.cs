/*
 * Declares the outgoing-document partial container form: its plugin view path, wide top placement
 * at index 7, display name, icon, category, and the EDI operators group allowed to see it. Its
 * container is tied to the Records attribute of DocumentOutgoing, and it names the EDI controller
 * and its DocumentOutgoingControl action, with ShowInLoad set to false.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.EDI.Models
{
	public class DocumentOutgoingPartialFormInfo : IPartialContainerInfo, IToolBarInfo, IFormInfoUserGroup, JalmeZo.Web.Modules.IControllerFormInfo
	{
		/// <summary>
		/// The full type name serves as the form key, so renaming or moving the class changes it.
		/// </summary>
		public static string FormUniqueName = typeof(DocumentOutgoingPartialFormInfo).FullName;

		public string ToolBarUrl { get { return string.Empty; } }

		public string URL { get { return "~/Plugin/JalmeZo.Web.EDI.dll/JalmeZo.Web.EDI.Views._EDIDocumentOutgoingControl.cshtml"; } }

		public PositionEnum Position { get { return PositionEnum.TopWide; } }

		public int PositionIndex { get { return 7; } }

		public string Name { get { return Resources.DocumentOutgoingPartialFormName; } }

		public string Description { get { return string.Empty; } }

		public string UniqueName { get { return FormUniqueName; } }

		public string Icon { get { return "/Content/Temp/JalmeZo.Web.EDI.Content.Images.Sending_EDI_image.png"; } }

		public string[] CategoryNames { get { return new string[] { "JalmeZo.EDI.Outgoing.Document" }; } }

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return null;
		}

		/// <summary>
		/// The Records attribute tag is converted with ToStringRepresentation, so the container is
		/// identified by that text.
		/// </summary>
		public string ContainerTag { get { return DocumentOutgoing.Attributes.Records.Tag.ToStringRepresentation(); } }

		public string ContainerAttributeName { get { return "PTAH send records"; } }

		public string ControllerName { get { return "EDI"; } }

		public string ActionName { get { return "DocumentOutgoingControl"; } }

		public bool ShowInLoad { get { return false; } }

		public DS.OID[] UserGroups { get { return new DS.OID[] { Groups.EDIOperators }; } }
	}
}
