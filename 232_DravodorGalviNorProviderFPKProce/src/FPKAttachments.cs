/*
 * Wraps an array of attachment descriptions and reads it from a UTF-8 XML stream with
 * XmlSerializer. The static Deserialize returns a new instance and throws if the root element of
 * the XML does not match this type.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class FPKAttachments
	{
		public Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachment[] Files
		{
			get;
			set;
		}
		public static Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachments Deserialize(System.IO.Stream stream)
		{
			System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
			Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachments ret = (Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachments)new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachments)).Deserialize(reader);
			return ret;
		}
	}
}
