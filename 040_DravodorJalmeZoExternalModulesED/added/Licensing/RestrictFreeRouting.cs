// No part defined it; written from its caller, Configuration/Configuration.cs, which validates it on start beside the
// other licensed parts of the routing schema (Licensing/*.cs). The licence key and the document category it governs
// are those the clients read (037 DesignerForm, 074 RoutesController, 097 ObjectFormController): with the licence
// value true, routes of documents of that category are restricted to the routing groups. The schema files that the
// sibling validators import stand in no part, so this one deploys nothing: it reports a licensed restriction whose
// category is missing.
using System;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;

using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing
{
	/// <summary>
	/// Лицензия, ограничивающая свободную маршрутизацию документов группами доступа
	/// </summary>
	internal class RestrictFreeRouting
	{
		/// <summary>
		/// License user value key; only a value that Boolean.TryParse reads as true turns the restriction on.
		/// </summary>
		public const string RESTRICT_FREE_ROUTING = "EDMS_Workflows_RestrictFreeRoutingByGroups";

		/// <summary>
		/// Категория документов, для которых ограничивается свободная маршрутизация
		/// </summary>
		public static readonly OID CategoryID = OIDConverter.FromString("000000046D1510F9DC8A4137B0BCE3C2099EA6CD");

		private IManager _Manager;

		private IObjectDataManager _Obj;

		public RestrictFreeRouting(IManager manager, IObjectDataManager obj)
		{
			if (manager == null) throw new ArgumentNullException("manager");
			if (obj == null) throw new ArgumentNullException("obj");

			_Manager = manager;
			_Obj = obj;
		}

		/// <summary>
		/// Включено ли
		/// </summary>
		public Boolean Enabled
		{
			get
			{
				string strVal = _Manager.GetLicenseUserValue(RESTRICT_FREE_ROUTING);
				if (String.IsNullOrEmpty(strVal)) return false;

				bool licEnable;
				if (!Boolean.TryParse(strVal, out licEnable)) return false;
				return licEnable;
			}
		}

		/// <summary>
		/// Проверка
		/// </summary>
		public void Validate()
		{
			if (Enabled && !_Obj.GetExistance(CategoryID))
				TraceSources.Main.Instance.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
					"RestrictFreeRouting: the licence restricts free routing, but the category {0} does not exist.", OIDConverter.ToString(CategoryID));
		}
	}
}
