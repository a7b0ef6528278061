/*
 * Reads a RouteList from an XML stream: Deserialize decodes the bytes as UTF-8 and lets
 * XmlSerializer fill List with the entries.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.GalviNor.Provider.FPKProcessor {

    public class RouteList {
        /// <summary>
        /// Enumerates possible recipients.
        /// </summary>
        public String[] List { get; set; }

        /// <summary>
        /// Malformed XML makes XmlSerializer throw InvalidOperationException.
        /// </summary>
        public static RouteList Deserialize(Stream stream) {
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RouteList));
            RouteList recipients = (RouteList)xmlSerializer.Deserialize(reader);
            return recipients;
        }
    }
}
