/*
 * Records what was sent to and received from the EDI service, building on BaseLogger, which
 * supplies the per-call folder and the request and response file names; EDI\Sent is given to it as
 * the main folder. Log stores the raw JSON request and response of a send, the signed XML pack
 * when present, and the document and record IDs. LogAcceptDocument writes a text summary of an
 * accepted incoming document's parameters. When an exception is passed, it also writes that
 * exception's full text to a separate error file. Both methods pick their folder by the
 * department's EDRPOU.
 */
using DS;
using Environment = System.Environment;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logging
{
	internal class SendLogger : BaseLogger, ISendLogger
	{
		public SendLogger() { }

		/// <summary>
		/// Returned through the _FolderMain override for BaseLogger to use when it builds folders.
		/// </summary>
		private const string _FOLDER_MAIN = "EDI\\Sent";
		protected override string _FolderMain => _FOLDER_MAIN;

		private const string _DOCUMENT_INFO_FILE_NAME = "document.log";
		private const string _MEDOC_XML_SINGLE_PACK_FILE_NAME = "medocbody.xml.p7s";


		private const string _ACCEPT_INFO = "accept_document.log";
		private const string _ACCEPT_ERROR = "error.log";

		public void Log(IDepartmentInfo department, OID documentID, OID recordID, string jsonRequest, byte[] xmlBodySignedPack, string jsonResponse)
		{
			// Department is checked explicitly because its Edrpou selects the folder; the other
			// arguments are written as given.
			if (department == null)
			{
				throw new ArgumentNullException(nameof(department));
			}

			var currentFolder = _GetFolderForCurrentCall(department.Edrpou, string.Empty);
			File.WriteAllText(Path.Combine(currentFolder, REQUEST_FILE_NAME), jsonRequest);
			File.WriteAllText(Path.Combine(currentFolder, RESPONSE_FILE_NAME), jsonResponse);

			// The pack file is skipped for null or empty arrays, so when it is absent from a
			// folder, no pack was supplied.
			if (xmlBodySignedPack != null && xmlBodySignedPack.Length != 0)
			{
				File.WriteAllBytes(Path.Combine(currentFolder, _MEDOC_XML_SINGLE_PACK_FILE_NAME), xmlBodySignedPack);
			}

			var docLog = new List<string>();
			docLog.Add("Document: " + documentID.ToStringRepresentation());
			docLog.Add("Record : " + recordID.ToStringRepresentation());

			File.WriteAllLines(Path.Combine(currentFolder, _DOCUMENT_INFO_FILE_NAME), docLog);
		}


		public void LogAcceptDocument(Document.FromEDI.IncomingFromEDIDocument document, IDepartmentInfo department,
		long? docVer, string kvtBodyBase64, string xmlMedocBase64,
		string imageFileName, string signedImageFileBodyB64, string[] fileNames, string[] fileFullSigns, long responseDocVer,
		string ansUniqFileName,
		Exception error)
		{
			// The suffix built from the document ID is passed to BaseLogger's folder builder,
			// whereas Log passes an empty suffix.
			var requestNumber = "_Accept_Doc_" + document.DocumentID.ToStringRepresentation();
			var tdtmpDocFolder = _GetFolderForCurrentCall(department.Edrpou, requestNumber);


			var documentInfoLog = new List<string>();
			documentInfoLog.Add($@"Document: {document.DocumentID.ToStringRepresentation()} - {document.Name}");
			documentInfoLog.Add($@"UniqueFileName: {document.UniqueFileName}");

			if (docVer.HasValue)
			{
				documentInfoLog.Add($@"docVer: {docVer.Value}");
			}



			documentInfoLog.Add("kvtBodyBase64: " + kvtBodyBase64);
			documentInfoLog.Add("xmlMedocBase64: " + xmlMedocBase64);
			documentInfoLog.Add("imageFileName: " + imageFileName);
			documentInfoLog.Add("signedImageFileBodyB64: " + signedImageFileBodyB64);
			if(!string.IsNullOrEmpty(ansUniqFileName))
			{
				documentInfoLog.Add("ansUniqFileName: " + ansUniqFileName);
			}

			// Pairs of blank lines separate the fixed fields from the fileNames and fileFullSigns
			// lists, which are written one entry per line; a null list leaves only its heading.
			documentInfoLog.Add(string.Empty);
			documentInfoLog.Add(string.Empty);

			documentInfoLog.Add("fileNames:");
			if (fileNames != null)
			{
				documentInfoLog.AddRange(fileNames);
			}

			documentInfoLog.Add(string.Empty);
			documentInfoLog.Add(string.Empty);

			documentInfoLog.Add("fileFullSigns:");
			if (fileFullSigns != null)
			{
				documentInfoLog.AddRange(fileFullSigns);
			}

			documentInfoLog.Add(string.Empty);
			documentInfoLog.Add(string.Empty);

			documentInfoLog.Add($@"responseDocVer: {responseDocVer}");

			File.WriteAllLines(Path.Combine(tdtmpDocFolder, _ACCEPT_INFO), documentInfoLog);
			// The summary is written in every case; the error file appears only when an exception
			// was passed.
			if (error != null)
			{
				File.WriteAllText(Path.Combine(tdtmpDocFolder, _ACCEPT_ERROR), error.ToString());
			}
		}
	}
}
