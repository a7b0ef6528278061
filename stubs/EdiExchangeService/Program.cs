// Replacement for the EDI provider's exchange service (the outside HTTP/JSON service behind the department's EDI URL),
// written from 180's Request calls. The program: `EdiExchangeService.exe --port <n>` (or the port alone) listens on
// http://localhost:<n>/ until the end of its input.
using System;
using System.Globalization;

namespace EdiExchangeService
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 0;
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i] == "--port" && i + 1 < args.Length ? args[++i] : args[i];
				if (!int.TryParse(a, NumberStyles.None, CultureInfo.InvariantCulture, out port))
				{
					Console.Error.WriteLine("usage: EdiExchangeService.exe --port <port>");
					return 2;
				}
			}
			if (port <= 0)
			{
				Console.Error.WriteLine("usage: EdiExchangeService.exe --port <port>");
				return 2;
			}
			using (var service = new ExchangeService(port))
			{
				Console.WriteLine("EDI exchange service listening on " + service.Url + "/");
				while (Console.In.ReadLine() != null)
				{
				}
			}
			return 0;
		}
	}
}
