/*
 * Declares a single parameterless method that returns a bool and is named for signing and adding a
 * PDF.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public interface IQRCodesPhantomForm
    {
        bool SignAndAddPDFWithDigitalSign();
    }
}
