/*
 * Saves and loads a connection string and an array of OID strings as an XML file, using one
 * XmlSerializer shared by every instance of the type.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.DigitalSignature.Processor
{
	[Serializable]
	public class SignVerifyInput
	{
		private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(SignVerifyInput));

		public string ConnectionString
		{
			get;
			set;
		}

		public string[] OIDs
		{
			get;
			set;
		}

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to build the object while
		/// deserializing.
		/// </summary>
		public SignVerifyInput()
		{
		}

		public static SignVerifyInput Deserialize(string fileName)
		{
			// A missing file makes File.OpenRead throw, and disposing the reader also closes the
			// file stream.
			using (FileStream fileStream = File.OpenRead(fileName))
			{
				using (StreamReader textReader = new StreamReader(fileStream, Encoding.UTF8))
				{
					return (SignVerifyInput)SignVerifyInput._Serializer.Deserialize(textReader);
				}
			}
		}

		public void Serialize(string fileName)
		{
			using (FileStream fileStream = File.Create(fileName))
			{
				using (StreamWriter streamWriter = new StreamWriter(fileStream))
				{
					SignVerifyInput._Serializer.Serialize(streamWriter, this);
				}
			}
		}
	}
}
