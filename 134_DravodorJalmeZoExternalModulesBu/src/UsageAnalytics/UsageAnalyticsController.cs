/*
 * Ticks every 600000 ms, ten minutes, and on a tick whose local hour is 1 through 5 makes at most
 * one AnalyticsReport.DoReportIfServerAlive attempt per calendar day for the held session.
 * Exceptions from a tick are swallowed. Dispose stops and disposes the timer and drops the
 * session.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.Feedback;
using System;
using System.Timers;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsageAnalytics
{
	internal class UsageAnalyticsController : Dravodor.TemplateLibrary.Disposable
	{
		private ISession _Session;

		private System.Timers.Timer _Timer;

		private DateTime _LastAttempt;

		public UsageAnalyticsController(ISession session)
		{
			_Session = session;
			_Timer = new System.Timers.Timer();
			_Timer.Interval = 600000.0;
			_Timer.Elapsed += _Timer_Elapsed;
			_Timer.Enabled = true;
		}

		private void _Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				DateTime now = DateTime.Now;
				if (now.Hour < 1 || now.Hour > 5)
				{
					return;
				}
				if (_LastAttempt != DateTime.MinValue && _LastAttempt.Day == now.Day && _LastAttempt.Month == now.Month && _LastAttempt.Year == now.Year)
				{
					return;
				}
				// The attempt is recorded before the report runs, so a failed report is not
				// retried until the next day.
				_LastAttempt = now;
				new AnalyticsReport(_Session).DoReportIfServerAlive();
			}
			catch (Exception)
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				_Timer.Enabled = false;
				TryDisposeAndClear<System.Timers.Timer>(ref _Timer);
				_Session = null;
			}
		}
	}
}
