/*
 * Round-trips objects through XML: a type passes itself as T, its instances write themselves to a
 * string or file, and static methods rebuild a T from either, sharing one cached XmlSerializer.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.Tools
{
	public class SerializeHelper<T> 
	{
	    private static XmlSerializer _Serializer;
		private static XmlSerializer Serializer
		{
			// Created on first use and then reused; each closed T has its own static field.
			get { return _Serializer??(_Serializer = new XmlSerializer(typeof (T))); }
		}

		public string  SerializeToXML()
		{
			var memoryStream = new StringWriter();
		    // Serializes this with the serializer for T, so the instance should be exactly a T.
		    Serializer.Serialize(memoryStream, this);
			string xmlString = memoryStream.ToString();
			memoryStream.Close();
			return xmlString;
		}

		public void SerializeToFile(string strFileName)
		{
			// A StringWriter's XML declares utf-16, matching this UTF-16 file; false overwrites
			// any existing file.
			var encoding = new UnicodeEncoding();
			using (var sw = new StreamWriter(strFileName, false, encoding))
			{
				string result = SerializeToXML();
				sw.Write(result);
				sw.Close();
			}
		}

		public static T DeserializeFromFile(string strFileName)
		{
			using (var memoryStream = File.OpenRead(strFileName))
			{
				var obj = (T)Serializer.Deserialize(memoryStream);
				memoryStream.Close();
				return obj;
			}
		}
        
        public static T DeserializeFromString(string srcString)
        {
            var memoryStream = new StringReader(srcString);
            var obj = (T)Serializer.Deserialize(memoryStream);
            return obj;
        }

	}
}
