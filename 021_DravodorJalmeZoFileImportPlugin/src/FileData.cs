/*
 * Holds an attachment's file name, OID and local modification time as cached by FileUpdater, which
 * uses them to decide whether a file on disk is newer.
 */
using System;

using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
	public class FileData
	{
		public FileData(string fileName, OID fileID, DateTime modificationTime)
		{
			FileName = fileName;
			FileID = fileID;
			ModificationTime = modificationTime;
		}

		public string FileName { get; set;}
		public OID FileID { get; set; }
		public DateTime ModificationTime { get; set; }
	}
}
