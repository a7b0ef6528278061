/*
 * Replaces every character that the platform reports as invalid in file names or in paths with an
 * underscore, so the result can serve as a file name.
 */
using System;

namespace Dravodor.TemplateLibrary.IO
{
    public class InvalidFileNameCharsRemover
    {
        public static string RemoveInvalidFileNameCharacters(string fileName)
        {
            // Null, empty or whitespace-only input is returned unchanged.
            if (String.IsNullOrWhiteSpace(fileName))
            {
                return fileName;
            }
            foreach (char ch in INVALID_CHARS_FILE_NAME)
            {
                fileName = fileName.Replace(ch, '_');
            }
            foreach (char ch in INVALID_CHARS_PATH)
            {
                fileName = fileName.Replace(ch, '_');
            }

            return fileName;
        }

        public static readonly char[] INVALID_CHARS_FILE_NAME = System.IO.Path.GetInvalidFileNameChars();
        public static readonly char[] INVALID_CHARS_PATH = System.IO.Path.GetInvalidPathChars();
    }
}
