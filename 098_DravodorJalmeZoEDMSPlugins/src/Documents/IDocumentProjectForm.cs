using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ExternalModules.EDMS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    /// <summary>
    /// Project document form
    /// </summary>
    public interface IDocumentProjectForm : IDocumentForm, IDocumentCardInplaceForm
    {
        /// <summary>
        /// Document project state
        /// </summary>
        DocumentProjectState ProjectState { get; set; }
    }
}
