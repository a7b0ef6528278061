using System;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    /// <summary>
    /// Utility to parse URL to identifiable pieces
    /// </summary>
    public static class URL
    {
        /// <summary>
        /// Extracts from URL string scheme, host and port parts
        /// </summary>
        /// <param name="url">URL string to extract from</param>
        /// <returns>Scheme, host and port parts</returns>
        public static String GetSchemeHostPortPart(String url)
        {
            // A URL without a port followed by '/' does not match and throws ArgumentException
            // with the URL as its message.
            Match m = Regex.Instance.Match(url);
            if (m.Success == false)
                throw new ArgumentException(url, "url");

            Int32 index = m.Groups[Regex.Groups.Path].Index;
            return url.Substring(0, index).TrimEnd('/');
        }

        /// <summary>
        /// Groups 2 to 4 hold the "name"/"loc" suffix, the ":iiop" part and the version or "//"
        /// separator. Example: corbaloc:iiop:1.2@host:2809/NameService gives host "host", port
        /// "2809" and path "NameService".
        /// </summary>
        private static String _GetPart(String url, Int32 groupIndex)
        {
            Match m = Regex.Instance.Match(url);
            if (m.Success == false)
                throw new ArgumentException(url, "url");
            // The host group is greedy up to the last ':' that is followed by digits and '/', so
            // the port is always the final digit run.
            Group g = m.Groups[groupIndex];
            if (g.Success == false)
                throw new ArgumentException(url, "url");
            return g.Value;
        }

        /// <summary>
        /// Extracts from URL string the host part (IP)
        /// </summary>
        /// <param name="url">URL string to extract from</param>
        /// <returns>HOST part (IP)</returns>
        public static String GetHostPart(String url)
        {
            return _GetPart(url, Regex.Groups.Host);   
        }

        /// <summary>
        /// Extracts from URL string the port part
        /// </summary>
        /// <param name="url">URL string to extract from</param>
        /// <returns>port part</returns>
        public static String GetPortPart(String url)
        {
            // Returned as text; the pattern accepts 1 to 5 digits, and the value is not converted
            // or range-checked here.
            return _GetPart(url, Regex.Groups.Port);
        }

        /// <summary>
        /// Contains regular expression that extracts CORBA, TCP, IPC, Http and FTP protocol URL
        /// </summary>
        public static class Regex
        {
            /// <summary>
            /// CORBA, TCP, IPC, Http and FTP regular expression
            /// </summary>
            public static readonly System.Text.RegularExpressions.Regex Instance = new System.Text.RegularExpressions.Regex(@"^(corba(name|loc)|iiop|tcp|gtcp|http|ipc|ftp|fdorg|fdauto|ipc)(:iiop|:shmiop|:)(:\d[.]\d[@]|:|//)([^\?#]*)[:]([\d]{1,5})/([^\?#]*)$", RegexOptions.Compiled);

            /// <summary>
            /// Represents useful groups indexes in CORBA, TCP, IPC, Http and FTP regular expression
            /// </summary>
            public static class Groups
            {
                /// <summary>
                /// Group index containing Scheme part
                /// </summary>
                public const Int32 Scheme = 1;

                /// <summary>
                /// Group index containing Host part (IP)
                /// </summary>
                public const Int32 Host = 5;

                /// <summary>
                /// Group index containing Port part
                /// </summary>
                public const Int32 Port = 6;

                /// <summary>
                /// Group index containing Path part
                /// </summary>
                public const Int32 Path = 7;
            }
        }
    }
}
