namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
	using System;
	using System.IO;

	/// <summary>
	/// Wrapped entry ID: flags, provider GUID, a type byte, then the inner entry ID bytes.
	/// </summary>
	public class EntryIDWrapped : EntryID
	{
		public static byte[] ProviderGUID = new byte[] { 0xC0, 0x91, 0xAD, 0xD3, 0x51, 0x9D, 0xCF, 0x11, 0xA4, 0xA9, 0x00, 0xAA, 0x00, 0x47, 0xFA, 0xA4 };


		public override byte[] ToByteArray()
		{
			using(MemoryStream bs = new MemoryStream())
			{
				using(BinaryWriter bw = new BinaryWriter(bs))
				{
					bw.Write(this.abFlags);
					bw.Write(this.GUID);
					bw.Write(this.Type);
					bw.Write(this.WrappedValue);

					return bs.ToArray();
				}
			}
		}


		public byte[]   GUID
		{
			get;
			set;
		}

		public byte     Type
		{
			get;
			set;
		}

		public byte[]	WrappedValue
		{
			get;
			set;
		}


		/// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <c>null</c></exception>
		/// <exception cref="System.ArgumentException"><paramref name="value"/> is empty buffer</exception>
		/// <exception cref="System.IO.EndOfStreamException">The specified <paramref name="value"/> buffer is too small to contain parse all struct fields</exception>
		public static EntryIDWrapped FromByteArray(byte[] value)
		{
			using(MemoryStream ms = new MemoryStream(value))
			{
				using(BinaryReader br = new BinaryReader(ms))
				{
					EntryIDWrapped result = new EntryIDWrapped();

					result.abFlags = br.ReadUInt32();
					result.GUID = br.ReadBytes(16);
					result.Type = br.ReadByte();
					// Reads the rest of the buffer, so everything after
					// the type byte becomes WrappedValue.
					result.WrappedValue = br.ReadBytes((int) (ms.Length - ms.Position));

					return result;
				}
			}
		}


		public EntryIDType  WrappedValueType
		{
			get
			{
				// Only the low four bits of Type select the wrapped value's type.
				return (EntryIDType) (this.Type & 15);
			}
		}
	}
}
