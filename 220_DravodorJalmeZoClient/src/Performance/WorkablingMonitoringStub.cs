/*
 * Wraps a monitoring service: each member hands the stats sink a fixed
 * "WorkablingMonitoring.<member>" label and then forwards to the wrapped instance, returning its
 * result unchanged. Only the stats argument is null-checked.
 */
namespace Dravodor.JalmeZo.Client.Performance
{
	public class WorkablingMonitoringStub : Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring
	{
		private IFunctionStats _Stats;
		private Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring _WorkablingMonitoring;

		public WorkablingMonitoringStub(Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring manager, IFunctionStats stats)
		{
			// The constructor parameter is named manager but is stored as the monitoring service.
			// It is not null-checked, unlike stats.
			this._WorkablingMonitoring = manager;
			if (stats == null) throw new System.ArgumentNullException("stats");
			_Stats = stats;
		}
		public Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger ChangePassword()
		{
			_Stats.DoStat("WorkablingMonitoring.ChangePassword");
			// The returned password changer is the wrapped service's object. Calls made on it
			// later send no labels from this stub.
			return _WorkablingMonitoring.ChangePassword();
		}
		public void Logging(string moduleName, string subject, string error, System.DateTime errorTime, Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.LogEventLevel logEventLevel)
		{
			// The label is sent before the log entry is forwarded. All five arguments, including
			// errorTime, pass through unchanged, so the stub adds no timestamp of its own.
			_Stats.DoStat("WorkablingMonitoring.Logging");
			_WorkablingMonitoring.Logging(moduleName, subject, error, errorTime, logEventLevel);
		}
		public void SendTestEmail()
		{
			_Stats.DoStat("WorkablingMonitoring.SendTestEmail");
			_WorkablingMonitoring.SendTestEmail();
		}
	}
}
