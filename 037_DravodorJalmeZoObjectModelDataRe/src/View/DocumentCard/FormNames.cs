namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
	/// <summary>
	/// Unique names of the document card forms.
	/// </summary>
	public static class FormNames
	{
		public const string DocumentCardInplaceForm = "JalmeZo.System.Object.DocumentCardInplaceForm";
	}
}
