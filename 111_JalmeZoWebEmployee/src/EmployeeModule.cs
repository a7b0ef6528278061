using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.Employee
{
	/// <summary>
	/// Module entry for the employee card (not in the first commit: each web module assembly needs one
	/// BaseModule subclass for the plug-in loader). It registers the employee form info; the card's
	/// Icon points at Content.Images.employee_16.png under this assembly's name.
	/// </summary>
	public class EmployeeModule : BaseModule
	{
		public override string Title { get { return "EmployeeModule"; } }

		public override Version Version { get { return new Version(1, 0, 0, 0); } }

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			registeredFormInfos.Add(typeof(Models.Employee.EmployeePartialFormInfo));

			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			_AddToList(contentLists, "Content.Images.employee_16.png");
			base.RegisterAdditionalContent(contentLists);
		}
	}
}
