/*
 * Base class that gives XML round trips through XmlSerializer. SerializeToXML writes this object
 * to a string, SerializeToFile saves that string, and the static DeserializeFromFile reads an
 * object back from a file. T should be the object's own type, since the serializer is built for
 * typeof(T).
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    public class XMLSerializationHelper
    {
        public string SerializeToXML<T>() 
        { 
            //Save it to a string
            XmlSerializer s = new XmlSerializer(typeof(T));
            StringWriter w = new StringWriter();

            s.Serialize(w, this);

            return w.ToString();
        }

        public void SerializeToFile<T>(string strFileName) 
        { 
            // UTF-16 matches the encoding a StringWriter declares in the XML header, and passing
            // false overwrites any existing file.
            UnicodeEncoding encoding = new UnicodeEncoding();
            string strSerialized = SerializeToXML<T>();

            using (StreamWriter w = new StreamWriter(strFileName, false, encoding))
            {
                w.Write(strSerialized);

                // In a using block, so an exception while writing still closes the file handle.
                w.Close();
            }
        }
        
        public static T DeserializeFromFile<T>(string strFileName)
        {
            XmlSerializer s = new XmlSerializer(typeof(T));
            using (FileStream r = File.OpenRead(strFileName))
            {
                return (T)s.Deserialize(r);
            }
        }
    }
}
