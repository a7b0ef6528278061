namespace Dravodor.GalviNor.Provider
{
    using System.Text;

    /// <summary>
    /// Helpers for the values written into a GalviNor account (route item properties).
    /// Written for VelveLin (part 230), whose AccountManager2 calls
    /// GalviNorAccountHelper.EscapeGalviNorPropertyValue before it hands an address or a comment to the router.
    /// </summary>
    public static class GalviNorAccountHelper
    {
        /// <summary>
        /// Makes a value safe to be kept as one "#KEY=value" line of the router's INI store (part 216's INIParser):
        /// a ';' there starts a comment, a second '=' cuts the value and a line break ends it, so each of these
        /// characters becomes a space. Null gives an empty string.
        /// </summary>
        public static string EscapeGalviNorPropertyValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            StringBuilder result = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case ';':
                    case '=':
                    case '\r':
                    case '\n':
                        result.Append(' ');
                        break;
                    default:
                        result.Append(ch);
                        break;
                }
            }
            return result.ToString();
        }
    }
}
