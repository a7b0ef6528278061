/*
 * Controls the employee partial view. Before the base load it forces view-only mode, and after it
 * hides each custom partial container that carries a container tag.
 */
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;

namespace JalmeZo.Web.Employee.Models.Employee
{
	public class EmployeePartialObjectController : BasePartialViewObjectController
	{
		public EmployeePartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
				: base(formInfo, ApplicationController, partialFormModel)
		{ }

		public override string UniqueName
		{
			get { return EmployeePartialFormInfo.FormUniqueName; }
		}
		
		public override void BeforeLoad()
		{
			// Edit mode is set before base.BeforeLoad so that the base loading step already runs
			// in view-only mode.
			_PartialFormModel.EditMode = EditMode.ViewOnly;
			base.BeforeLoad();
			// Runs after base.BeforeLoad, so the visibility set here is applied on top of whatever
			// the base step left.
			_HideAttachmentForm();
		}

		private void _HideAttachmentForm()
		{
			foreach (var formInfoHolder in _PartialFormModel.FormInfosHolders)
			{
				var customPartial = formInfoHolder.FormInfo as CustomPartialContainerInfo;
				// Holders of other form types, or with a blank or whitespace container tag, keep
				// their visibility unchanged.
				if (customPartial != null && !string.IsNullOrWhiteSpace(customPartial.ContainerTag))
				{
					formInfoHolder.Visible = false;
				}
			}
		}
	}
}
