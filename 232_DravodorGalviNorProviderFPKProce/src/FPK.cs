/*
 * Describes one message package as public read/write properties that XmlSerializer maps to XML
 * elements: the body file and its encoding, sender and recipient data, report flags, headers and
 * attachments. Serialize writes the object to a file path. Deserialize reads a UTF-8 XML stream
 * and returns a new FPK; it does not fill in the instance it is called on. Header, FPKAttachment
 * and the address types are written and read as array items of the same properties.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class FPK
	{
		public bool IsEncrypted
		{
			get;
			set;
		}
		public bool IsDigitallySigned
		{
			get;
			set;
		}
		public string BodyFilePath
		{
			get;
			set;
		}
		public string BodyType
		{
			get;
			set;
		}
		public string[] Recipients
		{
			get;
			set;
		}
		public AddressToType[] AddressToTypes
		{
			get;
			set;
		}
		public AddressToDisplayName[] AddressToDisplayNames
		{
			get;
			set;
		}
		/// <summary>
		/// Times are kept as strings, so XmlSerializer passes them through as they are, with no
		/// parsing or format check.
		/// </summary>
		public string DeliveryTime
		{
			get;
			set;
		}
		public string OriginalMessageCreationTime
		{
			get;
			set;
		}
		public string CreationTime
		{
			get;
			set;
		}
		public string SenderRepresentingName
		{
			get;
			set;
		}
		public string SenderRepresenting
		{
			get;
			set;
		}
		public string SenderName
		{
			get;
			set;
		}
		public string Subject
		{
			get;
			set;
		}
		public string Sender
		{
			get;
			set;
		}
		public string[] RecipientReports
		{
			get;
			set;
		}
		public bool ReadReportRequested
		{
			get;
			set;
		}
		public bool DeliveredReportRequested
		{
			get;
			set;
		}
		public int BodyEncoding
		{
			get;
			set;
		}
		public string Type
		{
			get;
			set;
		}
		public string Priority
		{
			get;
			set;
		}
		public Dravodor.GalviNor.Provider.FPKProcessor.Header[] Headers
		{
			get;
			set;
		}
		public string ID
		{
			get;
			set;
		}
		public Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachment[] Files
		{
			get;
			set;
		}
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create the object when it
		/// reads.
		/// </summary>
		public FPK()
		{
		}
		public void Serialize(string xmlFilePath)
		{
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.FPK));
			using (System.IO.FileStream fs = System.IO.File.Create(xmlFilePath))
			{
				System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
				serializer.Serialize(writer, this);
			}
		}
		/// <summary>
		/// The reader is not disposed here, so the stream stays open and the caller keeps ownership
		/// of it.
		/// </summary>
		public Dravodor.GalviNor.Provider.FPKProcessor.FPK Deserialize(System.IO.Stream stream)
		{
			System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
			Dravodor.GalviNor.Provider.FPKProcessor.FPK ret = (Dravodor.GalviNor.Provider.FPKProcessor.FPK)new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.FPK)).Deserialize(reader);
			return(ret);
		}
	}
}
