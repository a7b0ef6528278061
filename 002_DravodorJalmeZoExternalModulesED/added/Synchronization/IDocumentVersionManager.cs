// Gap: DocumentVersionManager (src/Synchronization) implements this interface, which no part holds;
// the class has no members, so neither has the interface.
namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal interface IDocumentVersionManager
    {
    }
}
