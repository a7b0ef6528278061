/*
 * Declares a single PDF-building operation over a document holder.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public interface IPDFWithQRCodeCreator
    {
        /// <summary>
        /// The PDFResult it returns holds an action, a result file name and a source file ID.
        /// </summary>
        PDFResult CreatePDF(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder document, bool generatePDFFromDOCX, bool qrCodeFooterOnEachPage, bool dontDisplayTextOnCode, bool singleQRDigitSign, bool addListOfApproval, string orgName, bool generateQRSignaturesForAll);
    }
}
