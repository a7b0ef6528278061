// Gap: the mail transport module (182) loads each received or downloaded message with
// "new MailMessageStreamLoader(stream)" and reads Message, LoadExceptions,
// LoadExceptionsStringRepresentation and SaveToFile(folder); the class (003's file, built here)
// has the static LoadFromStream only. This instance form keeps the failure instead of throwing it.
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.TemplateLibrary;
using DRAVODOR = Dravodor.InternetMail.Mail;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	public partial class MailMessageStreamLoader
	{
		private readonly Stream _Stream;
		private readonly long _StartPosition;
		private readonly List<Exception> _LoadExceptions = new List<Exception>();

		/// <summary>
		/// Reads a message from the stream's current position. When it cannot be read, Message is
		/// null and LoadExceptions holds why.
		/// </summary>
		public MailMessageStreamLoader(Stream messageStream)
		{
			if (messageStream == null)
				throw new ArgumentNullException("messageStream");
			_Stream = messageStream;
			_StartPosition = messageStream.Position;

			var message = new DRAVODOR.MailMessage();
			try
			{
				message.FromStream(messageStream);
				Message = message;
			}
			catch (Exception ex)
			{
				_LoadExceptions.Add(ex);
				message.Dispose();
			}
		}

		public DRAVODOR.MailMessage Message { get; private set; }

		public IEnumerable<Exception> LoadExceptions
		{
			get { return _LoadExceptions; }
		}

		public string LoadExceptionsStringRepresentation
		{
			get { return string.Join(Environment.NewLine, _LoadExceptions.ConvertAll(e => e.ToString()).ToArray()); }
		}

		/// <summary>
		/// Copies the message as it was read into a new file in the folder and returns the file's
		/// path.
		/// </summary>
		public string SaveToFile(string folderPath)
		{
			if (!Directory.Exists(folderPath))
				Directory.CreateDirectory(folderPath);
			string filePath = Path.Combine(folderPath, Guid.NewGuid().ToString() + ".eml");
			long position = _Stream.Position;
			_Stream.Position = _StartPosition;
			try
			{
				using (FileStream file = File.Create(filePath))
				{
					StreamCopy.Copy(_Stream, file);
				}
			}
			finally
			{
				_Stream.Position = position;
			}
			return filePath;
		}
	}
}
