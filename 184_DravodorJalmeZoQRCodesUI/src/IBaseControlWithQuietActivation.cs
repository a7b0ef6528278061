/*
 * Declares one method through which a control receives an IInplaceFormView.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.QRCodes.UI
{
    public interface IBaseControlWithQuietActivation
    {
        void DoPerformQuietActivation(IInplaceFormView formView);
    }
}
