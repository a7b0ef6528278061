using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Информация о ЭЦП.
	/// </summary>
	[Serializable]
	public class DigitalSignInfo
	{
		/// <summary>
		/// ID записи с описанием ЭЦП.
		/// </summary>
		public OID ID { get; set; }

		/// <summary>
		/// ID автора ЭЦП.
		/// </summary>
		public OID SignatureAuthorID { get; set; }

		/// <summary>
		/// Автор ЭЦП.
		/// </summary>
		public string SignatureAuthor { get; set; }

		/// <summary>
		/// Имя секционного файла, содержащего ЭЦП под документом.
		/// Только для Medoc.
		/// </summary>
		/// <version>1.0.0</version>
		public string SeparateSignatureFileName { get; set; }

		/// <summary>
		/// ЭЦП под документом.
		/// </summary>
		public byte[] Signature { get; set; }

		/// <summary>
		/// Shows the signature author's name and falls back to the record ID when the name is null
		/// or empty, so a list of signatures never shows a blank entry.
		/// </summary>
		public override string ToString()
		{
			return string.IsNullOrEmpty(SignatureAuthor) ? ID.ToStringRepresentation() : SignatureAuthor;
		}
	}
}
