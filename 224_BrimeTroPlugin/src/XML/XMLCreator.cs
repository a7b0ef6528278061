/*
 * Asks the document manager to build an XML message for a document and its recipient, writes that
 * message's stream to a timestamped file in the given folder, and returns the file's path. The
 * server's temporary folder is cleaned up afterwards whether or not the write succeeds.
 */
using System;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer.IO;
using DS;
using Dravodor.TemplateLibrary;

using BrimeTro.ExternalModule;

namespace BrimeTro.Plugin.XML
{
	internal class XMLCreator
	{
		public XMLCreator()
		{
		}


		public string CreateXMLFile(
			string folderPathForXMLFile,
			OID documentID,
			IDocumentManager mngr,
			string toOrgID,
			string toDepartmentID)
		{
			MsgInfo msgInfo = mngr.CreateXMLDocument(
				documentID,
				toOrgID,
				toDepartmentID);

			string msgID = msgInfo.XMLMsgID;
			// This is read before the try block so that the finally block can release it; if
			// CreateXMLDocument itself throws, no cleanup runs.
			string serverTempFolder = msgInfo.TempFolderOnServer;

			try
			{
				string date = String.Format("{0:yyyy.MM.dd_HH_mm_ss}",
					DateTime.Now);
				string fileName = String.Concat(
					"obtelix.document.", date,
					".", msgID, ".xml");
				string fullFileName = Path.Combine(folderPathForXMLFile, fileName);
				using (Stream input = StreamAccessOptimizer.WrapStream(msgInfo.XMLStream))
				{
					if (input == null)
						throw new ApplicationException("stream == null");
					// FileMode.Create overwrites any existing file with the same name.
					using (FileStream output = new FileStream(fullFileName, FileMode.Create))
					{
						input.Position = 0;
						StreamCopy.Copy(input, output);
					}
				}

				return fullFileName;
			}
			finally
			{
				try
				{
					mngr.CleanupTemporaryData(serverTempFolder);
				}
				catch (Exception)
				{
					// Ignore (just memory losses)
				}
			}
		}
	} // end of class XMLCreator

} // end of namespace
