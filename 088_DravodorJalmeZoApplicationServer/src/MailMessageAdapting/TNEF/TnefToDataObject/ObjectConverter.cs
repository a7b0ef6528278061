/*
 * Reads a TNEF stream and stores its MAPI properties on a data object. SaveTo walks every
 * attribute, but only MsgProps attributes are unpacked, property by property. Binary properties,
 * and strings whose id IsPropIdForBinary accepts, are streamed straight into the object as they
 * are read. Other values are buffered in the shared property store and written in one
 * SetProperties call at the end. Named properties get ids from GetIDsFromNames with MAPI_CREATE.
 * Non-binary named ones are resolved in one batch after all properties of the attribute are read.
 * Exclusion lists must be set before SaveTo, since they are consulted during reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.TnefToDataObject
{
	public class ObjectConverter
	{
		/// <summary>
		/// Object bookkeeping and access-control tags are never copied from TNEF, whatever the
		/// exclusion lists set on an instance contain.
		/// </summary>
		internal static readonly PropertyTagSet ExcludeTags = new PropertyTagSet
		{
			ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime,
			ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
			ObjectDataManagment.Schema.PropertyTags.ObjectOID,
			ObjectDataManagment.Schema.PropertyTags.ObjectSize,
			ObjectDataManagment.Schema.PropertyTags.LockOwner,
			ObjectDataManagment.Schema.PropertyTags.UnlockTime,
			ObjectDataManagment.AccessControl.Schema.PropertyTags.ACLInfo,
			ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent,
			ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID,
			ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID
		};

		/// <summary>
		/// Used only as a set; the values are always null.
		/// </summary>
		private Dictionary<TnefAttributeTag, object> _TnefAttributeTagsExcluded;
		private System.Collections.Generic.HashSet<DS.TPropertyTag> _MAPITagsExcluded;

		/// <summary>
		/// Scalar and multi-valued values gathered across all attributes; it is applied only by
		/// ApplyChanges, after the whole stream is read.
		/// </summary>
		private PropertyTagSet<DS.ObjectProperty> _PropertyStore = new PropertyTagSet<DS.ObjectProperty>();

		public ObjectConverter(IManager manager, Stream stream)
		{
			this.TnefReader = new Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefReader(stream);
			this.Manager = manager;
		}

		/// <summary>
		/// Takes an already positioned reader, so a caller can convert part of a stream it is
		/// already reading.
		/// </summary>
		public ObjectConverter(IManager manager, Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefReader tnefReader)
		{
			this.TnefReader = tnefReader;
			this.Manager = manager;
		}

		public void SaveTo(DS.IObject dataObject)
		{
			// Binary properties are written to dataObject inside this loop, but buffered values
			// reach it only in ApplyChanges, after the last attribute.
			while (TnefReader.ReadNextAttribute())
			{
				ProcessAttribute(dataObject, TnefReader);
			}
			ApplyChanges(dataObject);
		}

		protected virtual void ApplyChanges(DS.IObject dataObject)
		{
			// An empty store skips the SetProperties call altogether.
			if (_PropertyStore.Count != 0)
			{
				dataObject.SetProperties(_PropertyStore.GetValueArray());
			}
		}

		protected PropertyTagSet<DS.ObjectProperty> PropertyStore
		{
			get { return _PropertyStore; }
		}

		protected virtual void ProcessAttribute(DS.IObject dataObject, Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefReader tnefReader)
		{
			if(IsTnefAttributeTagExcluded(tnefReader.AttributeTag))
			{
				return;
			}

			// Every attribute other than MsgProps is read past and ignored here; subclasses can
			// override this to handle more.
			if (tnefReader.AttributeTag == TnefAttributeTag.MsgProps)
			{
				WriteProps(dataObject, tnefReader, PropertyStore);
			}
		}

		/// <summary>
		/// Hook for subclasses: returning true means the property was handled and WriteProps skips
		/// its own handling of it.
		/// </summary>
		protected virtual bool ProcessProperty(DS.IObject dataObject, TnefPropertyReader propertyReader, PropertyTagSet<DS.ObjectProperty> propertyStore)
		{
			return false;
		}

		protected virtual void WriteProps(
			DS.IObject dataObject, 
			Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefReader tnefReader,
			PropertyTagSet<DS.ObjectProperty> propertyStore
		)
		{
			// Maps each named TNEF tag to the name it will be resolved by; entries are added even
			// when no value is later kept.
			Dictionary<TnefPropertyTag, MAPINameID> tPropertyTagsWhichMayBeResolved = new Dictionary<TnefPropertyTag,MAPINameID>();
			// Holds loaded values of named properties, waiting for resolved ids after the loop.
			Dictionary<TnefPropertyTag, DS.ObjectProperty> tPropertyTagsToResolve = new Dictionary<TnefPropertyTag, DS.ObjectProperty>();

			while (tnefReader.PropertyReader.ReadNextProperty())
			{
				if (!ProcessProperty(dataObject, tnefReader.PropertyReader, propertyStore))
				{
					TnefPropertyTag propertyTag = tnefReader.PropertyReader.PropertyTag;
					if (tnefReader.PropertyReader.IsNamedProperty)
					{
						// Named properties become a MAPINameID whose set name is "MAPI." followed
						// by the GUID. A numeric name becomes "Id:" plus the id in upper-case hex,
						// so id 0x8005 gives "Id:8005"; string names are used as they are.
						MAPINameID mAPINameID = new MAPINameID(
							"MAPI." + tnefReader.PropertyReader.PropertyNameId.PropertySetGuid.ToString(),
							tnefReader.PropertyReader.PropertyNameId.Kind == TnefNameIdKind.LID? MAPINameIDKind.MNID_ID : MAPINameIDKind.MNID_STRING,
							tnefReader.PropertyReader.PropertyNameId.Kind == TnefNameIdKind.LID? "Id:" + tnefReader.PropertyReader.PropertyNameId.Id.ToString("X") : tnefReader.PropertyReader.PropertyNameId.Name
						);
						if 
						(
							tnefReader.PropertyReader.PropertyTag.ValueTnefType == TnefPropertyType.BINARY
							&& !tnefReader.PropertyReader.IsMultiValuedProperty
						)
						{
							// Single-valued binary named properties are resolved one at a time so
							// their data can be streamed right away. A null or empty result, or an
							// id of 0, drops the property.
							DS.TPropertyTag[] namedTPropertyTags = Manager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, mAPINameID);
							if (namedTPropertyTags != null && namedTPropertyTags.Length != 0 && namedTPropertyTags[0].Id != 0)
							{
								// The returned tag supplies only the id; the type is taken from
								// the TNEF value type.
								namedTPropertyTags[0].Type = (short)propertyTag.ValueTnefType;
								_WriteBinary(dataObject, namedTPropertyTags[0], tnefReader.PropertyReader);
							}
						}
						else
						{
							tPropertyTagsWhichMayBeResolved[propertyTag] = mAPINameID;
							DS.ObjectProperty objectProperty = new DS.ObjectProperty();
							_LoadValue(tnefReader.PropertyReader, ref objectProperty);
							// Values not initialized by _LoadValue, or with discriminator 10, are
							// not queued for resolution.
							if (objectProperty.Value.IsInitalized && objectProperty.Value.Discriminator != 10)
							{
								tPropertyTagsToResolve[propertyTag] = objectProperty;
							}
						}
					}
					else // not a named property
					{
						// Plain properties convert the TNEF tag's integer form directly into a
						// data-object tag.
						DS.TPropertyTag tPropertyTag = Converters.PropertyTag.FromInt32((int)tnefReader.PropertyReader.PropertyTag);

						// A tag is dropped if it is in the per-instance list set through
						// MAPITagsExcluded or in the static ExcludeTags set.
						if ((_MAPITagsExcluded != null && _MAPITagsExcluded.Contains(tPropertyTag)) || ExcludeTags.ContainsKey(tPropertyTag))
						{
							continue;
						}
						// Internet string fast converting
						if (tPropertyTag.Type == 30 && IsPropIdForBinary(tPropertyTag.Id))
						{
							using (Stream readStream = tnefReader.PropertyReader.GetRawValueReadStream())
							{
								using (StreamReader streamReader = new StreamReader(readStream, System.Text.Encoding.Default, true))
								{
									tPropertyTag.Type = MAPIPropertyTypes.PT_BINARY;
									_WriteBinaryString(dataObject, tPropertyTag, streamReader, System.Text.Encoding.UTF8);
									continue;
								}
							}
						}

						// AttachDataObj is always stored as a binary stream, whatever its TNEF
						// value type.
						if (propertyTag == TnefPropertyTag.AttachDataObj)
						{
							tPropertyTag.Type = MAPIPropertyTypes.PT_BINARY;
							_WriteBinary(dataObject, tPropertyTag, tnefReader.PropertyReader);
							continue;
						}

						// Single-valued binary data is streamed into the object instead of being
						// loaded into memory; multi-valued binary goes through _LoadValue.
						if 
						(
							propertyTag.ValueTnefType == TnefPropertyType.BINARY 
							&& !tnefReader.PropertyReader.IsMultiValuedProperty
						)
						{
							_WriteBinary(dataObject, tPropertyTag, tnefReader.PropertyReader);
							continue;
						}

						DS.ObjectProperty objectProperty = new DS.ObjectProperty();

						// Server-managed properties are not stored.
						if (ExcludeTags.ContainsKey(tPropertyTag))
						{
							continue;
						}

						_LoadValue(tnefReader.PropertyReader, ref objectProperty);
						if (objectProperty.Value.IsInitalized && objectProperty.Value.Discriminator != 10)
						{
							// The indexer replaces any earlier value for the same tag, so a later
							// occurrence wins.
							propertyStore[tPropertyTag] = objectProperty;
						}
					}
				}
			}
			// Resolves all remaining named properties in one GetIDsFromNames call. It relies on
			// the key array, name array and returned tags sharing one order, so index i refers to
			// the same property in all three.
			if (tPropertyTagsWhichMayBeResolved.Count != 0)
			{
				TnefPropertyTag[] tnefPropertyTags = tPropertyTagsWhichMayBeResolved.GetKeyArray();
				MAPINameID[] namedTPropertyTags = tPropertyTagsWhichMayBeResolved.GetValueArray();
				DS.TPropertyTag[] resolvedTPropertyTags = Manager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, namedTPropertyTags);
				if (resolvedTPropertyTags != null && resolvedTPropertyTags.Length != 0)
				{
					for (int i = 0; i < resolvedTPropertyTags.Length; i++)
					{
						// An id of 0 means the name was not resolved, and that property is
						// dropped.
						if (resolvedTPropertyTags[i].Id != 0)
						{
							DS.ObjectProperty objectProperty = new DS.ObjectProperty();
							objectProperty.PropertyTag = resolvedTPropertyTags[i];
							// As in the single-property path, the resolved tag gives the id and
							// the TNEF type gives the type.
							objectProperty.PropertyTag.Type = (short)tnefPropertyTags[i].TnefType;
							DS.ObjectProperty objectPropertyToResolve;
							// Names whose value was not loaded have no entry in
							// tPropertyTagsToResolve and are skipped here.
							if (tPropertyTagsToResolve.TryGetValue(tnefPropertyTags[i], out objectPropertyToResolve))
							{
								objectPropertyToResolve.PropertyTag = objectProperty.PropertyTag;
								propertyStore.Add(objectProperty.PropertyTag, objectPropertyToResolve);
							}
						}		
					}
				}
			}
		}

		/// <summary>
		/// Decides by property id alone whether a string property is stored as binary. The short is
		/// cast to ushort so high ids compare as positive. For example, -256 becomes 0xFF00 and
		/// returns true. The checks run in order, so the single-id tests win over the ranges.
		/// PR_RTF_COMPRESSED's id returns false even though it lies inside 0x1000 to 0x2FFF.
		/// </summary>
		public static bool IsPropIdForBinary(short propId)
		{
			ushort ushortPropId = (ushort)propId;

			if (ushortPropId == 0x7D)
			{
				return true;
			}

			if (ushortPropId == 0x7499)
			{
				return false;
			}

			if (ushortPropId >= 0x1000 && ushortPropId <= 0x2FFF)
			{
				// RtfCompressed is not binary
				if (ushortPropId == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_RTF_COMPRESSED.Id)
				{
					return false;
				}
				return true;
			}

			if (ushortPropId >= 0x6900 && ushortPropId <= 0x7BFF)
			{
				return true;
			}

			if (ushortPropId == 0x6835 || ushortPropId == 0x6830)
			{
				return true;
			}

			if (ushortPropId >= 0xFF00)
			{
				return true;
			}

			return false;
		}

		private void _WriteBinary(DS.IObject dataObject, DS.TPropertyTag tPropertyTag, Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefPropertyReader tnefPropertyReader)
		{
			using (Stream readStream = tnefPropertyReader.GetRawValueReadStream())
			{
				_WriteBinaryInternal(dataObject, tPropertyTag, readStream);
			}
		}

		/// <summary>
		/// Copies text from streamReader into the property as bytes in the given encoding, up to
		/// 0x8000 chars per chunk.
		/// </summary>
		private void _WriteBinaryString(DS.IObject dataObject, DS.TPropertyTag tPropertyTag, StreamReader streamReader, System.Text.Encoding encoding)
		{
			DS.IStreamIterator propStream = dataObject.OpenProperty(tPropertyTag, DS.IObject_package.PropertyAccessMode.eWrite);
			try
			{
				char[] readBuffer = new char[0x8000]; // 32KByte 
				int lenRead = 0;
				while ((lenRead = streamReader.Read(readBuffer, 0, readBuffer.Length)) > 0)
				{
					// GetBytes encodes the whole array, so a short read is copied into an array of
					// exactly lenRead chars. Otherwise chars left from the previous chunk would be
					// written too. For example, 100 chars read gives a 100-char array.
					if (lenRead < readBuffer.Length)
					{
						char[] tmp = new char[lenRead];
						System.Array.Copy(readBuffer, tmp, lenRead);
						readBuffer = tmp;
					}
					byte[] writeBuffer = encoding.GetBytes(readBuffer);
					propStream.WriteData(writeBuffer);
				}
				// WriteDataComplete runs only after every chunk is written; if a read or write
				// throws, only Destroy runs.
				propStream.WriteDataComplete();
			}
			finally
			{
				propStream.Destroy();
			}
		}

		/// <summary>
		/// Writes a raw TNEF value into the property's stream. PR_RTF_COMPRESSED is passed through
		/// RtfCompressedToRtf on the way. Every other tag is copied by StreamCopy.Perform with a
		/// 128 * 1024 size argument.
		/// </summary>
		private void _WriteBinaryInternal(DS.IObject dataObject, DS.TPropertyTag tPropertyTag, Stream srcStream)
		{
			DS.IStreamIterator propStream = dataObject.OpenProperty(tPropertyTag, DS.IObject_package.PropertyAccessMode.eWrite);
			try
			{
				// The wrapping stream is disposed by the using block before propStream is
				// destroyed in finally.
				using (Stream dstStream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(propStream))
				{
					if (DS.TPropertyTagExtensions.IsEquals(tPropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_RTF_COMPRESSED))
					{
						new Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion.RtfCompressedToRtf().Convert(srcStream, dstStream);
					}
					else
					{
						Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(srcStream, dstStream, 128 * 1024);
					}
				}
			}
			finally
			{
				propStream.Destroy();
			}
		}

		/// <summary>
		/// Reads the current property's value into objectProperty.Value using the setter for its
		/// TNEF type. Multi-valued types collect values until ReadNextValue returns false. A TNEF
		/// type with no case runs no setter, and only the tag is set.
		/// </summary>
		private void _LoadValue(TnefPropertyReader propertyReader, ref DS.ObjectProperty objectProperty)
		{
			TnefPropertyType tnefPropertyType = propertyReader.PropertyTag.TnefType;
			switch (tnefPropertyType)
			{
				case TnefPropertyType.BINARY:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetbinVal((byte[])objVal);
						break;
					}
				case TnefPropertyType.BOOLEAN:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetbVal((bool)objVal);
						break;
					}
				case TnefPropertyType.CURRENCY:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetcurVal((long)objVal);
						break;
					}
				case TnefPropertyType.DOUBLE:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetdblVal((double)objVal);
						break;
					}
				case TnefPropertyType.INTEGER16:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetiVal((short)objVal);
						break;
					}
				case TnefPropertyType.LONGLONG:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetliVal((long)objVal);
						break;
					}
				case TnefPropertyType.INTEGER32:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetlVal((int)objVal);
						break;
					}
				case TnefPropertyType.FLOAT:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetfVal((float)objVal);
						break;
					}
				case TnefPropertyType.STRING8:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetstrVal((string)objVal);
						break;
					}
				case TnefPropertyType.SYSTIME:
					{
						object objVal = propertyReader.ReadValue();
						// Single times are stored as Windows file time through
						// DateTime.ToFileTime.
						objectProperty.Value.SettVal(((DateTime)objVal).ToFileTime());
						break;
					}
				case TnefPropertyType.UNICODE:
					{
						object objVal = propertyReader.ReadValue();
						objectProperty.Value.SetwstrVal((string)objVal);
						break;
					}
				case TnefPropertyType.MV_I8:
					{
						List<long> tmpList = new List<long>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((long)propertyReader.ReadValue());
						}
						// MV_I8 values are stored with the multi-valued currency setter.
						objectProperty.Value.SetMVcurVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_DOUBLE:
					{
						List<double> tmpList = new List<double>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((double)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVdblVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_I2:
					{
						List<short> tmpList = new List<short>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((short)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMViVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_LONGLONG:
					{
						List<long> tmpList = new List<long>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((long)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVliVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_I4:
					{
						List<int> tmpList = new List<int>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((int)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVlVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_R4:
					{
						List<float> tmpList = new List<float>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((float)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVfVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_STRING8:
					{
						List<string> tmpList = new List<string>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((string)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVstrVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_SYSTIME:
					{
						List<long> tmpList = new List<long>();
						while (propertyReader.ReadNextValue())
						{
							// Multi-valued times are cast straight to long, with no DateTime
							// conversion as in the SYSTIME case.
							tmpList.Add((long)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVtVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_UNICODE:
					{
						List<string> tmpList = new List<string>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add((string)propertyReader.ReadValue());
						}
						objectProperty.Value.SetMVwstrVal(tmpList.ToArray());
						break;
					}
				case TnefPropertyType.MV_BINARY:
					{
						List<byte[]> tmpList = new List<byte[]>();
						while (propertyReader.ReadNextValue())
						{
							tmpList.Add(propertyReader.ReadValueAsBytes());
						}
						objectProperty.Value.SetMVbinVal(tmpList.ToArray());
						break;
					}
			}
			// The tag is built from the TNEF type and id. WriteProps keeps it for plain properties
			// and replaces it with the resolved tag for named ones.
			objectProperty.PropertyTag = new DS.TPropertyTag((short)propertyReader.PropertyTag.TnefType, propertyReader.PropertyTag.Id);
		}

		public TnefAttributeTag[] TnefAttributeTagsExcluded
		{
			set
			{
				// Each assignment replaces the whole list. A duplicate tag in the array makes
				// Dictionary.Add throw ArgumentException.
				_TnefAttributeTagsExcluded = new Dictionary<TnefAttributeTag, object>();
				foreach (TnefAttributeTag tag in value)
				{
					_TnefAttributeTagsExcluded.Add(tag, null);
				}
			}
		}

		public DS.TPropertyTag[] MAPITagsExcluded
		{
			set
			{
				// The comparer lets tags built separately match by value; duplicates in the array
				// are ignored.
				_MAPITagsExcluded = new System.Collections.Generic.HashSet<DS.TPropertyTag>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
				foreach (DS.TPropertyTag tag in value)
				{
					_MAPITagsExcluded.Add(tag);
				}
			}
		}

		public virtual bool IsTnefAttributeTagExcluded(TnefAttributeTag tag)
		{
			// With no list ever assigned, no attribute is excluded.
			if (_TnefAttributeTagsExcluded == null)
			{
				return false;
			}
			return _TnefAttributeTagsExcluded.ContainsKey(tag);
		}

		protected IManager Manager { get; private set; }
		protected Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefReader TnefReader { get; private set; }
	}
}
