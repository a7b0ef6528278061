/*
 * Parses a byte array into an entry identifier with a fixed header followed by variable-length
 * trailing data. Only the reading direction is implemented.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
	public class EntryIDContab : EntryID
	{
		#region Fields

		public byte[] Misc1 = new byte[4];
		public Guid Misc2;
		public UInt32 Misc3;
		public UInt32 Misc4;
		public UInt32 SelectedAddressIndex;
		public UInt32 Cbeid;
		public byte[] Abeid;

		#endregion

		#region Properties

		public static Int32 Size { get { return 4 + Marshal.SizeOf(Guid.Empty) + 16 + 1; } }

		#endregion

		#region Methods

		#region Override

		/// <summary>
		/// Always throws, so an instance of this type cannot be turned back into bytes.
		/// </summary>
		public override byte[] ToByteArray()
		{
			throw new NotSupportedException();
		}

		#endregion

		/// <summary>
		/// Reads 4 bytes, a 16-byte Guid and four little-endian UInt32 values, 36 bytes in all,
		/// then puts every remaining byte into Abeid. A null array throws from the MemoryStream
		/// constructor. A Guid part shorter than 16 bytes makes the Guid constructor throw, and a
		/// truncated UInt32 throws EndOfStreamException.
		/// </summary>
		public static EntryIDContab FromByteArray(byte[] value)
		{
			using (MemoryStream memoryStream = new MemoryStream(value))
			using (BinaryReader br = new BinaryReader(memoryStream))
			{
				EntryIDContab ret = new EntryIDContab();
				ret.Misc1 = br.ReadBytes(4);
				byte[] misc2 = br.ReadBytes(16);
				ret.Misc2 = new Guid(misc2);
				ret.Misc3 = br.ReadUInt32();
				ret.Misc4 = br.ReadUInt32();
				ret.SelectedAddressIndex = br.ReadUInt32();
				ret.Cbeid = br.ReadUInt32();
				ret.Abeid = br.ReadBytes((Int32)(memoryStream.Length - memoryStream.Position));
				return ret;
			}
		}

		#endregion
	}
}
