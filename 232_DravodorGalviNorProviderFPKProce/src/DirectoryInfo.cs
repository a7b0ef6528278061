/*
 * Holds per-directory settings (a priority, an enable flag, a call interval and two more flags) as
 * public read/write properties, and writes them to an XML file with XmlSerializer, which outputs
 * only such properties.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class DirectoryInfo
	{
		public int Priority
		{
			get;
			set;
		}
		public bool IsEnabled
		{
			get;
			set;
		}
		public bool IsCallEvenEmpty
		{
			get;
			set;
		}
		public bool IsOnlyIncommimg
		{
			get;
			set;
		}
		public int CallInterval
		{
			get;
			set;
		}
		public void Serialize(string xmlFilePath)
		{
			// The type is written out in full because System.IO, which is imported here, also
			// defines a DirectoryInfo.
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.DirectoryInfo));
			using (System.IO.FileStream fs = System.IO.File.Create(xmlFilePath))
			{
				System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
				serializer.Serialize(writer, this);
			}
		}
	}
}
