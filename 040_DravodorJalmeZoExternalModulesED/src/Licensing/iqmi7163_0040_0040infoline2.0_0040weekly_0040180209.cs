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
	/// Лицензия, разрешающая использование статуса выполнения в мультипоточном и итеративном состояниях
	/// </summary>
	internal class WorkflowExecutionStatus
	{
		/// <summary>
		/// Лицензия, разрешающая использование статуса выполнения в мультипоточном и итеративном состояниях
		/// </summary>
		public const string WORKFLOW_EXECUTION_STATUS = "EDMS_Workflows_ExecutionStatus";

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
		public WorkflowExecutionStatus(IManager manager, IObjectDataManager obj)
		{
			if (manager == null) throw new ArgumentNullException("manager");
			if (obj == null) throw new ArgumentNullException("obj");

			_Manager = manager;
			_Obj = obj;
		}



		// -
		public static bool WorkFlowExecutionStatusLicensed(IManager licManager)
		{
			// Unlike the other flag readers, this one has no null guard, so a null manager fails
			// with NullReferenceException.
			string strVal = licManager.GetLicenseUserValue(WORKFLOW_EXECUTION_STATUS);
			if (String.IsNullOrEmpty(strVal)) return false;

			bool licEnable;
			if (!Boolean.TryParse(strVal, out licEnable)) return false;
			if (!licEnable) return false;

			return true;
		}

		// ---
		/// <summary>
		/// Включено ли
		/// </summary>
		public Boolean Enabled
		{
			get
			{
				return WorkFlowExecutionStatusLicensed(_Manager);
			}
		}



		// ---
		/// <summary>
		/// Уникальный идентификатор компонента
		/// </summary>
		private static readonly OID _SCHEMA_ID = OIDConverter.FromString("00000000" + "A251B9AB" + "047640C0" + "B304AF06" + "6DF1027A");



		/// <summary>
		/// Проверка
		/// </summary>
		public void Validate()
		{
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager cm = _Obj.CategoriesManager;

			// ExecutionStatus category existence drives the same clear-and-import or delete cycle
			// as the other license switches.
			bool exists = _Obj.GetExistance(ExecutionStatus.Category.ID);

			if (Enabled)
			{
				if (!exists)
				{
					// нет компонента, но удаляем представитель (т.к. факт существования обязательно говорит о существовании компонента, но не наоборот)
					_Obj.DeleteObjects(new OID[1] { _SCHEMA_ID });
				}


				// -
				Assembly assembly = Assembly.GetExecutingAssembly();

				// Runs on each validation while licensed, with the forcing flag set, so the
				// category is re-imported every time.
				SchemaVersionUpdater.ImportXMLData(
						_Obj, assembly,
						"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.ExecutionStatus.Category.ExecutionStatus.xml",
						"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.ExecutionStatus.Resource",
						true);
			}
			else
			{
				if (exists)
				{
					// Removing both identifiers keeps the rule that the component record never
					// outlives its category.
					_Obj.DeleteObjects(new OID[2] { ExecutionStatus.Category.ID, _SCHEMA_ID });
				}
			}
		}
	}
}
