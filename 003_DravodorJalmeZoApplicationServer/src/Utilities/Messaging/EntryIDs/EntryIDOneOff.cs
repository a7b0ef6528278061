/*
 * Reads and writes one-off entry IDs, which hold a display name, an address type and an address
 * inline rather than pointing to a stored object. The layout is a 4-byte flag word, a 16-byte
 * provider GUID, a 4-byte flag word and three null-terminated strings. FromByteArray looks at the
 * second flag word before reading in order to choose the string encoding. ToByteArray always
 * writes UTF-16 strings, and CreateOneOff sets the flag bit that marks UTF-16. IsValid checks only
 * the provider GUID.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
	using System;
	using System.IO;
	using System.Text;
	using System.Collections.Generic;

	public class EntryIDOneOff : EntryID
	{
		public EntryIDOneOff()
		{
			this.DisplayName = string.Empty;
			this.AddressType = string.Empty;
			this.Address = string.Empty;
		}

		public override byte[] ToByteArray()
		{
			using(MemoryStream bs = new MemoryStream())
			{
				using(BinaryWriter bw = new BinaryWriter(bs))
				{
					// GUID must be set before this is called. The strings are written as UTF-16
					// with a two-byte zero terminator, whatever Flags2 holds.
					bw.Write(this.abFlags);
					bw.Write(this.GUID);
					bw.Write(this.Flags2);
					bw.Write(Encoding.Unicode.GetBytes(this.DisplayName));
					bw.Write((ushort)0);
					bw.Write(Encoding.Unicode.GetBytes(this.AddressType));
					bw.Write((ushort)0);
					bw.Write(Encoding.Unicode.GetBytes(this.Address));
					bw.Write((ushort)0);
					return bs.ToArray();
				}
			}
		}

		public static uint Size
		{
			get
			{
				// 4 + 16 + 4 + 1 + 1 + 1 = 27: the fixed header plus one byte for each of the
				// three strings.
				return (uint)(4 + System.Runtime.InteropServices.Marshal.SizeOf(Guid.Empty) + 4 + 1 + 1 + 1);
			}
		}

		public bool IsValid
		{
			get
			{
				// The check is a byte-by-byte comparison with ProviderOneOffGUID. A null or
				// wrongly sized GUID gives false.
				if(this.GUID == null || this.GUID.Length != ProviderOneOffGUID.Length)
					return false;

				for(int i = 0; i < this.GUID.Length; i++)
				{
					if(this.GUID[i] != ProviderOneOffGUID[i])
						return false;
				}

				return true;
			}
		}


		/// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <c>null</c></exception>
		/// <exception cref="System.ArgumentException"><paramref name="value"/> is empty buffer</exception>
		/// <exception cref="System.IO.EndOfStreamException">The specified <paramref name="value"/> buffer is too small to contain parse all struct fields</exception>
		public static EntryIDOneOff FromByteArray(byte[] value)
		{
			EntryIDOneOff result = new EntryIDOneOff();

			using(MemoryStream ms = new MemoryStream(value))
			{
				int guidSize = System.Runtime.InteropServices.Marshal.SizeOf(Guid.Empty);
				// Assembles Flags2 little-endian from bytes 20 to 23, ahead of the reader. A
				// buffer shorter than 24 bytes throws IndexOutOfRangeException here.
				int flags = value[guidSize + 4] | (value[guidSize + 4 + 1] << 8) | (value[guidSize + 4 + 2] << 16) | (value[guidSize + 4 + 3] << 24);
				// When the high bit is set, strings are read as UTF-16 with 2 bytes per character.
				// Otherwise Encoding.Default is used.
				System.Text.Encoding encoding = ((flags & 0x80000000) != 0) ? System.Text.Encoding.Unicode : System.Text.Encoding.Default;

				using(BinaryReader br = new BinaryReader(ms, encoding))
				{
					result.abFlags = br.ReadUInt32();
					result.GUID = br.ReadBytes(16);
					result.Flags2 = br.ReadUInt32();

					result.DisplayName = _ReadString(br);
					result.AddressType = _ReadString(br);
					result.Address = _ReadString(br);

					return result;
				}
			}
		}

		/// <exception cref="System.IO.IOException">An I/O error occurs while reading. </exception>
		/// <exception cref="System.IO.EndOfStreamException">Reached the end of the stream. </exception>
		private static string _ReadString(BinaryReader br)
		{
			// Reads characters until a zero character. A string with no terminator runs into the
			// end of the stream and throws EndOfStreamException.
			List<char> charList = new List<char>(256);
			char c = '\0';
			while((c = br.ReadChar()) != 0)
				charList.Add(c);

			return new string(charList.ToArray());
		}


		public byte[] GUID
		{
			get;
			set;
		}

		public uint Flags2
		{
			get;
			set;
		}

		public string DisplayName
		{
			get;
			set;
		}

		public string AddressType
		{
			get;
			set;
		}

		public string Address
		{
			get;
			set;
		}


		public static readonly byte[] ProviderOneOffGUID = new byte[] {0x81, 0x2B, 0x1F, 0xA4, 0xBE, 0xA3, 0x10, 0x19, 0x9D, 0x6E, 0x00, 0xDD, 0x01, 0x0F, 0x54, 0x02};


		/// <summary>
		/// Null arguments become empty strings. The result starts with the inherited abFlags, the
		/// one-off GUID, 0x80000000 and then the three strings.
		/// </summary>
		public static byte[] CreateOneOff(string displayName, string address, string type)
		{
			EntryIDOneOff entryId = new EntryIDOneOff();
			entryId.GUID = ProviderOneOffGUID;
			// The high bit tells FromByteArray to read the strings as UTF-16, which matches what
			// ToByteArray writes.
			entryId.Flags2 = 0x80000000;
			entryId.Address = address ?? string.Empty;
			entryId.AddressType = type ?? string.Empty;
			entryId.DisplayName = displayName ?? string.Empty;

			return entryId.ToByteArray();
		}
	}
}
