using Dravodor.TemplateLibrary.IO;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Makes a string usable as a file name; the rule is InvalidFileNameCharsRemover's.
    /// </summary>
    public static class FileNameNormalizer
    {
        public static string Normalize(string fileName)
        {
            return InvalidFileNameCharsRemover.RemoveInvalidFileNameCharacters(fileName);
        }
    }
}
