using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Root of a key/value dictionary file. XmlSerializer maps it, so it needs a public
    /// parameterless constructor and public read/write members.
    /// </summary>
    public class Dictionaries
    {
        /// <summary>
        /// Stays null if the XML has no such element. Callers must check for null before they
        /// enumerate it.
        /// </summary>
        public Dictionary[] KeyAndValue { get; set; }
        #region Deserialization

        /// <summary>
        /// Deserialize from xml file
        /// </summary>
        public static Dictionaries Deserialize(Stream stream)
        {
            // The reader is not disposed here, so the caller's stream stays open and the caller
            // still owns it. UTF-8 applies unless a byte order mark names another encoding.
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer serializer = new XmlSerializer(typeof(Dictionaries));
            object result = serializer.Deserialize(streamReader);
            return (Dictionaries)result;
        }
        #endregion
    }
}
