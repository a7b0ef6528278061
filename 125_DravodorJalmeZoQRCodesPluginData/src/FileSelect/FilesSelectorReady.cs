/*
 * An IFilesSelector that returns a file chosen in advance together with a given name list, without
 * querying the document; the constructor can refresh the file's signers to its newest signature.
 */
using System;
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
	public class FilesSelectorReady : IFilesSelector
	{
		private DocumentFileInfo _Result;
		private Dictionary<string, object> _FileNamesInDocument;

		public FilesSelectorReady(DocumentFileInfo fi, Dictionary<string, object> fileNamesInDocument, IFileDigitSignPreload signLoader)
		{
			_Result = fi ?? throw new ArgumentNullException("fi");
			_FileNamesInDocument = fileNamesInDocument ?? throw new ArgumentNullException("fileNamesInDocument");

			// Without a loader the Signers already on fi are kept; with one they are replaced by
			// the newest signature only.
			if (signLoader != null)
				_Result.Signers = signLoader.LoadDigitalSignForFile(_Result.FileID, true);
		}

		public bool AllowChoiseIfPrefferedFound { get; set; }

		public DocumentFileInfo[] GetSourceFiles(OID documentID, out Dictionary<string, object> fileNamesInDocument)
		{
			// The same dictionary instance is handed out on every call; documentID and
			// AllowChoiseIfPrefferedFound are not used.
			fileNamesInDocument = _FileNamesInDocument;
			return new DocumentFileInfo[] { _Result };
		}
	}
}
