/*
 * Lowercase extensions with a leading dot, the form that Path.GetExtension returns, for comparing
 * file names.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data
{
    public static class FileExtension
    {
			public const string DOCX_EXT = ".docx";
			public const string PDF_EXT = ".pdf";
			public const string XLSX_EXT = ".xlsx";
			public const string XLS_EXT = ".xls";
			public const string RTF_EXT = ".rtf";
			public const string JPG_EXT = ".jpg";
    }
}
