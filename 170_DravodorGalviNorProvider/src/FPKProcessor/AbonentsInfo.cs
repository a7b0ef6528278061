/*
 * Defines data classes that XmlSerializer maps to and from XML. By default it turns each public
 * read/write property into a child element of the same name, and each array into a wrapper element
 * holding one element per item. Some classes read themselves from a stream through a static
 * Deserialize, which decodes the stream as UTF-8. Others write themselves to a file through
 * Serialize. The rest are item types held in those arrays, or simple key/value and address pairs.
 */
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;

    public class AbonentsInfo
    {
        /// <summary>
        /// Read and written as an Infos element holding one AbonentInfo element per item; when the
        /// Infos element is absent, the property stays null instead of becoming an empty array.
        /// </summary>
        public AbonentInfo[] Infos { get; set; }
        /// <summary>
        /// The StreamReader is not disposed here, so the stream stays open and the caller must
        /// close it; the root element must be named AbonentsInfo or deserialization throws
        /// InvalidOperationException.
        /// </summary>
        public static AbonentsInfo Deserialize(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer deserializer = new XmlSerializer(typeof(AbonentsInfo));
            AbonentsInfo result = (AbonentsInfo)deserializer.Deserialize(sr);
            return result;
        }
    }

    public class AbonentInfo
    {
        public string Name { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class AddressToDisplayName
    {
        public string Address { get; set; }
        public string Name { get; set; }
    }

    public class AddressToType
    {
        public string Address { get; set; }
        public string Type { get; set; }
    }

    public class CryptedInfo
    {
        public string[] DecryptionResults { get; set; }
        /// <summary>
        /// XmlSerializer reads and writes a byte array as base64 text.
        /// </summary>
        public byte[] SenderSertificate { get; set; }

        /// <summary>
        /// Reads the same way as AbonentsInfo.Deserialize, but expects CryptedInfo as the root
        /// element.
        /// </summary>
        public static CryptedInfo Deserialize(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer deserializer = new XmlSerializer(typeof(CryptedInfo));
            CryptedInfo result = (CryptedInfo)deserializer.Deserialize(sr);
            return result;
        }
    }

    [Serializable()]
    public class Dictionaries
    {
        /// <summary>
        /// Each item becomes a Dictionary element inside a KeyAndValue element.
        /// </summary>
        public Dictionary[] KeyAndValue { get; set; }

        public void Serialize(string xmlFilePath)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Dictionaries));

            // File.Create makes a new file or truncates an existing one at xmlFilePath, so each
            // call replaces what was there.
            using (FileStream fileStream = File.Create(xmlFilePath))
            {
                StreamWriter streamWriter = new StreamWriter(fileStream);
                serializer.Serialize(streamWriter, this);
            }
        }
    }

    public class Dictionary
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class DirectoryInfo
    {
        public int Priority { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsCallEvenEmpty { get; set; }
        public bool IsOnlyIncommimg { get; set; }
        public int CallInterval { get; set; }
        public static DirectoryInfo Deserialize(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer deserializer = new XmlSerializer(typeof(DirectoryInfo));
            // Booleans in the XML must be true, false, 1 or 0 and the ints must parse, otherwise
            // reading throws.
            DirectoryInfo result = (DirectoryInfo)deserializer.Deserialize(sr);
            return result;
        }
    }

    public class Error
    {
        public string Message { get; set; }
        public string ExMessage { get; set; }
        public string Code { get; set; }
        public static Error Deserialize(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer deserializer = new XmlSerializer(typeof(Error));
            Error result = (Error)deserializer.Deserialize(sr);
            return result;
        }
    }

    [Serializable()]
    public class FPKAttachments
    {
        public FPKAttachment[] Files { get; set; }

        /// <summary>
        /// Writes the whole attachment list to one file and replaces any file already at that path.
        /// </summary>
        public void Serialize(string xmlFilePath)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FPKAttachments));

            using (FileStream fileStream = File.Create(xmlFilePath))
            {
                StreamWriter streamWriter = new StreamWriter(fileStream);
                serializer.Serialize(streamWriter, this);
            }
        }
    }

    public class FPKAttachment
    {
        public string FullFileName { get; set; }
        public string FileName { get; set; }
        public string ContentId { get; set; }
        public string RenderingPosition { get; set; }
        public string MediaType { get; set; }
        public bool Hidden { get; set; }
    }

    public class Header
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    [Serializable()]
    public class LibraryAndPlugins
    {
        /// <summary>
        /// Each count is written as an int element inside a PluginsCount element.
        /// </summary>
        public int[] PluginsCount { get; set; }

        public void Serialize(string xmlFilePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LibraryAndPlugins));

            using (FileStream fileStream = File.Create(xmlFilePath))
            {
                StreamWriter streamWriter = new StreamWriter(fileStream);
                serializer.Serialize(streamWriter, this);
            }
        }
    }

    public class MessagesForSend
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the instance it fills.
        /// </summary>
        public MessagesForSend() { }
        public string[] FPKNames { get; set; }
        public int NumberOfInboundMessages { get; set; }

        public static MessagesForSend Deserialize(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer deserializer = new XmlSerializer(typeof(MessagesForSend));
            MessagesForSend result = (MessagesForSend)deserializer.Deserialize(sr);
            return result;
        }
    }

    public class NameAndID
    {
        public string Name { get; set; }
        public string ID { get; set; }

        public static NameAndID Deserialize(Stream stream)
        {
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            XmlSerializer deserializer = new XmlSerializer(typeof(NameAndID));
            NameAndID result = (NameAndID)deserializer.Deserialize(sr);
            return result;
        }
    }
}
