/*
 * Internal contract for an authentication control: raises StateChanged and validates its settings
 * for a server name.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
	internal interface IAuthenticationUIControl
	{
		event EventHandler StateChanged;

		bool ValidateAuthenticationSettings(string serverName);
	}
}
