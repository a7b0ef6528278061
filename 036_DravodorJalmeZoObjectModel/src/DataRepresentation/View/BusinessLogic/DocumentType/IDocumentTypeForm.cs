namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
    /// <summary>
    /// Form for editing a document type.
    /// </summary>
    public interface IDocumentTypeForm
	{
		/// <summary>
		/// Gets or sets a value indicating whether [create folder in storage].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [create folder in storage]; otherwise, <c>false</c>.
		/// </value>
		bool CreateFolderInStorage { get; set; }
	}
}
