namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// The container of a document's registration records.
	/// </summary>
	public interface IDocumentRegistrationContainerForm
	{
		/// <summary>
		/// Registers the document shown in the container; true when a registration record was saved.
		/// </summary>
		bool RegisterDocument();
	}
}
