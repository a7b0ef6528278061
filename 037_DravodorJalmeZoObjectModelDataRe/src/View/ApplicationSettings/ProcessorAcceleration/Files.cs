/*
 * An XML-serializable list of application file records. Each record keeps its name, hash and last
 * write time as strings. Serialize writes the whole list as XML to the given path.
 */
using System;
using System.IO;
using System.Xml.Serialization;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration 
{
    [Serializable]
    public class Files
    {
        public AppFile[] AppFiles { get; set; }

        public void Serialize(string xmlFilePath)
        {
            XmlSerializer xmlFileSerializer = new XmlSerializer(typeof(Files));
            // File.Create creates the file, or overwrites it if it already exists.
            using (FileStream xmlFileStream = File.Create(xmlFilePath))
            {
                XmlSerializerNamespaces emptyNamespace = new XmlSerializerNamespaces();
                // Mapping the empty prefix to an empty namespace stops the serializer from adding
                // the default xsi and xsd declarations to the root element.
                emptyNamespace.Add("", "");
                StreamWriter streamWriter = new StreamWriter(xmlFileStream);
                xmlFileSerializer.Serialize(streamWriter, this, emptyNamespace);
            }
        }
    }
    public class AppFile
    {
        public string Name { get; set; }
        public string HashCode { get; set; }
        public string LastWriteTime { get; set; }
    }
}
