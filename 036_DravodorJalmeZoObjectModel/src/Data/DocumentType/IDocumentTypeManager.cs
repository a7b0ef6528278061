namespace Dravodor.JalmeZo.ObjectModel.Data.DocumentType {
    using DS = JalmeZoDataWin32;

    public interface IDocumentTypeManager {
        /// <summary>
        /// Title generation sequences available for a document type.
        /// </summary>
        DS.OID[] GetDocumentTitleGenerationSequences(int documentTypeId);
        DS.OID GetDefaultDocumentTitleGeneration(int documentTypeId);
    }
}
