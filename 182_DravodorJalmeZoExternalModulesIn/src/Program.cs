/*
 * Console entry for the transport module. The first help flag or "-parse" argument met ends the
 * run with exit code 0, and "-parse" reads the argument that follows it. Any other arguments go to
 * the base class EntryPoint, which hosts the module built by CreateExternalModule.
 */
using System;
using System.Linq;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.InternetMail.Mail;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	class Program : MainClass
	{
		private Program()
		{}

		protected override EXT.IExternalModule CreateExternalModule()
		{
			return new ExternalModule();
		}

		[STAThread]
		static int Main(string[] args)
		{
			for(int i = 0; i < args.Length; i++)
			{
				string arg = args[i];
				if(arg == "-?" || arg == "?" || arg == "/?")
				{
					Console.WriteLine("Usage:");
					Console.WriteLine("<prog> [param]");
					Console.WriteLine("\tparameters:");
					Console.WriteLine("\t\t-parse <mail message file> - parce message with dialogs");

					return 0;
				}
				else if(arg == "-parse")
				{
					// "-parse" must be followed by a path; as the last argument it throws
					// IndexOutOfRangeException.
					ParseMessage(args[i + 1]);
					return 0;
				}

			}

			Program prog = new Program();
			return prog.EntryPoint(args);
		}

		/// <summary>
		/// Load errors save a copy to the bad-messages folder and are logged, yet any message that
		/// still loaded has its headers printed. The message is disposed afterwards.
		/// </summary>
		static void ParseMessage(string messPath)
		{
			using (FileStream mStr = System.IO.File.OpenRead(messPath))
			{
				var ldr = new MailMessageStreamLoader(mStr);
				if(ldr.LoadExceptions != null && ldr.LoadExceptions.Any())
				{
					string filePath = ldr.SaveToFile(MailMessageStreamLoader.DefaultPathToStoreBadMessages);
					TransportLoggerFactory.Logger.WriteError(null, "Can't parse message. Message not loaded and stored in folder '{0}'. Reason: '{1}'",filePath, ldr.LoadExceptionsStringRepresentation);
				}
				if(ldr.Message == null)
					return;
				using (ldr.Message)
				{
					foreach(object key in ldr.Message.Headers)
					{
						// Headers enumerate their keys, and each value is looked up by the key's
						// string form.
						Console.WriteLine(key.ToString() + " : " + ldr.Message.Headers[key.ToString()]);
					}
				}
			}
		}
	}
}
