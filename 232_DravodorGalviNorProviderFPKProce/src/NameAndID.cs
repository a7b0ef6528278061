/*
 * Pairs a name with an ID and writes the pair to an XML file with XmlSerializer. File.Create
 * replaces any file already at the path, and null properties are left out of the XML.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class NameAndID
	{
		public string Name
		{
			get;
			set;
		}
		public string ID
		{
			get;
			set;
		}
		public void Serialize(string xmlFilePath)
		{
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.NameAndID));
			using (System.IO.FileStream fs = System.IO.File.Create(xmlFilePath))
			{
				System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
				serializer.Serialize(writer, this);
			}
		}
	}
}
