/*
 * Start settings for the module, read from and written to XML by one shared XmlSerializer over the
 * public properties. Deserialize takes a file name or a stream; Serialize writes to a TextWriter
 * or overwrites a file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BrimeTro.ExternalModule.StartSettings
{
    [Serializable]
    public class BrimeTroSettings
    {
        public string[] DepartmentsPath { get; set; }
        public string DigitalSignatureProviderID { get; set; }

        public string OBTELIXPortalURL { get; set; }
        public string OBTELIXPortalOrgID { get; set; }
        public string OBTELIXPortalDepartmentID { get; set; }
        public string OBTELIXPortalLogin { get; set; }
        public string OBTELIXPortalPassword { get; set; }

        
        [NonSerialized]
        private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(BrimeTroSettings));

        public static BrimeTroSettings Deserialize(string fileName)
        {
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (var xml = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return Deserialize(xml);
            }
        }
        public static BrimeTroSettings Deserialize(Stream sourceStream)
        {
            // A DTD in the input throws XmlException rather than being processed, no external
            // resources are fetched, and the caller's stream stays open.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(sourceStream, settings))
            {
                return (BrimeTroSettings)_Serializer.Deserialize(reader);
            }
        }
        public void Serialize(TextWriter destinationStream)
        {

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            
            // The empty prefix mapping leaves out the xsi and xsd namespace declarations on the
            // root element.
            ns.Add("", "");
            _Serializer.Serialize(destinationStream, this, ns);

        }
        public void Serialize(string destXMLFileName)
        {

            // Overwrites any existing file and writes UTF-8 with a byte order mark.
            using (StreamWriter xml = new StreamWriter(destXMLFileName, false, new UTF8Encoding(true)))
            {
                this.Serialize(xml);
            }
        }

    }

}
