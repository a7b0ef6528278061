using System;
using System.Reflection;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing
{
	/// <summary>
	/// Лицензия, разрешащая сохранение названия папки и контейнера для точек с действующими лицами
	/// </summary>
	internal class ActingUsersInWorkflowPoints
	{
		/// <summary>
		/// Менеджер лицензий
		/// </summary>
		private IManager _Manager;

		/// <summary>
		/// Менеджер данных с объектами
		/// </summary>
		private IObjectDataManager _Obj;


		// ---
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="manager">Менеджер лицензий</param>
		/// <param name="obj">Менеджер данных с объектами</param>
		public ActingUsersInWorkflowPoints(IManager manager, IObjectDataManager obj)
		{
			if (manager == null) throw new ArgumentNullException("manager");
			if (obj == null) throw new ArgumentNullException("obj");

			_Manager = manager;
			_Obj = obj;
		}



		/// <summary>
		/// Разрешено ли хранить действующих от имени сотрудников в путях МД(папка, контейнер) в параметрах копий
		/// </summary>
		public static bool StoreActingUsersInWorkflowPointsAllowed(IManager licManager)
		{
			if (licManager == null) throw new ArgumentNullException("licManager");

			// Same parsing rule as the other license flags: only a value that Boolean.TryParse
			// reads as true enables the feature; anything else, including an absent key, disables
			// it.
			string strVal = licManager.GetLicenseUserValue("EDMS_Workflows_StoreActingUsersInWorkflowPoints");
			if (String.IsNullOrEmpty(strVal)) return false;

			bool licEnable;
			if (!Boolean.TryParse(strVal, out licEnable)) return false;
			if (!licEnable) return false;

			return true;
		}

		private static readonly OID _SCHEMA_ID = OIDConverter.FromString("00000000" + "E5C0EF3D" + "686E425E" + "9B18D960" + "437DD27C");



		// ---
		/// <summary>
		/// Проверка
		/// </summary>
		public void Validate()
		{
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager cm = _Obj.CategoriesManager;
			bool exists = _Obj.GetExistance(PointWithActingInformation.Category.ID);

			// The static check reads the license through the same manager given to the
			// constructor, so Validate and outside callers see one answer.
			if (StoreActingUsersInWorkflowPointsAllowed(_Manager))
			{
				if (!exists)
				{
					// нет компонента, но удаляем представитель (т.к. факт существования обязательно говорит о существовании компонента, но не наоборот)
					_Obj.DeleteObjects(new OID[1] { _SCHEMA_ID });
				}


				// -
				Assembly assembly = Assembly.GetExecutingAssembly();

				SchemaVersionUpdater.ImportXMLData(
						_Obj, assembly,
						"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Point with acting user information.xml",
						"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.CopyReferencePoint",
						true);
			}
			else
			{
				if (exists)
				{
					// Category and component record go together, matching the enable path, which
					// expects neither to be present.
					_Obj.DeleteObjects(new OID[2] { PointWithActingInformation.Category.ID, _SCHEMA_ID });
				}
			}
		}
	}
}
