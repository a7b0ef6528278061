// No part defined it; written from its callers in 112 (SEV/SEVForm, SEVIncomingForm, SEVDepartmentForm) and 125
// (SignWithPDFGenerate), which get it
// from the "EDMS" module. The SEV department form sets the unit's password through its IPasswordChanger side.
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	/// Exchange of documents with the electronic interaction system (SEV) of the EDMS module.
	/// </summary>
	public interface ISEVManager : IPasswordChanger
	{
		/// <summary>Checks whether the document can be sent to SEV.</summary>
		ReadyValidationResult DocumentReadyForSend2(DS.OID documentOID);

		/// <summary>Sends the document with the chosen signatures to the chosen correspondents, directly or through the queue.</summary>
		void SendDocumentToSEV3(DS.OID documentOID, DS.OID[] digitalSignatures, DS.OID[] correspondents, bool useQueue);

		/// <summary>Rejects a document received from SEV, with the reason.</summary>
		void RejectDocument(DS.OID documentOID, string rejectText);

		/// <summary>Marks the file as one that is (or is not) to be left out when its document is sent to SEV.</summary>
		void DontSendFile(DS.OID fileID, bool dontSend);

		/// <summary>Applies the scrambled password set on this manager to the SEV unit.</summary>
		void ApplySEVPasswordToDepartment(DS.OID departmentOID);
	}
}
