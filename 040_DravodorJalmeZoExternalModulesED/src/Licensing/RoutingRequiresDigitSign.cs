/*
 * Keeps the stored digital-signature category for routing in step with the license. Enabled reads
 * the license user value named by DIGITAL_SIGN and is true only when that value parses as the
 * boolean true. Validate acts on that flag. When licensed, it drops a leftover component record if
 * the category is missing, then imports the category schema. When unlicensed and the category
 * exists, it deletes both the category and the component record.
 */
using System;
using System.Reflection;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using String = System.String;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing
{
	/// <summary>
	/// Лицензия, разрешающая использование электронной подписи (Движение документов)
	/// </summary>
	internal class RoutingRequiresDigitSign
	{
		/// <summary>
		/// License user value key read by Enabled. Its value counts only if Boolean.TryParse
		/// accepts it as true, for example "True" or "true".
		/// </summary>
		public const string DIGITAL_SIGN = "EDMS_DigitalSignature";

		// ---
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
		public RoutingRequiresDigitSign(IManager manager, IObjectDataManager obj)
		{
			if (manager == null) throw new ArgumentNullException("manager");
			if (obj == null) throw new ArgumentNullException("obj");

			_Manager = manager;
			_Obj = obj;
		}



		// ---
		/// <summary>
		/// Включено ли
		/// </summary>
		public Boolean Enabled
		{
			get
			{
				string strVal = _Manager.GetLicenseUserValue(DIGITAL_SIGN);
				if (String.IsNullOrEmpty(strVal)) return false;

				bool licEnable;
				// A value such as "yes" or "1" fails to parse and disables the feature, the same
				// as a missing or empty value.
				if (!Boolean.TryParse(strVal, out licEnable)) return false;
				if (!licEnable) return false;

				return true;
			}
		}



		// ---
		/// <summary>
		/// Уникальный идентификатор компонента
		/// </summary>
		private static readonly OID _SCHEMA_ID = OIDConverter.FromString("00000000" + "B6AA3565" + "FF01478E" + "8583E172" + "1EF7DFD2");



		/// <summary>
		/// Проверка
		/// </summary>
		public void Validate()
		{
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager cm = _Obj.CategoriesManager;
			bool exists = _Obj.GetExistance(RoutingRequiresDigitalSignature.Category.ID);

			if (Enabled)
			{
				if (!exists)
				{
					// нет компонента, но удаляем представитель (т.к. факт существования обязательно говорит о существовании компонента, но не наоборот)
					_Obj.DeleteObjects(new OID[1] { _SCHEMA_ID });
				}


				// -
				Assembly assembly = Assembly.GetExecutingAssembly();

				// Runs on every licensed Validate call, not only after a stale record was removed.
				// The XML is looked up by this name in the executing assembly, so it must match
				// the resource name compiled into it.
				SchemaVersionUpdater.ImportXMLData(
						_Obj, assembly,
						"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DigitalSignature.Category.RoutingReqDSignature.xml",
						"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DigitalSignature.Objects",
						true);
			}
			else
			{
				if (exists)
				{
					// Both identifiers go in one delete call. If the category is already absent,
					// nothing is deleted here.
					_Obj.DeleteObjects(new OID[2] { RoutingRequiresDigitalSignature.Category.ID, _SCHEMA_ID });
				}
			}
		}
	}
}
