/*
 * Maps the form's object holder to the documents container tag once the base initialization has
 * run.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	using System.Windows.Forms;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2;

	public partial class DocumentTypeSelectionForm
	{
		protected override void InitializeObjectContainerSelectionForm2()
		{
			base.InitializeObjectContainerSelectionForm2();
			// Placed after the base call, so this entry is the one that remains for the holder.
			ObjectHolderToContainerTag[ObjectHolder] = Documents.Tag;
		}
	}
}
