/*
 * Controls the partial view keyed by EmployeesPartialFormInfo's unique name and sets view-only
 * mode before the base load runs. Unlike EmployeePartialObjectController, it leaves every
 * container's visibility as the base step sets it.
 */
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Employee.Models.Employee
{
	internal class EmployeesPartialObjectController : BasePartialViewObjectController
	{
		public EmployeesPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{
		}

		public override string UniqueName
		{
			get { return EmployeesPartialFormInfo.FormUniqueName; }
		}
		
		public override void BeforeLoad()
		{
			_PartialFormModel.EditMode = EditMode.ViewOnly;
			base.BeforeLoad();
		}
	}
}
