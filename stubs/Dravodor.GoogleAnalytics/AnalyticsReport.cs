// Stand-in for AnalyticsReport of the outside usage-analytics library Dravodor.GoogleAnalytics, written from
// its callers (parts 073, 091, 161). It sends nothing anywhere (no network at all): each event is only
// written to System.Diagnostics.Trace, so the callers run as they would with the real library.
using System;
using System.Diagnostics;

namespace Dravodor.GoogleAnalytics
{
	public class AnalyticsReport
	{
		private readonly string _Account;

		public AnalyticsReport(string account)
		{
			_Account = account;
		}

		public void TrackEvent(string category, string action, string label)
		{
			Trace.WriteLine(string.Format("Analytics {0} (not sent): event '{1}' / '{2}' / '{3}'", _Account, category, action, label));
		}

		public void ReportInformation(string ownerAndVersion, string organizationName, string serverID, int workingDays,
			int librariesCount, DateTime firstStartDate, DateTime reportDate)
		{
			Trace.WriteLine(string.Format("Analytics {0} (not sent): information '{1}' / '{2}' / {3}, {4} days, {5} libraries, first start {6:yyyy-MM-dd}, report {7:yyyy-MM-dd}",
				_Account, ownerAndVersion, organizationName, serverID, workingDays, librariesCount, firstStartDate, reportDate));
		}
	}
}
