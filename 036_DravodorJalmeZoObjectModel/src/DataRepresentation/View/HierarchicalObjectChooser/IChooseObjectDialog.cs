/*
 * Extends IWindowForm into a chooser dialog with a settable label, an IObjectsTree, and its OK,
 * Cancel and create-new buttons exposed directly.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser
{
    public interface IChooseObjectDialog : IWindowForm
    {
        string Label { get;set;}
        IObjectsTree ObjectTree { get;}
        Button ButtonOK { get;}
        Button ButtonCancel { get;}
        Button ButtonCreateNew { get;}
    }
}
