/*
 * Stores raw signature bytes in an XML file and loads them back, through one XmlSerializer kept
 * for the type.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.DigitalSignature.Processor
{
	[Serializable]
	public class Signature
	{
		private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(Signature));

		/// <summary>
		/// XmlSerializer writes this byte array as base64 text, so arbitrary binary data survives
		/// the round trip through XML.
		/// </summary>
		public byte[] Body
		{
			get;
			set;
		}

		public Signature()
		{
		}

		public static Signature Deserialize(string fileName)
		{
			using (FileStream fileStream = File.OpenRead(fileName))
			{
				using (StreamReader textReader = new StreamReader(fileStream, Encoding.UTF8))
				{
					return (Signature)Signature._Serializer.Deserialize(textReader);
				}
			}
		}

		public void Serialize(string fileName)
		{
			using (FileStream fileStream = File.Create(fileName))
			{
				using (StreamWriter streamWriter = new StreamWriter(fileStream))
				{
					Signature._Serializer.Serialize(streamWriter, this);
				}
			}
		}
	}
}
