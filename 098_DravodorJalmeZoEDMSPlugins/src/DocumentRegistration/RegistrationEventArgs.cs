using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	/// <summary>
	/// Callback data parameters
	/// </summary>
	public class RegistrationEventArgs
	{
		/// <summary>
		/// Defaults to false, so registration goes ahead unless a handler sets this flag.
		/// </summary>
		private bool _Cancel;
		/// <summary>
		/// Flag of cancelling registration process and outrunning external registration handler(s)
		/// </summary>
		public bool Cancel
		{
			get { return _Cancel; }
			set { _Cancel = value; }
		}

		/// <summary>
		/// Defaults to false, so basic registration runs unless a handler marks the event as
		/// handled.
		/// </summary>
		private bool _Handled;
		/// <summary>
		/// Flag of cancelling basic registration and loading of external registration handler(s)...
		/// </summary>
		public bool Handled
		{
			get { return _Handled; }
			set { _Handled = value; }
		}

		/// <summary>
		/// Document to be registration
		/// </summary>
		public IObjectHolder DocumentHolder { get; set; }

		/// <summary>
		/// Registration number
		/// </summary>
		public string RegistrationNumber { get; set; }

		/// <summary>
		/// Registration date
		/// </summary>
		public DateTime RegistrationDate { get; set; }
	}
}
