/*
 * Pairs a controller with a timestamp, passed as state to a deferred action.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
	internal class ControllerState
	{
		public DateTime Date { get; set; }
		public Controller Controller { get; set; }

	}
}
