/*
 * Converts a source file into a PDF file; FileExtensions lists the extensions it handles.
 */
using System;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.OfficeToPDF
{
    public interface IConverterToPDF
    {
        string[] FileExtensions { get; }

        void Convert(string sourceFileName, string destinationFileName);
    }
}
