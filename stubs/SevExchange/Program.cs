// Replacement for SEV, the outside exchange the "EDMS" module (034) sends its packets to (see SevService.cs). The program:
// `SevExchange.exe --port <n>` listens on http://localhost:<n>/; each line of its input names a packet file (135's XML) that it
// hands in as if another organisation had sent it; it stops at the end of its input.
using System;
using System.Globalization;
using System.IO;

namespace SevExchange
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 0;
			if (args.Length != 2 || args[0] != "--port" || !int.TryParse(args[1], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port <= 0)
			{
				Console.Error.WriteLine("usage: SevExchange.exe --port <port>");
				return 2;
			}
			using (var service = new SevService(port))
			{
				Console.WriteLine("SEV listening on " + service.Url + "/");
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					if (line.Trim().Length == 0)
						continue;
					try
					{
						Console.WriteLine("handed in " + service.HandIn(File.ReadAllText(line.Trim())).msg_id);
					}
					catch (Exception x)
					{
						Console.Error.WriteLine(x.Message);
					}
				}
			}
			return 0;
		}
	}
}
