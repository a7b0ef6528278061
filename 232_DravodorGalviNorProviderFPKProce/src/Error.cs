/*
 * Carries an error message, an exception message and a code, and writes them to an XML file with
 * XmlSerializer, which leaves out any property that is null.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	[Serializable]
	public class Error
	{
		public string Message
		{
			get;
			set;
		}
		public string ExMessage
		{
			get;
			set;
		}
		public string Code
		{
			get;
			set;
		}
		public void Serialize(string xmlFilePath)
		{
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.Error));
			// File.Create makes the file or replaces one already at the path.
			using (System.IO.FileStream fs = System.IO.File.Create(xmlFilePath))
			{
				System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
				serializer.Serialize(writer, this);
			}
		}
	}
}
