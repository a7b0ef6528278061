using System;
using System.IO;
using System.Text;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// Writes a TNEF stream (MS-OXTNEF). The header (signature, key, attTnefVersion and
	/// attOemCodepage) goes out before the first attribute. An attribute is held until the next one
	/// starts or Flush is called, because its length and checksum precede and follow its data.
	/// Properties written into attMsgProps or attAttachment form a MAPI property list, into
	/// attRecipTable one list per row (StartRow); into the older attributes they are written as
	/// those attributes' own data (a string, a date, the raw bytes, the rendering data).
	/// </summary>
	public class TnefWriter : IDisposable
	{
		private enum DataKind { PropertyList, Table, Legacy }

		private readonly Stream _Output;
		private readonly int _Key;
		private readonly int _CodePage;
		private readonly Encoding _Encoding;
		private bool _HeaderWritten;

		private bool _InAttribute;
		private TnefAttributeTag _AttributeTag;
		private TnefAttributeLevel _AttributeLevel;
		private DataKind _Kind;
		/// <summary>
		/// The properties of the current list (the attribute's, or the current row's), or the
		/// data of an older attribute.
		/// </summary>
		private Stream _Data;
		private int _PropertyCount;
		private MemoryStream _Rows;
		private int _RowCount;
		private bool _InRow;
		private int _RenderingPosition = -1;
		private int _AttachMethod = 1;

		private bool _InProperty;
		private TnefPropertyTag _PropertyTag;
		private long _CountPosition;
		private int _ValueCount;
		private bool _InValue;
		private long _ValueSizePosition;

		/// <param name="stream">The stream written to; it is left open.</param>
		/// <param name="key">The 16-bit key written after the signature.</param>
		/// <param name="codePage">The code page of 8-bit strings, also written as attOemCodepage.</param>
		public TnefWriter(Stream stream, int key, int codePage)
		{
			_Output = stream;
			_Key = key;
			_CodePage = codePage;
			_Encoding = Encoding.GetEncoding(codePage);
		}

		public void StartAttribute(TnefAttributeTag tag, TnefAttributeLevel level)
		{
			_WriteHeader();
			_EndAttribute();
			_InAttribute = true;
			_AttributeTag = tag;
			_AttributeLevel = level;
			_Kind = TnefFormat.IsPropertyList(tag) ? DataKind.PropertyList : tag == TnefAttributeTag.RecipientTable ? DataKind.Table : DataKind.Legacy;
			// The property list of a message or attachment and the attachment data may be large.
			_Data = tag == TnefAttributeTag.RecipientTable || (_Kind == DataKind.Legacy && tag != TnefAttributeTag.AttachData && tag != TnefAttributeTag.AttachMetaFile)
				? new MemoryStream()
				: (Stream)MemoryOrFileTemporaryStorageService.CreateStream();
			_PropertyCount = 0;
			_Rows = _Kind == DataKind.Table ? new MemoryStream() : null;
			_RowCount = 0;
			_InRow = false;
			_RenderingPosition = -1;
			_AttachMethod = 1;
		}

		/// <summary>
		/// Starts the next row of the recipient table.
		/// </summary>
		public void StartRow()
		{
			if (!_InAttribute || _Kind != DataKind.Table)
			{
				throw new InvalidOperationException("Rows are written only into the TNEF recipient table.");
			}
			_EndRow();
			_InRow = true;
		}

		public void StartProperty(TnefPropertyTag tag)
		{
			_StartProperty(tag);
			if (_Kind != DataKind.Legacy)
			{
				_WriteInt32((int)tag);
				_StartValues();
			}
		}

		/// <summary>
		/// Starts a named property identified by a numeric id within its property set.
		/// </summary>
		public void StartProperty(TnefPropertyTag tag, Guid propertySet, int id)
		{
			_StartNamedProperty(tag, propertySet, TnefNameIdKind.LID);
			_WriteInt32(id);
			_StartValues();
		}

		/// <summary>
		/// Starts a named property identified by a string within its property set.
		/// </summary>
		public void StartProperty(TnefPropertyTag tag, Guid propertySet, string name)
		{
			_StartNamedProperty(tag, propertySet, TnefNameIdKind.Name);
			byte[] nameBytes = Encoding.Unicode.GetBytes(name + "\0");
			_WriteInt32(nameBytes.Length);
			_Data.Write(nameBytes, 0, nameBytes.Length);
			_WritePadding(nameBytes.Length);
			_StartValues();
		}

		public void WriteProperty(TnefPropertyTag tag, object value)
		{
			StartProperty(tag);
			WritePropertyValue(value);
		}

		/// <summary>
		/// Writes one value of the current property; a multi-valued property takes one call per
		/// value.
		/// </summary>
		public void WritePropertyValue(object value)
		{
			_RequireProperty();
			_EndValue();
			if (_Kind == DataKind.Legacy)
			{
				_WriteLegacyValue(value);
				return;
			}
			TnefPropertyType valueType = _PropertyTag.ValueTnefType;
			byte[] data = _Encode(valueType, value);
			if (TnefFormat.IsVariableLength(valueType))
			{
				_WriteInt32(data.Length);
			}
			_Data.Write(data, 0, data.Length);
			_WritePadding(data.Length);
			_ValueCount++;
		}

		/// <summary>
		/// Appends bytes to the current string, binary or object value; successive calls write one
		/// value in parts.
		/// </summary>
		public void WritePropertyRawValue(byte[] buffer, int offset, int count)
		{
			_RequireProperty();
			if (_Kind != DataKind.Legacy && !_InValue)
			{
				_BeginVariableValue();
			}
			_Data.Write(buffer, offset, count);
		}

		/// <summary>
		/// A writer for a message embedded in the current object value: a TNEF stream of its own
		/// after IID_IMessage. It must be flushed before anything else is written here.
		/// </summary>
		public TnefWriter GetEmbeddedMessageWriter()
		{
			_RequireProperty();
			if (_Kind == DataKind.Legacy || _PropertyTag.ValueTnefType != TnefPropertyType.OBJECT)
			{
				throw new InvalidOperationException("An embedded message is written only into an object property of a MAPI property list.");
			}
			_EndValue();
			_BeginVariableValue();
			byte[] iid = TnefFormat.IID_IMessage.ToByteArray();
			_Data.Write(iid, 0, iid.Length);
			return new TnefWriter(_Data, _Key, _CodePage);
		}

		/// <summary>
		/// Writes out the pending attribute and flushes the stream.
		/// </summary>
		public void Flush()
		{
			_WriteHeader();
			_EndAttribute();
			_Output.Flush();
		}

		/// <summary>
		/// Writes out the pending attribute; the stream stays open.
		/// </summary>
		public void Dispose()
		{
			Flush();
		}

		private void _WriteHeader()
		{
			if (_HeaderWritten)
			{
				return;
			}
			_HeaderWritten = true;
			_Output.Write(BitConverter.GetBytes(TnefFormat.Signature), 0, 4);
			_Output.Write(BitConverter.GetBytes((ushort)_Key), 0, 2);
			_WriteAttribute(TnefAttributeLevel.Message, TnefAttributeTag.TnefVersion, BitConverter.GetBytes(TnefFormat.Version));
			var codePage = new byte[8];
			BitConverter.GetBytes(_CodePage).CopyTo(codePage, 0);
			_WriteAttribute(TnefAttributeLevel.Message, TnefAttributeTag.OemCodepage, codePage);
		}

		private void _StartProperty(TnefPropertyTag tag)
		{
			if (!_InAttribute || (_Kind == DataKind.Table && !_InRow))
			{
				throw new InvalidOperationException("A TNEF property is written only inside an attribute (and a row of the recipient table).");
			}
			_EndProperty();
			_InProperty = true;
			_PropertyTag = tag;
			if (_Kind != DataKind.Legacy)
			{
				_PropertyCount++;
			}
		}

		private void _StartNamedProperty(TnefPropertyTag tag, Guid propertySet, TnefNameIdKind kind)
		{
			_StartProperty(tag);
			if (_Kind == DataKind.Legacy)
			{
				throw new InvalidOperationException("Named properties are written only into a MAPI property list.");
			}
			_WriteInt32((int)tag);
			byte[] guid = propertySet.ToByteArray();
			_Data.Write(guid, 0, guid.Length);
			_WriteInt32((int)kind);
		}

		/// <summary>
		/// Multi-valued and variable-length properties carry the count of their values.
		/// </summary>
		private void _StartValues()
		{
			_ValueCount = 0;
			_CountPosition = -1;
			if (_PropertyTag.IsMultiValued || TnefFormat.IsVariableLength(_PropertyTag.ValueTnefType))
			{
				_CountPosition = _Data.Position;
				_WriteInt32(0);
			}
		}

		private void _BeginVariableValue()
		{
			_ValueCount++;
			_ValueSizePosition = _Data.Position;
			_WriteInt32(0);
			_InValue = true;
		}

		private void _EndValue()
		{
			if (!_InValue)
			{
				return;
			}
			_InValue = false;
			long end = _Data.Position;
			long size = end - _ValueSizePosition - 4;
			_Patch(_ValueSizePosition, (int)size);
			_WritePadding(size);
		}

		private void _EndProperty()
		{
			if (!_InProperty)
			{
				return;
			}
			_EndValue();
			_InProperty = false;
			if (_Kind != DataKind.Legacy && _CountPosition >= 0)
			{
				_Patch(_CountPosition, _ValueCount);
			}
		}

		private void _EndRow()
		{
			_EndProperty();
			if (!_InRow)
			{
				return;
			}
			_InRow = false;
			_Rows.Write(BitConverter.GetBytes(_PropertyCount), 0, 4);
			((MemoryStream)_Data).WriteTo(_Rows);
			_Data.SetLength(0);
			_PropertyCount = 0;
			_RowCount++;
		}

		private void _EndAttribute()
		{
			if (!_InAttribute)
			{
				return;
			}
			_EndProperty();
			_InAttribute = false;
			try
			{
				switch (_Kind)
				{
					case DataKind.PropertyList:
						_WriteAttribute(_AttributeLevel, _AttributeTag, BitConverter.GetBytes(_PropertyCount), _Data);
						break;
					case DataKind.Table:
						_EndRow();
						_WriteAttribute(_AttributeLevel, _AttributeTag, BitConverter.GetBytes(_RowCount), _Rows);
						break;
					default:
						if (_AttributeTag == TnefAttributeTag.AttachRenderData)
						{
							// RendData: attach type (2 for an OLE object, else 1 for a file), position,
							// width and height (unknown), data flags (0: file data).
							var rendData = new byte[14];
							BitConverter.GetBytes((ushort)(_AttachMethod == 6 ? 2 : 1)).CopyTo(rendData, 0);
							BitConverter.GetBytes(_RenderingPosition).CopyTo(rendData, 2);
							BitConverter.GetBytes(ushort.MaxValue).CopyTo(rendData, 6);
							BitConverter.GetBytes(ushort.MaxValue).CopyTo(rendData, 8);
							_WriteAttribute(_AttributeLevel, _AttributeTag, rendData);
						}
						else
						{
							_WriteAttribute(_AttributeLevel, _AttributeTag, new byte[0], _Data);
						}
						break;
				}
			}
			finally
			{
				_Data.Dispose();
				_Data = null;
				if (_Rows != null)
				{
					_Rows.Dispose();
					_Rows = null;
				}
			}
		}

		private void _WriteAttribute(TnefAttributeLevel level, TnefAttributeTag tag, byte[] data)
		{
			_WriteAttribute(level, tag, data, null);
		}

		/// <summary>
		/// Writes level, tag, length, the data (prefix, then the whole of body) and the checksum.
		/// </summary>
		private void _WriteAttribute(TnefAttributeLevel level, TnefAttributeTag tag, byte[] prefix, Stream body)
		{
			long length = prefix.Length + (body != null ? body.Length : 0);
			_Output.WriteByte((byte)level);
			_Output.Write(BitConverter.GetBytes((int)tag), 0, 4);
			_Output.Write(BitConverter.GetBytes((uint)length), 0, 4);
			_Output.Write(prefix, 0, prefix.Length);
			ushort checksum = TnefFormat.Checksum(0, prefix, 0, prefix.Length);
			if (body != null)
			{
				body.Position = 0;
				var buffer = new byte[0x10000];
				int read;
				while ((read = body.Read(buffer, 0, buffer.Length)) > 0)
				{
					_Output.Write(buffer, 0, read);
					checksum = TnefFormat.Checksum(checksum, buffer, 0, read);
				}
			}
			_Output.Write(BitConverter.GetBytes(checksum), 0, 2);
		}

		/// <summary>
		/// The data of an older attribute: a zero-terminated string, a 16-bit flag, a date
		/// structure or the bytes as they are; the rendering attribute keeps the attach method and
		/// position for its RendData.
		/// </summary>
		private void _WriteLegacyValue(object value)
		{
			if (_AttributeTag == TnefAttributeTag.AttachRenderData)
			{
				if (_PropertyTag == TnefPropertyTag.AttachMethod)
				{
					_AttachMethod = Convert.ToInt32(value);
				}
				else if (_PropertyTag == TnefPropertyTag.RenderingPosition)
				{
					_RenderingPosition = Convert.ToInt32(value);
				}
				return;
			}
			byte[] data;
			if (value is string)
			{
				data = _Encoding.GetBytes((string)value + "\0");
			}
			else if (value is bool)
			{
				data = BitConverter.GetBytes((ushort)((bool)value ? 1 : 0));
			}
			else if (value is DateTime)
			{
				data = TnefFormat.ToDtr((DateTime)value);
			}
			else if (value is short)
			{
				data = BitConverter.GetBytes((short)value);
			}
			else if (value is byte[])
			{
				data = (byte[])value;
			}
			else
			{
				data = BitConverter.GetBytes(Convert.ToInt32(value));
			}
			_Data.Write(data, 0, data.Length);
		}

		private byte[] _Encode(TnefPropertyType valueType, object value)
		{
			switch (valueType)
			{
				case TnefPropertyType.INTEGER16:
					return BitConverter.GetBytes(Convert.ToInt16(value));
				case TnefPropertyType.INTEGER32:
				case TnefPropertyType.ERROR:
					return BitConverter.GetBytes(Convert.ToInt32(value));
				case TnefPropertyType.FLOAT:
					return BitConverter.GetBytes(Convert.ToSingle(value));
				case TnefPropertyType.DOUBLE:
				case TnefPropertyType.APPTIME:
					return BitConverter.GetBytes(Convert.ToDouble(value));
				case TnefPropertyType.CURRENCY:
				case TnefPropertyType.LONGLONG:
					return BitConverter.GetBytes(Convert.ToInt64(value));
				case TnefPropertyType.BOOLEAN:
					return BitConverter.GetBytes((ushort)(Convert.ToBoolean(value) ? 1 : 0));
				case TnefPropertyType.SYSTIME:
					// A DateTime is stored as FILETIME (UTC); a number is taken as FILETIME already.
					return BitConverter.GetBytes(value is DateTime ? ((DateTime)value).ToFileTime() : Convert.ToInt64(value));
				case TnefPropertyType.CLSID:
					return ((Guid)value).ToByteArray();
				case TnefPropertyType.STRING8:
					return _Encoding.GetBytes(Convert.ToString(value) + "\0");
				case TnefPropertyType.UNICODE:
					return Encoding.Unicode.GetBytes(Convert.ToString(value) + "\0");
				case TnefPropertyType.BINARY:
				case TnefPropertyType.OBJECT:
					return (byte[])value ?? new byte[0];
				default:
					return new byte[TnefFormat.FixedSize(valueType)];
			}
		}

		private void _RequireProperty()
		{
			if (!_InProperty)
			{
				throw new InvalidOperationException("No TNEF property has been started.");
			}
		}

		private void _WriteInt32(int value)
		{
			_Data.Write(BitConverter.GetBytes(value), 0, 4);
		}

		private void _WritePadding(long length)
		{
			int padding = (int)(TnefFormat.Pad4(length) - length);
			for (int i = 0; i < padding; i++)
			{
				_Data.WriteByte(0);
			}
		}

		private void _Patch(long position, int value)
		{
			long end = _Data.Position;
			_Data.Position = position;
			_WriteInt32(value);
			_Data.Position = end;
		}
	}
}
