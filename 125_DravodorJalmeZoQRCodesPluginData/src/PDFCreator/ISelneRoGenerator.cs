/*
 * Makes code image bytes for a page of the given width and height.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    interface ISelneRoGenerator
    {
        byte[] GenerateCode(double pageWidth, double pageHeight);
    }
}
