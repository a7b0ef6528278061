/*
 * Wraps the stream written into one queued file, and when the wrapper is disposed it appends that
 * file's path to a list shared with its creator, so only closed files get recorded.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning
{
	using System.IO;
	using System.Collections.Generic;

	using Dravodor.JalmeZo.ApplicationServer.IO;

	public class AddInQueueStreamEx : StreamExWrapper
	{
		public AddInQueueStreamEx(Stream src, string fileName, List<string> files)
			: base(src)
		{
			FileName = fileName;
			Files = files;
		}

		public string FileName
		{
			get;
			private set;
		}

		public List<string> Files
		{
			get;
			private set;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				Files.Add(FileName);
			}
		}
	}
}
