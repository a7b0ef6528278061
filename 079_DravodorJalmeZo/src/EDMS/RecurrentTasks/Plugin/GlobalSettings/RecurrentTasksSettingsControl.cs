/*
 * Lets the user pick the time of day stored as the recurrent-task time in the session's user
 * settings. Initialize loads the stored string into a time-only picker, SaveChanges writes it back
 * only when the picked value differs from the last loaded or saved one, and ResetToDefault
 * restores 00:00:01 today. The _Initializing flag is raised around programmatic changes so the
 * ValueChanged handler marks the control Dirty only for user edits. SaveChanges uses the session
 * assigned in Initialize, so Initialize must run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel;
using System.Globalization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin.GlobalSettings
{
	[ToolboxItem(false)]
	[Browsable(false)]
	public partial class RecurrentTasksSettingsControl : BaseGlobalSettingsControl
	{
		/// <summary>
		/// Baseline for the change check in SaveChanges: the loaded or last saved value, else
		/// 00:00:01 today.
		/// </summary>
		private DateTime _InitialDate;
		private bool _Initializing;

		public RecurrentTasksSettingsControl()
		{
			InitializeComponent();
			_InitialDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 1);
			_DefaultTime.Format = DateTimePickerFormat.Custom;
			_DefaultTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
		}

		public override void Initialize(IJalmeZoSession jalmeZoSession)
		{
			base.Initialize(jalmeZoSession);
			_Initializing = true;

			_JalmeZoSession = jalmeZoSession;
			DateTime fileDate;
			// An empty or unparsable setting keeps the constructor's default; a stored "14:30:00"
			// parses to today's date at 14:30:00.
			if (!string.IsNullOrWhiteSpace(_JalmeZoSession.UserSettingsManager.Settings.RecurrentTaskTime) && 
				DateTime.TryParse(_JalmeZoSession.UserSettingsManager.Settings.RecurrentTaskTime, out fileDate))
			{
				_InitialDate = fileDate;
			}

			_DefaultTime.Value = _InitialDate;

			_Initializing = false;
		}

		public override Control SettingsControl
		{
			get
			{
				return this;
			}
		}

		public override void SaveChanges()
		{
			base.SaveChanges();
			if (_DefaultTime.Value != _InitialDate)
			{
				_JalmeZoSession.UserSettingsManager.Settings.RecurrentTaskTime = _DefaultTime.Value.ToLongTimeString();
				_JalmeZoSession.UserSettingsManager.SaveSettings();
				_InitialDate = _DefaultTime.Value;
			}
		}

		private void _DefaultTime_ValueChanged(object sender, EventArgs e)
		{
			if (!_Initializing)
			{
				Dirty = true;
			}
		}

		public override void ResetToDefault()
		{
            _Initializing = true;
            _DefaultTime.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 1);
            // Set by hand because _Initializing suppresses the ValueChanged handler during the
            // reset.
            Dirty = true;
            _Initializing = false;
		}
	}
}
