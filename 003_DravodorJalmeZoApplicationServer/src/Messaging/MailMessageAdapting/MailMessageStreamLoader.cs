/*
 * Parses a mail message from a stream. When parsing fails, it copies the raw message bytes into a
 * folder for bad messages and then rethrows, so the failed input can be examined later.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using Dravodor.TemplateLibrary;
using DRAVODOR = Dravodor.InternetMail.Mail;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	public partial class MailMessageStreamLoader
	{
		/// <summary>
		/// This folder sits under the server data path and is created on each read if it is
		/// missing; a failure to create it is not caught here.
		/// </summary>
		public static string DefaultPathToStoreBadMessages
		{
			get
			{
				string result = Path.Combine(Dravodor.JalmeZo.ApplicationServer.ServerSettings.ServerDataFolder.ServerDataFolderPath, "BadMessages");
				if(!Directory.Exists(result))
					Directory.CreateDirectory(result);
				return result;
			}
		}

		public static DRAVODOR.MailMessage LoadFromStream(Stream messageStream, string pathToStoreBadMessage)
		{
			// The folder is resolved in order: the given folder, created if needed with errors
			// ignored, then the default folder, whose getter can itself throw.
			if(string.IsNullOrEmpty(pathToStoreBadMessage))
				pathToStoreBadMessage = DefaultPathToStoreBadMessages;
			if(!Directory.Exists(pathToStoreBadMessage))
			{
				try
				{
					Directory.CreateDirectory(pathToStoreBadMessage);
				}
				catch
				{
				}
			}
			if(!Directory.Exists(pathToStoreBadMessage))
			{
				pathToStoreBadMessage = DefaultPathToStoreBadMessages;
				if(!Directory.Exists(pathToStoreBadMessage))
				{
					try
					{
						Directory.CreateDirectory(pathToStoreBadMessage);
					}
					catch
					{
					}
				}
			}

			long Pos = messageStream.Position;
			DRAVODOR.MailMessage result = new DRAVODOR.MailMessage();
			try
			{
				result.FromStream(messageStream);
			}
			catch
			{
				// The copy starts at the saved position, so only the message bytes are saved;
				// this needs a seekable stream.
				messageStream.Position = Pos;
				try
				{
					using(FileStream stream = File.OpenWrite(Path.Combine(pathToStoreBadMessage, Guid.NewGuid().ToString())))
					{
						StreamCopy.Copy(messageStream, stream);
						stream.Flush();
					}
					// Restores the stream so the caller can re-read the message after the failure.
					messageStream.Position = Pos;
				}
				catch(Exception exception)
				{
					System.Diagnostics.Debug.WriteLine(exception.ToString());
					Console.WriteLine(exception.ToString());
				}
				result.Dispose();
				// Rethrows the parse error after the save attempt, so the caller sees the original
				// failure and never gets the disposed result.
				throw;
			}
			return result;
		}
	}
}
