using System;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Pages
{
	/// <summary>
	/// The import itself, which no part held: the departments the chosen sheets list are created under the root department
	/// by DepartmentCreator, whose progress this page shows.
	/// </summary>
	public class ProgressPage : ActionsPage, IAction
	{
		public string Description
		{
			get { return Resource.ActionProcessing; }
		}

		public void BeginTransaction()
		{
		}

		public void Perform(INotificatable actionProgressNotificatable)
		{
			Wizard w = (Wizard)Master;

			// A department that names no template of its own gets the default one.
			if (OID.IsEmptyOrUnspecified(w.DepartmentTemplate))
			{
				throw new ApplicationException(Resource.DefaultDepartmentTemplateNotSpecified);
			}

			DepartmentInfo[] departments = w.ReadDepartments();

			DepartmentCreator creator = new DepartmentCreator(w.Session, w.DepartmentTemplate, w.RootDepartment,
				actionProgressNotificatable, w.AccountManager, w.AccountManager2);
			creator.CreatePrefix = w.CreatePrefix;
			creator.CreateDepartments(departments);
		}

		public void CommitTransaction()
		{
		}

		public void RollbackTransaction()
		{
		}
	}
}
