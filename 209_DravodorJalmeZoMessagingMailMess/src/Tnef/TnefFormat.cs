using System;
using System.IO;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// Constants and value layout rules of the TNEF format (MS-OXTNEF) shared by the reader and the
	/// writer. Numbers are little-endian; every property value is padded to a multiple of 4 bytes.
	/// </summary>
	internal static class TnefFormat
	{
		public const int Signature = 0x223E9F78;

		/// <summary>
		/// attTnefVersion carries this value.
		/// </summary>
		public const int Version = 0x00010000;

		/// <summary>
		/// An object value that holds an embedded message starts with IID_IMessage.
		/// </summary>
		public static readonly Guid IID_IMessage = new Guid("00020307-0000-0000-C000-000000000046");

		/// <summary>
		/// Attributes whose data is a list of MAPI properties (a count, then the properties).
		/// </summary>
		public static bool IsPropertyList(TnefAttributeTag tag)
		{
			return tag == TnefAttributeTag.MapiProperties || tag == TnefAttributeTag.Attachment;
		}

		/// <summary>
		/// Strings, binaries and objects are written as a length followed by the data.
		/// </summary>
		public static bool IsVariableLength(TnefPropertyType valueType)
		{
			switch (valueType)
			{
				case TnefPropertyType.STRING8:
				case TnefPropertyType.UNICODE:
				case TnefPropertyType.BINARY:
				case TnefPropertyType.OBJECT:
					return true;
			}
			return false;
		}

		/// <summary>
		/// The data size of a fixed-length value, before padding.
		/// </summary>
		public static int FixedSize(TnefPropertyType valueType)
		{
			switch (valueType)
			{
				case TnefPropertyType.INTEGER16:
				case TnefPropertyType.BOOLEAN:
					return 2;
				case TnefPropertyType.INTEGER32:
				case TnefPropertyType.FLOAT:
				case TnefPropertyType.ERROR:
					return 4;
				case TnefPropertyType.DOUBLE:
				case TnefPropertyType.CURRENCY:
				case TnefPropertyType.APPTIME:
				case TnefPropertyType.LONGLONG:
				case TnefPropertyType.SYSTIME:
					return 8;
				case TnefPropertyType.CLSID:
					return 16;
				case TnefPropertyType.NULL:
				case TnefPropertyType.UNSPECIFIED:
					return 0;
			}
			throw new InvalidDataException("TNEF property type 0x" + ((short)valueType).ToString("X4") + " is not supported.");
		}

		public static long Pad4(long length)
		{
			return (length + 3) & ~3L;
		}

		/// <summary>
		/// The attribute checksum: the sum of the data bytes modulo 65536.
		/// </summary>
		public static ushort Checksum(ushort seed, byte[] buffer, int offset, int count)
		{
			int sum = seed;
			for (int i = offset; i < offset + count; i++)
			{
				sum += buffer[i];
			}
			return unchecked((ushort)sum);
		}

		/// <summary>
		/// Reads exactly count bytes; false when the stream ends first.
		/// </summary>
		public static bool ReadExact(Stream stream, byte[] buffer, int count)
		{
			int done = 0;
			while (done < count)
			{
				int read = stream.Read(buffer, done, count - done);
				if (read <= 0)
				{
					return false;
				}
				done += read;
			}
			return true;
		}

		/// <summary>
		/// The legacy date-time structure (DTR): year, month, day, hour, minute, second and day of
		/// week, each a 16-bit number.
		/// </summary>
		public static byte[] ToDtr(DateTime value)
		{
			var result = new byte[14];
			int[] parts = { value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, (int)value.DayOfWeek };
			for (int i = 0; i < parts.Length; i++)
			{
				BitConverter.GetBytes((ushort)parts[i]).CopyTo(result, i * 2);
			}
			return result;
		}

		public static DateTime? FromDtr(byte[] data)
		{
			if (data.Length < 12)
			{
				return null;
			}
			try
			{
				return new DateTime(BitConverter.ToUInt16(data, 0), BitConverter.ToUInt16(data, 2), BitConverter.ToUInt16(data, 4),
					BitConverter.ToUInt16(data, 6), BitConverter.ToUInt16(data, 8), BitConverter.ToUInt16(data, 10));
			}
			catch (ArgumentOutOfRangeException)
			{
				return null;
			}
		}
	}
}
