/*
 * Extends IWindowForm into a browser form that exposes its form manager, forms support, active
 * selection context, object tree and current in-place view container.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser
{
    public interface IBrowserForm : IWindowForm
    {
        IFormManager FormManager { get; }
        IFormsSupport FormsSupport { get;}
        ISelectionContext ActiveSelectionContext { get; }
        IObjectsTree ObjectsTree { get;}
        IInplaceFormCollectionContainer CurrentViewForm {get;}
    }
}
