/*
 * Builds a semicolon-separated PrivateBinPath for a new application domain, starting from the
 * setup's ApplicationBase. With no directories given, it lists every subdirectory below the base
 * at any depth. Otherwise it lists each named directory joined to the base, followed by all of its
 * subdirectories when it exists. The result replaces whatever PrivateBinPath the passed setup
 * held.
 */
using System;
using System.Text;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	public static class DomainSetup
	{
		public static void SetupDomain(AppDomainSetup domainSetup, params string[] directories)
		{
			string appPath = domainSetup.ApplicationBase;

			StringBuilder builder = new StringBuilder(260);

			if (directories == null || directories.Length == 0)
			{
				// search all the application directories
				string[] dirs = GetDirectories(appPath);
				for (int n = 0; n < dirs.Length; n++)
				{
					builder.Append(dirs[n] + ";");
				}
			}
			else
			{
				// search only the selected directories
				for (int n = 0; n < directories.Length; n++)
				{
					// If an entry is a rooted path, Path.Combine returns that entry and ignores
					// appPath.
					string p = Path.Combine(appPath, directories[n]);

					// A named directory is listed even when it does not exist. Every entry,
					// including the last, ends with ";", for example "C:\App\Lib;C:\App\Lib\x;".
					builder.Append(p + ";");

					if (Directory.Exists(p))
					{
						// search all the subdirectorires
						string[] dirs = GetDirectories(p);
						for (int j = 0; j < dirs.Length; j++)
						{
							builder.Append(dirs[j] + ";");
						}
					}
				}
			}

			string directory = builder.ToString();

			// setup the new application domain
			domainSetup.PrivateBinPath = directory;
		}

		private static string[] GetDirectories(string directoryPath)
		{
			return Directory.GetDirectories(directoryPath, "*", SearchOption.AllDirectories);
		}
	}
}
