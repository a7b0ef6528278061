/*
 * Maps body formats to fixed file names and back: GetFileName turns a BodyTypes value into one of
 * three constant names, and IsBodyFile recognizes such a name by its shared prefix and then picks
 * the type from the extension.
 */
using System;

namespace Dravodor.GalviNor.Provider.FPKProcessor.PInvoke
{
    static class BodyFileNames
    {
        public const string Rtf = "Win1251MessBody.rtf";
        public const string Win1251 = "Win1251MessBody.txt";
        public const string Html = "Win1251MessBody.html";

        /// <summary>
        /// Any value other than Rtf or Html, including Win1251 itself, falls back to the .txt name.
        /// </summary>
        public static string GetFileName(BodyTypes bodyType)
        {
            switch(bodyType)
            {
                case BodyTypes.Rtf: return Rtf;
                case BodyTypes.Html: return Html;
                default: return Win1251;
            }
        }

        public static bool IsBodyFile(string fileName, out BodyTypes bodyType)
        {
            bodyType = BodyTypes.Win1251;
            // The prefix may appear anywhere in the name and in any case; a name with the prefix
            // but an unknown extension still returns true, with bodyType left as Win1251.
            if(fileName.IndexOf("Win1251MessBody.", StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                return false;
            }

            if(fileName.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase))
            {
                bodyType = BodyTypes.Win1251;
            }
            else if(fileName.EndsWith(".rtf", StringComparison.InvariantCultureIgnoreCase))
            {
                bodyType = BodyTypes.Rtf;
            }
            else if(fileName.EndsWith(".html", StringComparison.InvariantCultureIgnoreCase))
            {
                bodyType = BodyTypes.Html;
            }

            return true;
        }
    }//class BodyFileNames
}//namespace Dravodor.GalviNor.Provider.FPKProcessor.PInvoke
