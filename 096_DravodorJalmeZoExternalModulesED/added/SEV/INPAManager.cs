// No part defined it; written from its caller 112 SEV/NPA/NPADocumentForm, which gets it from the "EDMS" module.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	/// Stages of normative legal act (NPA) documents in the EDMS module.
	/// </summary>
	public interface INPAManager : IDisposable
	{
		/// <summary>Stage a new NPA document starts in.</summary>
		NPAStage GetDefaultInitialStage();

		/// <summary>Revokes the NPA document with a comment.</summary>
		void Revoke(DS.OID documentOID, string comment);

		/// <summary>Extends the due date of the NPA document.</summary>
		void Extend(DS.OID documentOID, DateTime newDueDate);

		/// <summary>Closes the current stage, with the state registration number and date where the stage needs them.</summary>
		void CloseStage(DS.OID documentOID, string stateRegNumber, DateTime stateRegDate);

		/// <summary>Organisations that approve documents in the given stage.</summary>
		DS.OID[] GetApprovalOrganizationsForStage(int stage);

		/// <summary>Letters sent and received for the NPA document.</summary>
		NPAStatus GetStatusForDocument(DS.OID documentOID);

		/// <summary>Service letters sent and received for the NPA document.</summary>
		NPAStatus GetServiceStatusForDocument(DS.OID documentOID);
	}
}
