/*
 * Declares one operation that applies a chosen PDFActions value to a destination PDF file and a
 * source file ID.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    using DS;

    public interface IPdfActionFileManager
    {
        void DoActions(PDFActions actionToPerform, string destPDFFileName, OID sourceFileID);
    }
}
