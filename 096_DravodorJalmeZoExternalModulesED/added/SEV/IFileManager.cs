// No part defined it; written from its caller 125 SignWithPDFGenerate, which gets it from the "EDMS" module.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	/// Files of documents in the EDMS module.
	/// </summary>
	public interface IFileManager : IDisposable
	{
		/// <summary>Creates a file object under the document, named after the file, with the document's access rights; returns its id.</summary>
		DS.OID CreateFileAndGrantACL(DS.OID documentOID, string fileName);
	}
}
