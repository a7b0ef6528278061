using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// Reads the properties of the current TNEF attribute. attMsgProps and attAttachment hold a
	/// list of MAPI properties, attRecipTable one such list per row; the older attributes (message
	/// class, attachment title, data, dates, rendering) are offered as the MAPI property each one
	/// stands for. A property holds one value, or a count of values when it is multi-valued or of
	/// variable length.
	/// </summary>
	public class TnefPropertyReader
	{
		private enum DataKind { None, PropertyList, Table, Legacy }

		/// <summary>
		/// A property that an older attribute stands for: either a decoded value or a range of the
		/// attribute data.
		/// </summary>
		private class LegacyProperty
		{
			public TnefPropertyTag Tag;
			public object Value;
			public long Start;
			public long Length;
		}

		private readonly TnefReader _Owner;
		private Stream _Data;
		private DataKind _Kind;
		private long _Position;
		private bool _ListStarted;
		private int _PropertiesLeft;
		private int _RowsLeft;
		private readonly List<LegacyProperty> _LegacyProperties = new List<LegacyProperty>();
		private int _LegacyIndex;

		private bool _HasProperty;
		private TnefPropertyTag _Tag;
		private TnefNameId _NameId;
		private int _ValueCount;
		private int _ValueIndex;
		private long _NextValuePosition;
		private long _ValueStart;
		private long _ValueLength;

		internal TnefPropertyReader(TnefReader owner)
		{
			_Owner = owner;
		}

		internal void Reset(Stream data, TnefAttributeTag attributeTag)
		{
			_Data = data;
			_Position = 0;
			_ListStarted = false;
			_PropertiesLeft = 0;
			_RowsLeft = 0;
			_HasProperty = false;
			_LegacyProperties.Clear();
			_LegacyIndex = -1;
			if (TnefFormat.IsPropertyList(attributeTag))
			{
				_Kind = DataKind.PropertyList;
			}
			else if (attributeTag == TnefAttributeTag.RecipientTable)
			{
				_Kind = DataKind.Table;
			}
			else
			{
				_Kind = DataKind.Legacy;
				_CollectLegacyProperties(attributeTag);
			}
		}

		private void _CollectLegacyProperties(TnefAttributeTag attributeTag)
		{
			long length = _Data.Length;
			switch (attributeTag)
			{
				case TnefAttributeTag.MessageClass:
					_AddLegacy(TnefPropertyTag.MessageClassA, null, 0, length);
					break;
				case TnefAttributeTag.AttachTitle:
					_AddLegacy(TnefPropertyTag.AttachFilenameA, null, 0, length);
					break;
				case TnefAttributeTag.AttachData:
					_AddLegacy(TnefPropertyTag.AttachDataBin, null, 0, length);
					break;
				case TnefAttributeTag.AttachMetaFile:
					_AddLegacy(TnefPropertyTag.AttachRendering, null, 0, length);
					break;
				case TnefAttributeTag.RequestResponse:
					if (length >= 2)
					{
						_AddLegacy(TnefPropertyTag.ResponseRequested, BitConverter.ToUInt16(_ReadBytes(0, 2), 0) != 0, 0, 2);
					}
					break;
				case TnefAttributeTag.AttachCreateDate:
				case TnefAttributeTag.AttachModifyDate:
					DateTime? date = TnefFormat.FromDtr(_ReadBytes(0, (int)Math.Min(length, 14)));
					if (date.HasValue)
					{
						_AddLegacy(attributeTag == TnefAttributeTag.AttachCreateDate ? TnefPropertyTag.CreationTime : TnefPropertyTag.LastModificationTime, date.Value, 0, 14);
					}
					break;
				case TnefAttributeTag.AttachRenderData:
					// RendData: attach type (1 file, 2 OLE object), position, width, height, flags.
					if (length >= 6)
					{
						byte[] rendData = _ReadBytes(0, 6);
						_AddLegacy(TnefPropertyTag.AttachMethod, BitConverter.ToUInt16(rendData, 0) == 2 ? 6 : 1, 0, 2);
						_AddLegacy(TnefPropertyTag.RenderingPosition, BitConverter.ToInt32(rendData, 2), 2, 4);
					}
					break;
			}
		}

		private void _AddLegacy(TnefPropertyTag tag, object value, long start, long length)
		{
			_LegacyProperties.Add(new LegacyProperty { Tag = tag, Value = value, Start = start, Length = length });
		}

		public TnefPropertyTag PropertyTag
		{
			get { return _Tag; }
		}

		public bool IsNamedProperty
		{
			get { return _HasProperty && _Tag.IsNamed && _Kind != DataKind.Legacy; }
		}

		public TnefNameId PropertyNameId
		{
			get { return _NameId; }
		}

		public bool IsMultiValuedProperty
		{
			get { return _Tag.IsMultiValued; }
		}

		/// <summary>
		/// True for an object value that starts with IID_IMessage: a message in TNEF of its own.
		/// </summary>
		public bool IsEmbeddedMessage
		{
			get
			{
				if (!_HasProperty || _Tag.ValueTnefType != TnefPropertyType.OBJECT || _ValueCount == 0)
				{
					return false;
				}
				_EnsureValue();
				return _ValueLength >= 16 && new Guid(_ReadBytes(_ValueStart, 16)) == TnefFormat.IID_IMessage;
			}
		}

		/// <summary>
		/// Moves to the next row of the recipient table; its properties follow through
		/// ReadNextProperty.
		/// </summary>
		public bool ReadNextRow()
		{
			if (_Kind != DataKind.Table)
			{
				return false;
			}
			if (!_ListStarted)
			{
				_RowsLeft = _ReadInt32();
				_ListStarted = true;
			}
			else
			{
				while (ReadNextProperty())
				{
				}
			}
			if (_RowsLeft <= 0)
			{
				return false;
			}
			_RowsLeft--;
			_PropertiesLeft = _ReadInt32();
			return true;
		}

		public bool ReadNextProperty()
		{
			_SkipValues();
			_HasProperty = false;
			switch (_Kind)
			{
				case DataKind.Legacy:
					if (_LegacyIndex + 1 >= _LegacyProperties.Count)
					{
						return false;
					}
					_LegacyIndex++;
					_Tag = _LegacyProperties[_LegacyIndex].Tag;
					_NameId = new TnefNameId();
					_ValueCount = 1;
					_ValueIndex = -1;
					_HasProperty = true;
					return true;
				case DataKind.PropertyList:
					if (!_ListStarted)
					{
						_PropertiesLeft = _ReadInt32();
						_ListStarted = true;
					}
					break;
				case DataKind.Table:
					break;
				default:
					return false;
			}
			if (_PropertiesLeft <= 0)
			{
				return false;
			}
			_PropertiesLeft--;

			_Tag = new TnefPropertyTag(_ReadInt32());
			_NameId = new TnefNameId();
			if (_Tag.IsNamed)
			{
				var propertySet = new Guid(_ReadBytes(_Position, 16));
				_Position += 16;
				if (_ReadInt32() == (int)TnefNameIdKind.LID)
				{
					_NameId = new TnefNameId(propertySet, _ReadInt32());
				}
				else
				{
					int nameLength = _ReadInt32();
					_NameId = new TnefNameId(propertySet, Encoding.Unicode.GetString(_ReadBytes(_Position, nameLength)).TrimEnd('\0'));
					_Position += TnefFormat.Pad4(nameLength);
				}
			}
			_ValueCount = _Tag.IsMultiValued || TnefFormat.IsVariableLength(_Tag.ValueTnefType) ? _ReadInt32() : 1;
			_ValueIndex = -1;
			_NextValuePosition = _Position;
			_HasProperty = true;
			return true;
		}

		/// <summary>
		/// Moves to the next value of the current property.
		/// </summary>
		public bool ReadNextValue()
		{
			if (!_HasProperty || _ValueIndex + 1 >= _ValueCount)
			{
				return false;
			}
			_ValueIndex++;
			if (_Kind == DataKind.Legacy)
			{
				_ValueStart = _LegacyProperties[_LegacyIndex].Start;
				_ValueLength = _LegacyProperties[_LegacyIndex].Length;
				return true;
			}
			_Position = _NextValuePosition;
			TnefPropertyType valueType = _Tag.ValueTnefType;
			_ValueLength = TnefFormat.IsVariableLength(valueType) ? (long)(uint)_ReadInt32() : TnefFormat.FixedSize(valueType);
			_ValueStart = _Position;
			_NextValuePosition = _ValueStart + TnefFormat.Pad4(_ValueLength);
			return true;
		}

		/// <summary>
		/// The current value, or the first one when none was moved to: short, int, float, double,
		/// long (currency and 64-bit integers), bool, string, DateTime, Guid or byte[]. Times of a
		/// multi-valued property come as FILETIME numbers (long).
		/// </summary>
		public object ReadValue()
		{
			_EnsureValue();
			if (_Kind == DataKind.Legacy && _LegacyProperties[_LegacyIndex].Value != null)
			{
				return _LegacyProperties[_LegacyIndex].Value;
			}
			byte[] data = _ReadBytes(_ValueStart, (int)_ValueLength);
			switch (_Tag.ValueTnefType)
			{
				case TnefPropertyType.INTEGER16:
					return BitConverter.ToInt16(data, 0);
				case TnefPropertyType.INTEGER32:
				case TnefPropertyType.ERROR:
					return BitConverter.ToInt32(data, 0);
				case TnefPropertyType.FLOAT:
					return BitConverter.ToSingle(data, 0);
				case TnefPropertyType.DOUBLE:
				case TnefPropertyType.APPTIME:
					return BitConverter.ToDouble(data, 0);
				case TnefPropertyType.CURRENCY:
				case TnefPropertyType.LONGLONG:
					return BitConverter.ToInt64(data, 0);
				case TnefPropertyType.BOOLEAN:
					return BitConverter.ToUInt16(data, 0) != 0;
				case TnefPropertyType.SYSTIME:
					long fileTime = BitConverter.ToInt64(data, 0);
					if (_Tag.IsMultiValued)
					{
						return fileTime;
					}
					return DateTime.FromFileTimeUtc(fileTime);
				case TnefPropertyType.CLSID:
					return new Guid(data);
				case TnefPropertyType.STRING8:
					return _Owner.MessageEncoding.GetString(data).TrimEnd('\0');
				case TnefPropertyType.UNICODE:
					return Encoding.Unicode.GetString(data).TrimEnd('\0');
				case TnefPropertyType.NULL:
				case TnefPropertyType.UNSPECIFIED:
					return null;
				default:
					return data;
			}
		}

		public string ReadValueAsString()
		{
			object value = ReadValue();
			var bytes = value as byte[];
			return bytes != null ? _Owner.MessageEncoding.GetString(bytes).TrimEnd('\0') : Convert.ToString(value);
		}

		public bool ReadValueAsBoolean()
		{
			return Convert.ToBoolean(ReadValue());
		}

		public byte[] ReadValueAsBytes()
		{
			object value = ReadValue();
			var text = value as string;
			return text != null ? _Owner.MessageEncoding.GetBytes(text) : (byte[])value;
		}

		/// <summary>
		/// The bytes of the current value as a stream: a string without its terminating zero, an
		/// object without its interface id.
		/// </summary>
		public Stream GetRawValueReadStream()
		{
			_EnsureValue();
			long start = _ValueStart;
			long length = _ValueLength;
			switch (_Tag.ValueTnefType)
			{
				case TnefPropertyType.STRING8:
					while (length > 0 && _ReadBytes(start + length - 1, 1)[0] == 0)
					{
						length--;
					}
					break;
				case TnefPropertyType.UNICODE:
					while (length > 1 && BitConverter.ToUInt16(_ReadBytes(start + length - 2, 2), 0) == 0)
					{
						length -= 2;
					}
					break;
				case TnefPropertyType.OBJECT:
					start += 16;
					length -= 16;
					break;
			}
			return new TnefSubStream(_Data, start, length);
		}

		/// <summary>
		/// A reader for the message embedded in the current object value.
		/// </summary>
		public TnefReader GetEmbeddedMessageReader()
		{
			if (!IsEmbeddedMessage)
			{
				throw new InvalidOperationException("The current TNEF property does not hold an embedded message.");
			}
			return new TnefReader(new TnefSubStream(_Data, _ValueStart + 16, _ValueLength - 16));
		}

		private void _EnsureValue()
		{
			if (_ValueIndex < 0 && !ReadNextValue())
			{
				throw new InvalidOperationException("The current TNEF property has no value.");
			}
		}

		private void _SkipValues()
		{
			if (_HasProperty && _Kind != DataKind.Legacy)
			{
				while (ReadNextValue())
				{
				}
				_Position = _NextValuePosition;
			}
		}

		private int _ReadInt32()
		{
			int value = BitConverter.ToInt32(_ReadBytes(_Position, 4), 0);
			_Position += 4;
			return value;
		}

		private byte[] _ReadBytes(long position, int count)
		{
			var bytes = new byte[count];
			_Data.Position = position;
			if (!TnefFormat.ReadExact(_Data, bytes, count))
			{
				throw new EndOfStreamException("The TNEF attribute data ends inside a property.");
			}
			return bytes;
		}
	}
}
