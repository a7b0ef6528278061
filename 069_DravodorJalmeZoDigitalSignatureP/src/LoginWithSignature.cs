/*
 * Reads and writes a login string and a signature string as an XML file through one XmlSerializer
 * kept for the whole type. Serialize writes with StreamWriter's default UTF-8 encoding, which
 * matches the UTF-8 reader in Deserialize, so a file written here reads back unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.DigitalSignature.Processor
{
	[Serializable]
	public class LoginWithSignature
	{
		private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(LoginWithSignature));

		public string Login
		{
			get;
			set;
		}

		public string Signature
		{
			get;
			set;
		}

		public static LoginWithSignature Deserialize(string fileName)
		{
			using (FileStream fileStream = File.OpenRead(fileName))
			{
				using (StreamReader textReader = new StreamReader(fileStream, Encoding.UTF8))
				{
					return (LoginWithSignature)LoginWithSignature._Serializer.Deserialize(textReader);
				}
			}
		}

		public void Serialize(string fileName)
		{
			// File.Create truncates any existing file before the new XML is written.
			using (FileStream fileStream = File.Create(fileName))
			{
				using (StreamWriter streamWriter = new StreamWriter(fileStream))
				{
					LoginWithSignature._Serializer.Serialize(streamWriter, this);
				}
			}
		}
	}
}
