/*
 * Reads a recipient list from UTF-8 XML with XmlSerializer into Recipients, whose
 * DeclarativeRecipients array holds entries with Address, DisplayName and AddressType strings.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class Recipients
	{
		public static Recipients Deserialize(Stream stream)
		{
			StreamReader reader = new StreamReader(stream, Encoding.UTF8);
			XmlReaderSettings settings = new XmlReaderSettings();
			// A DTD in the input raises an error, and with no resolver external references are not
			// fetched.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			XmlSerializer serializer = new XmlSerializer(typeof(Recipients));
			return (Recipients)serializer.Deserialize(XmlReader.Create(reader, settings));
		}
		public Recipient[] DeclarativeRecipients
		{
			get; set;
		}
	}//public class Recipients
	public class Recipient
	{
		public Recipient()
		{
		}
		public string Address
		{
			get; set;
		}
		public string DisplayName
		{
			get; set;
		}
		public string AddressType
		{
			get; set;
		}
	}//public class Recipient
}//namespace Dravodor.GalviNor.Provider.FPKProcessor
