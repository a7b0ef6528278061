// No part defined it; written from its caller 112 SEV/NPA/NPADocumentForm, which gets it from the "EDMS" module.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// Files of documents together with their digital signatures.
	/// </summary>
	public interface IFilesWithDigitalSignature : IDisposable
	{
		/// <summary>Copies the files of one document, with their signatures, to another document.</summary>
		void CopyFilesWithSignatures(DS.OID sourceDocumentOID, DS.OID targetDocumentOID);
	}
}
