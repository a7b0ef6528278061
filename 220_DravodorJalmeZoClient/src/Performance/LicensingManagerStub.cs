/*
 * Forwards each licensing-manager member to a wrapped instance after handing the stats sink a
 * "LicensingManager.<member>" label. Licence calls therefore show up by member name without any
 * change to their arguments or results.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
	public class LicensingManagerStub : Dravodor.JalmeZo.ApplicationServer.Licensing.IManager
	{
		private Dravodor.JalmeZo.ApplicationServer.Licensing.IManager _Manager;
		private IFunctionStats _Stats;

		public LicensingManagerStub(Dravodor.JalmeZo.ApplicationServer.Licensing.IManager manager, IFunctionStats stats)
		{
			this._Manager = manager;
			// stats must be non-null. manager is taken as given, so a null manager only fails when
			// a member is first used.
			if (stats == null) throw new System.ArgumentNullException("stats");
			_Stats = stats;
		}
		public string ServerLicenseID
		{
			get
			{
				_Stats.DoStat("LicensingManager.ServerLicenseID");
				return _Manager.ServerLicenseID;
			}
		}
		public string ServerLicenseIDSignedXml
		{
			get
			{
				_Stats.DoStat("LicensingManager.ServerLicenseIDSignedXml");
				return _Manager.ServerLicenseIDSignedXml;
			}
		}
		public string GetLicenseUserValue(string key)
		{
			_Stats.DoStat("LicensingManager.GetLicenseUserValue");
			return _Manager.GetLicenseUserValue(key);
		}
		public System.String[] GetLicenseUserValues(params string[] keys)
		{
			_Stats.DoStat("LicensingManager.GetLicenseUserValues");
			return _Manager.GetLicenseUserValues(keys);
		}
		public void EnsureObjectCreationAllowed()
		{
			// The label goes out before the forwarded check runs, so a call in which the wrapped
			// EnsureObjectCreationAllowed throws is still reported.
			_Stats.DoStat("LicensingManager.EnsureObjectCreationAllowed");
			_Manager.EnsureObjectCreationAllowed();
		}
	}
}
