/*
 * Serializable holder of the chosen server, authentication algorithm, login and previous logins.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals
{
    [Serializable]
	internal class State
	{
		public object Server;
		public string AuthenticationAlgorithm;
		public string Login;
		public string[] LastLogins;
	}
}
