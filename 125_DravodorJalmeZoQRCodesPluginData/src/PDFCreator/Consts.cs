/*
 * Holds file-extension strings for PDF, Word and JPEG names, with and without the leading dot.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    class Consts
    {
        public const string PDF_EXT = "pdf";
        public const string PDF_EXT_DOT = ".pdf";
        public const string DOCX_EXT_DOT = ".docx";
        public const string JPG_EXT_DOT = ".jpg";
    }
}
