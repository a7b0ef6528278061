// Replacement for MySQL's Windows command-line tools mysqldump.exe and mysql.exe (bundled by the product in MySQL\bin beside
// 067's solution deployer, which runs them with "-u root -P <port> JalmeZo ..."). Copied under each tool's name, it runs this
// machine's MariaDB client of the same name with the same arguments, its standard streams and exit code passed through.
// The Windows tools reach a server given without a host over TCP on localhost, at the port given; the MariaDB clients here
// would take the local socket (whatever server owns it) instead, so --protocol=TCP is put first, as the Windows tools behave.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace MySqlTools
{
	static class Program
	{
		static int Main(string[] args)
		{
			string tool = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
			StringBuilder arguments = new StringBuilder("--protocol=TCP");
			foreach (string argument in args)
			{
				arguments.Append(" \"").Append(argument.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
			}
			try
			{
				using (Process process = Process.Start(new ProcessStartInfo(tool, arguments.ToString()) { UseShellExecute = false }))
				{
					process.WaitForExit();
					return process.ExitCode;
				}
			}
			catch (Win32Exception e)
			{
				Console.Error.WriteLine(tool + ": " + e.Message);
				return 2;
			}
		}
	}
}
