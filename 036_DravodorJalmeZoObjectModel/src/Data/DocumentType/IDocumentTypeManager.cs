/*
 * Looks up, for an integer document type, its title generation sequences and the default one, as
 * OIDs.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.DocumentType {

    public interface IDocumentTypeManager {
        DS.OID[] GetDocumentTitleGenerationSequences(int documentTypeId);
        DS.OID GetDefaultDocumentTitleGeneration(int documentTypeId);
    }
}
