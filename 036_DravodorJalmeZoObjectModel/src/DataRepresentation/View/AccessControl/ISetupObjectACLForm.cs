/*
 * Window form that is loaded with one object and reports through WasSaved whether it saved.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
    public interface ISetupObjectACLForm: IWindowForm
    {
        void Load(IObjectHolder objectToSetupALC);
        bool WasSaved { get;}
    }
}
