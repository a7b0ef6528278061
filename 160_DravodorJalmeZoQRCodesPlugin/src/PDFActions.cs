/*
 * Lists the five actions that DoActions can apply to a PDF file.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public enum PDFActions
    {
        OpenFile,
        SaveToClipboard,
        SendByEmail,
        AttachToDocumentCard,
        AttachToDocumentCardAndDeleteBase
    }
}
