/*
 * Describes the employee partial form to the forms module: its view path, placement, display name,
 * icon and target category, plus the controller to create for each request. It also names the
 * forms this one overrides, mixing literal type names with a constant taken from the document card
 * form.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Employee.Models.Employee
{
	/// <summary>
	/// Registers the employee view for the "JalmeZo.System.User" category, placed at the bottom
	/// with index 1.
	/// </summary>
	public class EmployeePartialFormInfo : IPartialFormInfo, IFormInfoOverride
	{
		/// <summary>
		/// The full type name serves as the unique name, and EmployeePartialObjectController reads
		/// it as well, so renaming or moving this class changes the key both of them share.
		/// </summary>
		public static string FormUniqueName = typeof(EmployeePartialFormInfo).FullName;

		public string URL { get { return "~/Views/Employee/_Show.cshtml"; } }
		public PositionEnum Position { get { return PositionEnum.Bottom; } }
		public int PositionIndex { get { return 1; } }
		public string Name { get { return Resource.EmployeeName; } }
		public string Description { get { return string.Empty; } }
		public string UniqueName { get { return FormUniqueName; } }
		public string Icon { get { return "/Content/Temp/JalmeZo.Web.Employee.Content.Images.employee_16.png"; } }
		public string[] CategoryNames { get { return new[] { "JalmeZo.System.User" }; } }

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			// A new controller is created on every call, bound to this info object, the calling
			// application controller and the given form model.
			return new EmployeePartialObjectController(this, applicationController, partialFormModel);
		}

		public string[] OverridenFromsUniqueNames
		{
			get { return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo", Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo.FormUniqueName, "JalmeZo.Web.Attachment.Models.Attachment.AddAttachmentButtonActionFormInfo", "JalmeZo.Web.Attachment.Models.Attachment.AttachmentBarActionFormInfo", "JalmeZo.Web.Attachment.Models.Attachment.AttachmentPartialContainerInfo" }; }
		}
	}
}
