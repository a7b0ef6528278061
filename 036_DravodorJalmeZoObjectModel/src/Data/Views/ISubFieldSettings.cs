namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
}
