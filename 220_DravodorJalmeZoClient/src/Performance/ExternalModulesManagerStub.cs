/*
 * Wraps an external-modules manager so that every member first hands the stats sink a fixed label
 * of the form "ExternalModulesManager.<member>" and then forwards its arguments unchanged to the
 * wrapped manager. Results come back unchanged. The two constructor arguments are the only state,
 * and nothing is cached or altered. The label goes out before the forward, so a call that throws
 * inside the wrapped manager has still been reported.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
	public class ExternalModulesManagerStub : Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager
	{
		/// <summary>
		/// Inner manager that does the real work. It is stored without a null check, so a null one
		/// only fails on the first forwarded call, after that call's label has been sent.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager _Manager;
		private IFunctionStats _Stats;

		public ExternalModulesManagerStub(Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager manager, IFunctionStats stats)
		{
			this._Manager = manager;
			// Only stats is validated. _Manager is already assigned at this point, but a throw
			// here means the constructor never completes, so no half-built stub escapes.
			if (stats == null) throw new System.ArgumentNullException("stats");
			_Stats = stats;
		}
		public DS.OID RegisterExternalModule(Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation information)
		{
			_Stats.DoStat("ExternalModulesManager.RegisterExternalModule");
			return _Manager.RegisterExternalModule(information);
		}
		public void UnregisterExternalModule(DS.OID externalModuleOID)
		{
			_Stats.DoStat("ExternalModulesManager.UnregisterExternalModule");
			_Manager.UnregisterExternalModule(externalModuleOID);
		}
		public DS.OID[] ExternalModuleOIDs
		{
			get
			{
				// The label is sent on every property read. A caller that reads ExternalModuleOIDs
				// repeatedly in a loop produces one label per read, and each read reaches the
				// wrapped manager.
				_Stats.DoStat("ExternalModulesManager.ExternalModuleOIDs");
				return _Manager.ExternalModuleOIDs;
			}
		}
		public Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation[] GetExternalModules(params DS.OID[] oids)
		{
			_Stats.DoStat("ExternalModulesManager.GetExternalModules");
			// The params array is forwarded as the same array object, not re-expanded.
			// GetExternalModules() with no arguments passes an empty array, and an explicit null
			// passes null through.
			return _Manager.GetExternalModules(oids);
		}
		public Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation GetExternalModuleByName(string name)
		{
			_Stats.DoStat("ExternalModulesManager.GetExternalModuleByName");
			return _Manager.GetExternalModuleByName(name);
		}
		public Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation GetExternalModuleByURL(string url)
		{
			_Stats.DoStat("ExternalModulesManager.GetExternalModuleByURL");
			return _Manager.GetExternalModuleByURL(url);
		}
		public void ChangeExternalModule(Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation information)
		{
			_Stats.DoStat("ExternalModulesManager.ChangeExternalModule");
			_Manager.ChangeExternalModule(information);
		}
		public void StartExternalModule(DS.OID oid)
		{
			_Stats.DoStat("ExternalModulesManager.StartExternalModule");
			_Manager.StartExternalModule(oid);
		}
		public void StopExternalModule(DS.OID oid)
		{
			_Stats.DoStat("ExternalModulesManager.StopExternalModule");
			_Manager.StopExternalModule(oid);
		}
		public void OnewayStopExternalModule(DS.OID oid)
		{
			// This member has its own label, distinct from StopExternalModule's, so the two stop
			// paths are reported apart even though both only forward the oid.
			_Stats.DoStat("ExternalModulesManager.OnewayStopExternalModule");
			_Manager.OnewayStopExternalModule(oid);
		}
		public void RestartExternalModule(DS.OID oid)
		{
			_Stats.DoStat("ExternalModulesManager.RestartExternalModule");
			_Manager.RestartExternalModule(oid);
		}
		public object GetExternalModuleInterface(string name, string interfaceName)
		{
			_Stats.DoStat("ExternalModulesManager.GetExternalModuleInterface");
			return _Manager.GetExternalModuleInterface(name, interfaceName);
		}
		public object GetExternalModuleInterfaceByOID(DS.OID oid, string interfaceName)
		{
			_Stats.DoStat("ExternalModulesManager.GetExternalModuleInterfaceByOID");
			return _Manager.GetExternalModuleInterfaceByOID(oid, interfaceName);
		}
		public void ReportExternalModulePotentialConnectivityProblem(DS.OID oid)
		{
			_Stats.DoStat("ExternalModulesManager.ReportExternalModulePotentialConnectivityProblem");
			_Manager.ReportExternalModulePotentialConnectivityProblem(oid);
		}
	}
}
