/*
 * Extends the object browser form so that its first display sends an analytics report for
 * administrators, and three seconds later attaches an AdvertisingManager to the session. OnShown
 * starts the delay at most once per form instance, and only when SessionForAdvertising is set. A
 * BackgroundWorker sleeps off the UI thread, and its completion handler creates the manager.
 * Failures in either step are swallowed.
 */
using System;
using System.ComponentModel;
using System.Threading;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.Feedback;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// Browser form
	/// </summary>
	public class BrowserForm : ObjectModel.DataRepresentation.View.ObjectBrowser.BrowserForm
	{
		/// <summary>
		/// Set before the worker starts, so later OnShown calls never start a second worker.
		/// </summary>
		private bool _AdvertWasShown;
		private BackgroundWorker _AdvertWorker;

		/// <summary>
		/// Instance
		/// </summary>
		public BrowserForm()
		{
		}

		/// <summary>
		/// Instance
		/// </summary>
		/// <param name="formManager">form manager</param>
		public BrowserForm(IFormManager formManager)
			: base(formManager)
		{
		}

		/// <summary>
		/// Gets or set session
		/// </summary>
		public ObjectModel.Data.IJalmeZoSession SessionForAdvertising { get; set; }

		private void _ShowDelayAdvertising()
		{
			if (_AdvertWasShown || SessionForAdvertising == null)
			{
				return;
			}

			_AdvertWasShown = true;

			_AdvertWorker = new BackgroundWorker();
			_AdvertWorker.DoWork += _AdvertWorker_DoWork;
			_AdvertWorker.RunWorkerCompleted += _AdvertWorker_RunWorkerCompleted;
			_AdvertWorker.RunWorkerAsync();
		}

		private void _AdvertWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			Thread.Sleep(3000);
		}

		/// <summary>
		/// BackgroundWorker raises this on the UI thread that called RunWorkerAsync. The manager is
		/// stored only when the session implements IAdvertisingSession, and nothing is displayed
		/// here.
		/// </summary>
		private void _AdvertWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				var advertManager = new AdvertisingManager(SessionForAdvertising);

				var advertSess = SessionForAdvertising as IAdvertisingSession;

				if (advertSess != null)
				{
					advertSess.AdvertisingManager = advertManager;
				}
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Shown"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			try
			{
				// IsUserInGroups returns one result per group passed, so [0] answers for the
				// administrators group.
				if (SessionForAdvertising != null && SessionForAdvertising.IsUserInGroups(new[] { Objects.AdministratorsGroupOID })[0])
				{
					var report = new AnalyticsReport(SessionForAdvertising);
					report.DoReport();
				}

				_ShowDelayAdvertising();
			}
			catch (Exception) { }
		}
	}
}
