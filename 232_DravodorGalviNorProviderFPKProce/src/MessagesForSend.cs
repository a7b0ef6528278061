/*
 * Lists package names and an inbound message count, and writes them to an XML file with
 * XmlSerializer, which needs the public parameterless constructor and outputs only public
 * read/write properties.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class MessagesForSend
	{
		public MessagesForSend()
		{
		}
		public string[] FPKNames
		{
			get;
			set;
		}
		public int NumberOfInboundMessages
		{
			get;
			set;
		}
		public void Serialize(string xmlFilePath)
		{
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.MessagesForSend));
			using (System.IO.FileStream fs = System.IO.File.Create(xmlFilePath))
			{
				System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
				serializer.Serialize(writer, this);
			}
		}
	}
}
