/*
 * A document version manager with no state and only a parameterless constructor.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal class DocumentVersionManager : IDocumentVersionManager
    {
        public DocumentVersionManager()
        {

        }
    }
}
