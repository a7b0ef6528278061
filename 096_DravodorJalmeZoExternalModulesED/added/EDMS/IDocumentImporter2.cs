// No part defined it; written from its caller (224 BrimeTro.Plugin XML/XMLImporter), which gets it from the "BrimeTro"
// module, writes an exchange XML file into the stream it returns and disposes it after use.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// Imports an exchange document from its XML: the caller writes the XML into the stream, and the module imports it when
	/// the stream is closed.
	/// </summary>
	public interface IDocumentImporter2 : IDisposable
	{
		/// <summary>A stream to write the XML of the document to import into.</summary>
		Dravodor.JalmeZo.ApplicationServer.IO.StreamEx ImportFromXML();
	}
}
