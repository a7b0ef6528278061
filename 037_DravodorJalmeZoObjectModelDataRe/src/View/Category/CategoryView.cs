using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    /// <summary>
    /// Represents a delegate that can handle category and non category select events.
    /// </summary>
    public delegate void OnSelectItemDelegate(object sender, SelectItemEventArgs e);
}
