/*
 * Loads an INI file into a Nini IniDocument and saves the edited document back, reading and
 * writing both times in the Windows-1251 code page.
 */
namespace Dravodor.GalviNor.Provider.Ini
{
    using System.IO;
    using System.Text;
    using Nini.Ini;
    public class IniWrapper
    {
        public IniDocument IniDocument
        {
            get;
            private set;
        }

        public IniWrapper(string filename)
        {
            var reader = new IniReader(new StreamReader(filename, Encoding.GetEncoding(1251)));
            reader.ConsumeAllKeyText = false;
            // Both ';' and '<' start a comment, so text after either is not part of a key's value.
            reader.SetCommentDelimiters(new char[] { ';', '<' });
            IniDocument = new IniDocument(reader);
        }

        public void Save(string filename)
        {
            using (var sw = new StreamWriter(filename, false, Encoding.GetEncoding(1251)))
                IniDocument.Save(sw);
        }
    }
}
