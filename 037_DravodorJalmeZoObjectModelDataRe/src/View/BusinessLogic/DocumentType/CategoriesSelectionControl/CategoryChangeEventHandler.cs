namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    public delegate void CategoryChangeEventHandler(object sender, CategoryDataGridViewEvent e);
}
