using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing
{
	/// <summary>
	/// Разрешение редиректа заданий
	/// </summary>
	internal class TasksRedirect
	{
		/// <summary>
		/// Текущаю сессия
		/// </summary>
		private ISession _Session;



		// ---
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="session">Текущая сессия</param>
		public TasksRedirect(ISession session)
		{
			if (session == null) throw new ArgumentNullException("session");

			_Session = session;
		}



		/// <summary>
		/// Выполнить проверку
		/// </summary>
		public void Validate()
		{
			// When the redirect category is absent, there is nothing to link, so the employee
			// category is left as it is.
			if (!_Session.ObjectDataManager.GetExistance(Schema.TasksRedirect.Category.ID))
				// не определение обработки, ничего не делаем
				return;

			// нужно убедиться, что наследник (сотрудник) действительно имеет это определение в качестве своего предка,
			// т.к. отсутствие наследования может произойти в результате разного рода вмешательств в работу системы (например, путем объединения баз)
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager cm = _Session.ObjectDataManager.CategoriesManager;

			// The check keeps the method idempotent: appending the parent again on every run could
			// add a duplicate link.
			if (cm.IsOrInheritedFrom(Employee.Category.OID, Schema.TasksRedirect.Category.ID))
				// уже проведено наследование
				return;

			// установим наследование
			cm.AppendParentCategories(Employee.Category.OID, new OID[]{Schema.TasksRedirect.Category.ID});
		}
	}
}
