using System;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	/// <summary>
	/// The configurator process: the exit code it ends with (a failure page sets it).
	/// </summary>
	internal static class Программа
	{
		public static int КодВыхода
		{
			get { return Environment.ExitCode; }
			set { Environment.ExitCode = value; }
		}
	}
}
