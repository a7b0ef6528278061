namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    public delegate void CategoriesChoseEventHandler(object sender, CategoriesDataGridViewEvent e);
}
