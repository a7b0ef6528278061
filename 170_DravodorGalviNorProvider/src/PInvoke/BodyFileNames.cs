/*
 * Maps message body formats to fixed body file names and recognises those files again. GetFileName
 * picks the name for a BodyTypes value. IsBodyFile checks a name for the common stem and derives
 * the format from its extension.
 */
using System;

namespace Dravodor.GalviNor.Provider.PInvoke
{
    internal static class BodyFileNames
    {
        public const string Rtf = "Win1251MessBody.rtf";
        public const string Win1251 = "Win1251MessBody.txt";
        public const string Html = "Win1251MessBody.html";

        /// <summary>
        /// Rtf and Html get their own names; any other value falls to the .txt name.
        /// </summary>
        public static string GetFileName(Dravodor.GalviNor.Provider.Messaging.BodyTypes bodyType)
        {
            switch (bodyType)
            {
                case Dravodor.GalviNor.Provider.Messaging.BodyTypes.Rtf:
                    return BodyFileNames.Rtf;
                case Dravodor.GalviNor.Provider.Messaging.BodyTypes.Html:
                    return BodyFileNames.Html;
                default:
                    return BodyFileNames.Win1251;
            }
        }

        public static bool IsBodyFile(string fileName, out Dravodor.GalviNor.Provider.Messaging.BodyTypes bodyType)
        {
            bodyType = Dravodor.GalviNor.Provider.Messaging.BodyTypes.Win1251;
            // The stem is the Win1251 name without "txt", ending at the dot. It is matched
            // anywhere in the name and ignores case, so paths or prefixes still match.
            if (fileName.IndexOf(BodyFileNames.Win1251.Substring(0, BodyFileNames.Win1251.Length - 3), StringComparison.InvariantCultureIgnoreCase) == -1)
                return false;
            // If the stem matches but the extension is none of the three, the method still returns
            // true with the Win1251 default. For example, "x_win1251messbody.HTML" gives true and
            // Html.
            if (fileName.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase))
                bodyType = Dravodor.GalviNor.Provider.Messaging.BodyTypes.Win1251;
            else if (fileName.EndsWith(".rtf", StringComparison.InvariantCultureIgnoreCase))
                bodyType = Dravodor.GalviNor.Provider.Messaging.BodyTypes.Rtf;
            else if (fileName.EndsWith(".html", StringComparison.InvariantCultureIgnoreCase))
                bodyType = Dravodor.GalviNor.Provider.Messaging.BodyTypes.Html;
            return true;
        }
    }
}
