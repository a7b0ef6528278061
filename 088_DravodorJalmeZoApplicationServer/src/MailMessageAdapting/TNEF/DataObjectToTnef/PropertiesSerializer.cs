using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
	/// <summary>
	/// Writes properties of a stored object into the current TNEF property list, each under its
	/// own tag and type.
	/// </summary>
	internal class PropertiesSerializer
	{
		/// <summary>
		/// The "MELA" signature of uncompressed content in PR_RTF_COMPRESSED (MS-OXRTFCP).
		/// </summary>
		private const int _UncompressedRtf = 0x414C454D;

		private readonly DS.IObject _DataObject;
		private readonly List<KeyValuePair<DS.TPropertyTag, DS.ObjectProperty>> _Properties = new List<KeyValuePair<DS.TPropertyTag, DS.ObjectProperty>>();

		public PropertiesSerializer(DS.IObject dataObject)
		{
			_DataObject = dataObject;
		}

		public void AddProperty(DS.TPropertyTag tag, DS.ObjectProperty property)
		{
			_Properties.Add(new KeyValuePair<DS.TPropertyTag, DS.ObjectProperty>(tag, property));
		}

		public void Write(TnefWriter tnefWriter)
		{
			foreach (KeyValuePair<DS.TPropertyTag, DS.ObjectProperty> property in _Properties)
			{
				tnefWriter.StartProperty(ObjectConverter.TagToTnef(property.Key));
				WritePropValue(_DataObject, tnefWriter, property.Key, property.Value);
			}
		}

		/// <summary>
		/// Writes the value of a started property. A value too big to come with the property is
		/// read from the object's property stream; any other error gives an empty value. The
		/// server keeps PR_RTF_COMPRESSED as plain RTF, so it is written as uncompressed RTF
		/// content.
		/// </summary>
		public static void WritePropValue(DS.IObject dataObject, TnefWriter tnefWriter, DS.TPropertyTag tag, DS.ObjectProperty property)
		{
			bool rtf = DS.TPropertyTagExtensions.IsEquals(tag, Schema.Message.PR_RTF_COMPRESSED);
			DS.PropertyValue value = property.Value;
			if (value.Discriminator == DS.ptError.ConstVal)
			{
				if (value.GetlErr() != unchecked((int)MAPI_E.TOO_BIG))
				{
					tnefWriter.WritePropertyValue(null);
					return;
				}
				DS.IStreamIterator stream = dataObject.OpenProperty(tag, DS.IObject_package.PropertyAccessMode.eRead);
				try
				{
					if (rtf)
					{
						_WriteRtfHeader(tnefWriter, stream.Size);
					}
					byte[] chunk;
					while ((chunk = stream.ReadData(128 * 1024)) != null && chunk.Length != 0)
					{
						tnefWriter.WritePropertyRawValue(chunk, 0, chunk.Length);
					}
				}
				finally
				{
					stream.Destroy();
				}
				return;
			}

			switch (value.Discriminator)
			{
				case DS.ptI2.ConstVal: tnefWriter.WritePropertyValue(value.GetiVal()); break;
				case DS.ptLong.ConstVal: tnefWriter.WritePropertyValue(value.GetlVal()); break;
				case DS.ptR4.ConstVal: tnefWriter.WritePropertyValue(value.GetfVal()); break;
				case DS.ptDouble.ConstVal: tnefWriter.WritePropertyValue(value.GetdblVal()); break;
				case DS.ptCurrency.ConstVal: tnefWriter.WritePropertyValue(value.GetcurVal()); break;
				case DS.ptBoolean.ConstVal: tnefWriter.WritePropertyValue(value.GetbVal()); break;
				case DS.ptI8.ConstVal: tnefWriter.WritePropertyValue(value.GetliVal()); break;
				case DS.ptString8.ConstVal: tnefWriter.WritePropertyValue(value.GetstrVal()); break;
				case DS.ptUnicodeString.ConstVal: tnefWriter.WritePropertyValue(value.GetwstrVal()); break;
				case DS.ptTime.ConstVal: tnefWriter.WritePropertyValue(value.GettVal()); break;
				case DS.ptBinary.ConstVal:
					byte[] data = value.GetbinVal() ?? new byte[0];
					if (rtf)
					{
						_WriteRtfHeader(tnefWriter, data.Length);
						tnefWriter.WritePropertyRawValue(data, 0, data.Length);
					}
					else
					{
						tnefWriter.WritePropertyValue(data);
					}
					break;
				case DS.ptmvI2.ConstVal: _WriteValues(tnefWriter, value.GetMViVal()); break;
				case DS.ptmvLong.ConstVal: _WriteValues(tnefWriter, value.GetMVlVal()); break;
				case DS.ptmvR4.ConstVal: _WriteValues(tnefWriter, value.GetMVfVal()); break;
				case DS.ptmvDouble.ConstVal: _WriteValues(tnefWriter, value.GetMVdblVal()); break;
				case DS.ptmvCurrency.ConstVal: _WriteValues(tnefWriter, value.GetMVcurVal()); break;
				case DS.ptmvI8.ConstVal: _WriteValues(tnefWriter, value.GetMVliVal()); break;
				case DS.ptmvString8.ConstVal: _WriteValues(tnefWriter, value.GetMVstrVal()); break;
				case DS.ptmvUnicodeString.ConstVal: _WriteValues(tnefWriter, value.GetMVwstrVal()); break;
				case DS.ptmvTime.ConstVal: _WriteValues(tnefWriter, value.GetMVtVal()); break;
				case DS.ptmvBinary.ConstVal: _WriteValues(tnefWriter, value.GetMVbinVal()); break;
				default:
					if ((value.Discriminator & DS.ptfMultiValue.ConstVal) == 0)
					{
						tnefWriter.WritePropertyValue(null);
					}
					break;
			}
		}

		private static void _WriteValues<T>(TnefWriter tnefWriter, T[] values)
		{
			foreach (T value in values ?? new T[0])
			{
				tnefWriter.WritePropertyValue(value);
			}
		}

		/// <summary>
		/// Header of uncompressed RTF: size of the rest (raw size + 12), raw size, "MELA", CRC 0.
		/// </summary>
		private static void _WriteRtfHeader(TnefWriter tnefWriter, long rtfLength)
		{
			var header = new byte[16];
			BitConverter.GetBytes((int)rtfLength + 12).CopyTo(header, 0);
			BitConverter.GetBytes((int)rtfLength).CopyTo(header, 4);
			BitConverter.GetBytes(_UncompressedRtf).CopyTo(header, 8);
			tnefWriter.WritePropertyRawValue(header, 0, header.Length);
		}
	}
}
