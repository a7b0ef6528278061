/*
 * Describes the incoming-document partial form: its view path, bottom-centre placement at index 8,
 * display name, icon, the single category it applies to and the EDI operators group allowed to see
 * it. Its static name fields are the keys that the helper and object controller use to save and
 * read the form's values. CreateObjectController gives each form model a new
 * DocumentIncomingPartialObjectController.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

namespace JalmeZo.Web.EDI.Models
{
	public class DocumentIncomingPartialFormInfo : IPartialFormInfo, IFormInfoUserGroup
	{
		/// <summary>
		/// The full type name doubles as the form key, so renaming or moving the class changes the
		/// key under which all of this form's values are saved and read.
		/// </summary>
		public static string FormUniqueName = typeof(DocumentIncomingPartialFormInfo).FullName;

		public static string DocumentNotDeliveredEDIProperyName = "DocumentNotDeliveredEDI";

		public static string TemplateCodeProperyName = "TemplateCode";
		public static string EDRPOUTemplateOwnerProperyName = "EDRPOUTemplateOwner";
		public static string FileNameProperyName = "FileName";

		public static string FileNameReceiptProperyName = "FileNameReceipt";

		public string URL { get { return "~/Views/_EDIDocumentIncomingControl.cshtml"; } }

		public PositionEnum Position { get { return PositionEnum.BottomCenter; } }

		public int PositionIndex { get { return 8; } }

		public string Name { get { return Resources.DocumentIncomingPartialFormName; } }

		public string Description { get { return string.Empty; } }

		public string UniqueName { get { return FormUniqueName; } }

		public string Icon { get { return "/Content/Temp/JalmeZo.Web.EDI.Content.Images.ptah1.png"; } }

		public string[] CategoryNames { get { return new string[] { "JalmeZo.EDI.Incoming.Document" }; } }

		public DS.OID[] UserGroups { get { return new DS.OID[] { Groups.EDIOperators }; } }

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return new DocumentIncomingPartialObjectController(this, applicationController, partialFormModel);
		}
	}
}
