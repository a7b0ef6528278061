/*
 * Declares the contract for web portal publishing: publish a document with a date, remove it,
 * create a type template for a group, and mark it completed.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebPortalIntegration {
	using System;

	using DS;

	public interface IPublishedManager: IDisposable {
		void PublishedDocument( OID documentOID, DateTime publicationDate );
		
		void RemoveDocument( OID documentOID );

		void CreateDocumentTemplateOnWebPortal( OID documentTypeOID, OID groupOID );

		void SetCompletedStatus( OID documentOID );
	}
}
