// No part defined it; written from its callers in 112 (DocumentForm, IncomingLetterForm, InternalForm,
// SendForRouteExtension) and 074, which get it from the "EDMS" module.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
	/// <summary>
	/// Documents of the EDMS module: delivery and lookups by registration data.
	/// </summary>
	public interface IDocumentsManagement : IDisposable
	{
		/// <summary>Delivers the documents, each with its options; one result per document.</summary>
		OperationResult[] DeliverDocuments(DS.OID[] documentOIDs, DeliverFields[] deliverFields);

		/// <summary>Documents of the category registered under the number (in the folder, where one is given).</summary>
		DS.OID[] GetDocumentsOIDsOnRegNumber(DS.OID categoryOID, string regNumber, DS.OID[] folderOIDs);

		/// <summary>Documents with the same correspondent and source registration number and date.</summary>
		DS.OID[] GetDocumentsByRegInfo(RegInfo regInfo);

		/// <summary>Whether the document may be sent for registration.</summary>
		bool CanSendForRegistartion(DS.OID documentOID);
	}
}
