using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    /// <summary>
    /// Document form
    /// </summary>
    public interface IDocumentForm : IDocumentCardInplaceForm
    {
        /// <summary>
        /// Enable or disable numerator 
        /// </summary>
        bool EnableNumerator { set; }
    }
}
