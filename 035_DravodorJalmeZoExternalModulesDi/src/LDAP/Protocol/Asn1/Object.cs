/*
 * Root of the ASN.1 value types: each holds an Identifier and supplies Encode, which writes itself
 * through a codec to a stream. GetBytes runs Encode into a memory stream and returns the bytes.
 * ToString prints the identifier, and subclasses append their content to it.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public abstract class Object
	{
		#region Member fields
		private Identifier id;
		#endregion

		#region Implementation
		public abstract void Encode(ICodec enc, System.IO.Stream outStream);
		#endregion
		#region Constructor
		public Object(Identifier id)
		{
			this.id = id;
		}
		#endregion

		#region Attributes
		/// <summary>
		/// Virtual so that Choice and the LDAP operation types can forward or compute the
		/// identifier instead of using this field.
		/// </summary>
		public virtual Identifier Identifier
		{
			get {return id;}
			set {id = value;}
		}
		#endregion

		#region Helper
		public byte[] GetBytes(ICodec enc)
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			this.Encode(enc, memoryStream);
			return memoryStream.ToArray();
		}
		#endregion

		#region override object
		public override string ToString()
		{
			// Reads through the virtual property, so a null identifier throws here.
			return this.Identifier.ToString();
		}
		#endregion
	}
}
