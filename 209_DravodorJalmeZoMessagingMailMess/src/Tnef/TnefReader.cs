using System;
using System.IO;
using System.Text;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// Reads a TNEF stream (MS-OXTNEF) attribute by attribute: the signature 0x223E9F78 and a
	/// 16-bit key, then attributes of level, tag, length, data and checksum. The properties of the
	/// current attribute are read through PropertyReader.
	/// </summary>
	public class TnefReader : IDisposable
	{
		/// <summary>
		/// Attribute data up to this size is held in memory, larger data in a temporary file.
		/// </summary>
		private const int _MaxDataInMemory = 0x10000;

		private readonly Stream _Stream;
		private Stream _AttributeData;
		private readonly TnefPropertyReader _PropertyReader;

		public TnefReader(Stream stream)
		{
			_Stream = stream;
			var header = new byte[6];
			if (!TnefFormat.ReadExact(stream, header, header.Length) || BitConverter.ToInt32(header, 0) != TnefFormat.Signature)
			{
				throw new InvalidDataException("The stream is not TNEF: it does not start with the signature 0x223E9F78.");
			}
			MessageEncoding = Encoding.Default;
			_PropertyReader = new TnefPropertyReader(this);
		}

		public TnefAttributeTag AttributeTag { get; private set; }

		public TnefAttributeLevel AttributeLevel { get; private set; }

		public TnefPropertyReader PropertyReader
		{
			get { return _PropertyReader; }
		}

		/// <summary>
		/// The code page of 8-bit strings, taken from attOemCodepage; the system default until then.
		/// </summary>
		internal Encoding MessageEncoding { get; private set; }

		/// <summary>
		/// Moves to the next attribute; false at the end of the stream. The attribute's checksum
		/// is verified.
		/// </summary>
		public bool ReadNextAttribute()
		{
			_ReleaseAttributeData();
			int level = _Stream.ReadByte();
			if (level < 0)
			{
				return false;
			}
			var head = new byte[8];
			if (!TnefFormat.ReadExact(_Stream, head, head.Length))
			{
				throw new EndOfStreamException("The TNEF stream ends inside an attribute header.");
			}
			AttributeLevel = (TnefAttributeLevel)level;
			AttributeTag = (TnefAttributeTag)BitConverter.ToInt32(head, 0);
			long length = BitConverter.ToUInt32(head, 4);

			_AttributeData = length <= _MaxDataInMemory ? new MemoryStream((int)length) : (Stream)MemoryOrFileTemporaryStorageService.CreateStream();
			ushort checksum = 0;
			var buffer = new byte[(int)Math.Min(length, 0x10000) + 1];
			for (long left = length; left > 0; )
			{
				int read = _Stream.Read(buffer, 0, (int)Math.Min(left, buffer.Length));
				if (read <= 0)
				{
					throw new EndOfStreamException("The TNEF stream ends inside the data of attribute " + AttributeTag + ".");
				}
				checksum = TnefFormat.Checksum(checksum, buffer, 0, read);
				_AttributeData.Write(buffer, 0, read);
				left -= read;
			}
			if (!TnefFormat.ReadExact(_Stream, buffer, 2))
			{
				throw new EndOfStreamException("The TNEF stream ends before the checksum of attribute " + AttributeTag + ".");
			}
			if (BitConverter.ToUInt16(buffer, 0) != checksum)
			{
				throw new InvalidDataException("The checksum of TNEF attribute " + AttributeTag + " does not match its data.");
			}

			if (AttributeTag == TnefAttributeTag.OemCodepage && length >= 4)
			{
				_AttributeData.Position = 0;
				TnefFormat.ReadExact(_AttributeData, buffer, 4);
				try
				{
					MessageEncoding = Encoding.GetEncoding(BitConverter.ToInt32(buffer, 0));
				}
				catch (NotSupportedException)
				{
					// A code page this system lacks leaves the default in use.
				}
				catch (ArgumentException)
				{
				}
			}
			_PropertyReader.Reset(_AttributeData, AttributeTag);
			return true;
		}

		private void _ReleaseAttributeData()
		{
			if (_AttributeData != null)
			{
				_AttributeData.Dispose();
				_AttributeData = null;
			}
		}

		/// <summary>
		/// Releases the buffered attribute; the stream read from stays open.
		/// </summary>
		public void Dispose()
		{
			_ReleaseAttributeData();
		}
	}
}
