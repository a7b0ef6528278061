/*
 * Gives typed read and write access to one property of one object, backed by a cached property
 * value. Reads go to the value fetched from the cache until the first write; that write clones it
 * into a private pending copy, and every later write changes only that copy. Commit pushes the
 * pending copy back into the cache and drops it, while RollbackChanges throws it away. Each typed
 * getter checks the stored value's discriminator, and each typed setter checks the property tag's
 * type, before touching the value. The untyped Value property dispatches on the tag type to these
 * typed accessors, and binary values go through streams created on demand by the session's cache
 * manager.
 */
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	internal class ObjectPropertyHolder : System.MarshalByRefObject, IObjectPropertyHolder
	{
		/// <summary>
		/// Type codes compared against both the tag type and the stored value's discriminator. A
		/// multi-valued type is its base code plus MV_FLAG, so PT_LONG + MV_FLAG is 3 + 4096 =
		/// 4099.
		/// </summary>
		private static class PropertyType
		{
			public const int PT_SHORT = 2;
			public const int PT_LONG = 3;
			public const int PT_FLOAT = 4;
			public const int PT_DOUBLE = 5;
			public const int PT_CURRENCY = 6;
			public const int PT_ERROR = 10;
			public const int PT_BOOLEAN = 11;
			public const int PT_I8 = 20;
			public const int PT_STRING8 = 30;
			public const int PT_UNICODE = 31;
			public const int PT_SYSTIME = 64;
			public const int PT_BINARY = 258;
			public const int PT_OBJECT = 3840;
			public const int MV_FLAG = 4096;
		}

		private IObjectHolder _ObjectHolder;
		/// <summary>
		/// Cache entry for the owning object. It supplies the initial value and receives the
		/// committed one, and may be null, in which case Commit does nothing.
		/// </summary>
		private Data.Cache.CacheManager.ObjectValues _ObjectValues;
		private IAttributeDescriptionHolder _Attribute;
		/// <summary>
		/// Fixed at construction. It is taken from the attribute when one is given, otherwise from
		/// the tag argument, and it drives every type check in this class.
		/// </summary>
		private DS.TPropertyTag _Tag;

		/// <summary>
		/// Value as last read from the cache. It is shared with the cache entry and is never
		/// written to directly; writes go to a clone of it.
		/// </summary>
		private Data.Cache.CacheManager.ObjectValues.PropertyValueHolder _InitialPropertyValue;
        
		/// <summary>
		/// Fetches lazily when the constructor found no entry to read: it first asks the cache
		/// manager to load this tag for the object, then reads the resulting holder from the same
		/// ObjectValues.
		/// </summary>
		private Data.Cache.CacheManager.ObjectValues.PropertyValueHolder InitialPropertyValue
		{
			get
			{
				if (_InitialPropertyValue == null)
				{
					_ObjectValues.CacheManager.GetProperties(_ObjectValues.ObjectOID, new DS.TPropertyTag[] { Tag });
					_InitialPropertyValue = _ObjectValues.GetProperty(Tag);
				}
				return _InitialPropertyValue;
			}
		}

		/// <summary>
		/// Pending, uncommitted copy. Null means no change since the last Commit or Rollback, so
		/// reads fall back to the initial value.
		/// </summary>
		private Data.Cache.CacheManager.ObjectValues.PropertyValueHolder _PropertyValue;

		#region CONSTRUCTORS
		private void _Init(IObjectHolder objectHolder, Data.Cache.CacheManager.ObjectValues objectValues, IAttributeDescriptionHolder attributeDescriptionHolder, DS.TPropertyTag tag)
		{
			_ObjectHolder = objectHolder;
			_ObjectValues = objectValues;
			_Attribute = attributeDescriptionHolder;
			// With an attribute given, the attribute's tag wins and the tag argument is ignored;
			// the first constructor passes PropertyTag.Empty for exactly that reason.
			_Tag = (_Attribute == null) ? tag : _Attribute.Tag;
			if (_ObjectValues != null)
			{
				_InitialPropertyValue = _ObjectValues.GetProperty(_Tag);
			}
		}
		public ObjectPropertyHolder(IObjectHolder objectHolder, Data.Cache.CacheManager.ObjectValues objectValues, IAttributeDescriptionHolder attributeDescriptionHolder)
		{
			// The attribute-based constructor requires an attribute, because _Init would otherwise
			// fall back to the empty tag it passes.
			if (attributeDescriptionHolder == null) throw new System.InvalidOperationException();
			_Init(objectHolder, objectValues, attributeDescriptionHolder, Converters.PropertyTag.Empty);
		}
		public ObjectPropertyHolder(IObjectHolder objectHolder, Data.Cache.CacheManager.ObjectValues objectValues, DS.TPropertyTag tag)
		{
			_Init(objectHolder, objectValues, null, tag);
		}
		#endregion

		/// <summary>
		/// Order matters: the stream is committed before the holder is handed to the cache, and the
		/// pending copy is cleared only after UpdateProperty. Afterwards, reads return the initial
		/// holder again.
		/// </summary>
		public void Commit()
		{
			// With nothing pending, or no cache entry to update, Commit returns without
			// registering anything.
			if (_PropertyValue == null || _ObjectValues == null) return;
			_PropertyValue.CommitStream();
			_ObjectValues.UpdateProperty(_PropertyValue, _Tag);
			_PropertyValue = null;
			((JalmeZoSession)((ISessionHolder)_ObjectHolder).Session).InternalCacheManager.AddUnrespondableToEventTag(_ObjectHolder.Id, _Tag);
		}

		/// <summary>
		/// Discards the pending copy after rolling back its stream. Later reads see the initial
		/// holder, and the next write clones it again.
		/// </summary>
		public void RollbackChanges()
		{
			if (_PropertyValue == null) return;
			_PropertyValue.RollbackStream();
			_PropertyValue = null;
		}

		public IPropertyValueHolder PropertyValueHolder
		{
			get
			{
				return PropertyValueHolderForRead;
			}
		}

		private Data.Cache.CacheManager.ObjectValues.PropertyValueHolder PropertyValueHolderForRead
		{
			get
			{
				// Reads prefer the pending copy, so a value written but not yet committed is
				// visible to this holder's own getters.
				if (_PropertyValue == null) return InitialPropertyValue;
				return _PropertyValue;
			}
		}
		
		/// <summary>
		/// Copy-on-write: the first write clones the initial holder, so the cached value seen by
		/// others stays unchanged until Commit.
		/// </summary>
		private Data.Cache.CacheManager.ObjectValues.PropertyValueHolder PropertyValueHolderForWrite
		{
			get
			{
				if (_PropertyValue == null)
				{
					_PropertyValue = (Data.Cache.CacheManager.ObjectValues.PropertyValueHolder) InitialPropertyValue.Clone();
				}
				return _PropertyValue;
			}
		}

		/// <summary>
		/// False whenever nothing has been written since the last Commit or Rollback, because only
		/// the pending copy is asked.
		/// </summary>
		public bool DirtyStream
		{
			get
			{
				return _PropertyValue != null && _PropertyValue.DirtyStream;
			}
		}

		public bool StreamIsCreated
		{
			get
			{
				return _PropertyValue != null && _PropertyValue.StreamIsCreated;
			}
		}

		public void CopyWritableStreamTo(System.IO.Stream stream)
		{
			// Only a pending copy has a writable stream, so this requires an earlier write, such
			// as OpenStream in a write mode.
			if (_PropertyValue == null) throw new System.InvalidOperationException();
			_PropertyValue.CopyWritableStreamTo(stream);
		}

		public object Value
		{
			get
			{
				// The mask keeps the low 15 bits of the tag type. The result is matched against
				// base codes and base-plus-MV_FLAG codes; types with no case, PT_ERROR among them,
				// yield null.
				switch (_Tag.Type & 0x7fff)
				{
					case PropertyType.PT_BOOLEAN:
						return this.BoolValue;
					case PropertyType.PT_STRING8:
					case PropertyType.PT_UNICODE:
						return this.StringValue;
					case PropertyType.PT_SYSTIME:
						return this.DateValue;
					case PropertyType.PT_SHORT:
						return this.ShortValue;
					case PropertyType.PT_LONG + PropertyType.MV_FLAG:
						return this.IntValues;
					case PropertyType.PT_LONG:
						return this.IntValue;
					case PropertyType.PT_CURRENCY:
						return this.CurrencyValue;
					case PropertyType.PT_CURRENCY + PropertyType.MV_FLAG:
						return this.CurrencyValues;
					case PropertyType.PT_DOUBLE:
						return this.DoubleValue;
					case PropertyType.PT_DOUBLE + PropertyType.MV_FLAG:
						return this.DoubleValues;
					case PropertyType.PT_FLOAT:
						return this.FloatValue;
					case PropertyType.PT_FLOAT + PropertyType.MV_FLAG:
						return this.FloatValues;
					case PropertyType.PT_I8:
						return this.LongValue;
					case PropertyType.PT_I8 + PropertyType.MV_FLAG:
						return this.LongValues;
					case PropertyType.PT_SHORT + PropertyType.MV_FLAG:
						return this.ShortValues;
					case PropertyType.PT_OBJECT:
						return this.OID;
					case PropertyType.PT_OBJECT + PropertyType.MV_FLAG:
						return this.OIDs;
					case PropertyType.PT_BINARY:
						// A single binary value is returned as this holder itself rather than a
						// byte array, so callers read it through OpenStream. _InternalSetValue
						// expects the same shape back.
						return this;
					case PropertyType.PT_BINARY + PropertyType.MV_FLAG:
						return this.BinaryValues;
					case PropertyType.PT_STRING8 + PropertyType.MV_FLAG:
					case PropertyType.PT_UNICODE + PropertyType.MV_FLAG:
						return this.StringValues;
					case PropertyType.PT_SYSTIME + PropertyType.MV_FLAG:
						return this.DateValues;
				}
				return null;
			}
			set
			{
				// Accepts three shapes: a raw PropertyValue, an ObjectProperty whose Value is
				// unwrapped, or a plain CLR value that is cast according to the tag type.
				if (value is DS.PropertyValue)
				{
					DS.PropertyValue propValue = (DS.PropertyValue)value;
					_InternalSetPropValue(propValue);
				}
				else if (value is DS.ObjectProperty)
				{
					DS.ObjectProperty objectProperty = (DS.ObjectProperty)value;
					_InternalSetPropValue(objectProperty.Value);
				}
				else
				{
					_InternalSetValue(value);
				}
			}
		}
        
		
		/// <summary>
		/// Unpacks a wire-format value with the getter that matches its discriminator, then stores
		/// it through the typed setters, so their checks and conversions still apply.
		/// </summary>
		private void _InternalSetPropValue(DS.PropertyValue value)
		{
			// The discriminator must equal the masked tag type exactly. For example, tag type 3
			// (PT_LONG) with a value of discriminator 4099 (PT_LONG + MV_FLAG) throws here before
			// any write.
			if (value.Discriminator != (_Tag.Type & 0x7fff)) throw new System.ArgumentException("value tag type mismatch!");
			switch (_Tag.Type & 0x7fff)
			{
				case PropertyType.PT_BOOLEAN:
					this.BoolValue = value.GetbVal();
					break;
				case PropertyType.PT_STRING8:
					this.StringValue = value.GetstrVal();
					break;
				case PropertyType.PT_UNICODE:
					this.StringValue = value.GetwstrVal();
					break;
				case PropertyType.PT_SYSTIME:
					// The stored FILETIME is turned into a DateTime here, and the DateValue setter
					// converts it back to a UTC FILETIME.
					this.DateValue = System.DateTime.FromFileTime(value.GettVal());
					break;
				case PropertyType.PT_SHORT:
					this.ShortValue = value.GetiVal();
					break;
				case PropertyType.PT_LONG + PropertyType.MV_FLAG:
					this.IntValues = value.GetMVlVal();
					break;
				case PropertyType.PT_LONG:
					this.IntValue = value.GetlVal();
					break;
				case PropertyType.PT_CURRENCY:
					// Currency travels as a long scaled by 10000, so 15000 becomes 1.5m here and
					// 1.5m becomes 15000 again in the CurrencyValue setter.
					this.CurrencyValue = decimal.FromOACurrency(value.GetcurVal());
					break;
				case PropertyType.PT_CURRENCY + PropertyType.MV_FLAG:
					{
						long[] r = value.GetMVcurVal();
						decimal[] res = new decimal[r.Length];
						for (int i = 0; i < r.Length; i++)
						{
							res[i] = decimal.FromOACurrency(r[i]);
						}
						this.CurrencyValues = res;
					}
					break;
				case PropertyType.PT_DOUBLE:
					this.DoubleValue = value.GetdblVal();
					break;
				case PropertyType.PT_DOUBLE + PropertyType.MV_FLAG:
					this.DoubleValues = value.GetMVdblVal();
					break;
				case PropertyType.PT_FLOAT:
					this.FloatValue = value.GetfVal();
					break;
				case PropertyType.PT_FLOAT + PropertyType.MV_FLAG:
					this.FloatValues = value.GetMVfVal();
					break;
				case PropertyType.PT_I8:
					this.LongValue = value.GetliVal();
					break;
				case PropertyType.PT_I8 + PropertyType.MV_FLAG:
					this.LongValues = value.GetMVliVal();
					break;
				case PropertyType.PT_SHORT + PropertyType.MV_FLAG:
					this.ShortValues = value.GetMViVal();
					break;
				case PropertyType.PT_OBJECT:
					this.OID = value.GetoidVal();
					break;
				case PropertyType.PT_OBJECT + PropertyType.MV_FLAG:
					this.OIDs = value.GetMVoidVal();
					break;
				case PropertyType.PT_BINARY:
					this.BinaryValue = value.GetbinVal();
					break;
				case PropertyType.PT_BINARY + PropertyType.MV_FLAG:
					this.BinaryValues = value.GetMVbinVal();
					break;
				case PropertyType.PT_STRING8 + PropertyType.MV_FLAG:
					this.StringValues = value.GetMVstrVal();
					break;
				case PropertyType.PT_UNICODE + PropertyType.MV_FLAG:
					this.StringValues = value.GetMVwstrVal();
					break;
				case PropertyType.PT_SYSTIME + PropertyType.MV_FLAG:
					{
						long[] ft = value.GetMVtVal();
						System.DateTime[] res = new System.DateTime[ft.Length];
						for (int i = 0; i < res.Length; i++)
						{
							res[i] = System.DateTime.FromFileTime(ft[i]);
						}
						this.DateValues = res;
					}
					break;
			}
		}

		/// <summary>
		/// Casts the boxed value to the exact CLR type for the tag, so a mismatch throws
		/// InvalidCastException. For example, a boxed int for a PT_SHORT tag fails, because
		/// unboxing needs the same type.
		/// </summary>
		private void _InternalSetValue(object value)
		{
			switch (_Tag.Type & 0x7fff)
			{
				case PropertyType.PT_BOOLEAN:
					this.BoolValue = (bool) value;
					break;
				case PropertyType.PT_STRING8:
				case PropertyType.PT_UNICODE:
					this.StringValue = (string) value;
					break;
				case PropertyType.PT_SYSTIME:
					this.DateValue = (System.DateTime) value;
					break;
				case PropertyType.PT_SHORT:
					this.ShortValue = (short) value;
					break;
				// For a PT_I8 attribute formatted as TimeSpan, the caller passes a TimeSpan and
				// its Ticks are stored; 1 second becomes 10,000,000. Otherwise a boxed long is
				// expected.
				case PropertyType.PT_I8:
					if (this.AttributeFormat == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.TimeSpan)
					{
						this.LongValue = ((System.TimeSpan)value).Ticks;
					}
					else
					{
						this.LongValue = (long)value;
					}
					break;
				case PropertyType.PT_LONG + PropertyType.MV_FLAG:
					this.IntValues = (int[]) value;
					break;
				case PropertyType.PT_LONG:
					this.IntValue = (int) value;
					break;
				case PropertyType.PT_CURRENCY:
					this.CurrencyValue = (decimal) value;
					break;
				case PropertyType.PT_CURRENCY + PropertyType.MV_FLAG:
					this.CurrencyValues = (decimal[]) value;
					break;
				case PropertyType.PT_DOUBLE:
					// Unlike the other cases, this one converts instead of unboxing, so a boxed
					// int 3 is accepted and stored as 3.0.
					this.DoubleValue = System.Convert.ToDouble(value);
					break;
				case PropertyType.PT_DOUBLE + PropertyType.MV_FLAG:
					this.DoubleValues = (double[]) value;
					break;
				case PropertyType.PT_FLOAT:
					this.FloatValue = (float) value;
					break;
				case PropertyType.PT_FLOAT + PropertyType.MV_FLAG:
					this.FloatValues = (float[]) value;
					break;
				case PropertyType.PT_I8 + PropertyType.MV_FLAG:
					this.LongValues = (long[]) value;
					break;
				case PropertyType.PT_SHORT + PropertyType.MV_FLAG:
					this.ShortValues = (short[]) value;
					break;
				case PropertyType.PT_OBJECT:
					this.OID = (DS.OID) value;
					break;
				case PropertyType.PT_OBJECT + PropertyType.MV_FLAG:
					this.OIDs = (DS.OID[]) value;
					break;
				case PropertyType.PT_BINARY:
					{
						// Binary content is copied stream to stream from another property holder,
						// not assigned from a byte array; any other value type is rejected.
						IObjectPropertyHolder objectPropertyHolder = value as IObjectPropertyHolder;
						if (objectPropertyHolder == null) throw new System.InvalidOperationException("Value is not a binary!");
						// The source is opened for reading with prereading and the destination for
						// unbuffered writing. Opening the destination creates this holder's
						// pending copy, and both streams are disposed when the copy ends.
						using (System.IO.Stream src = objectPropertyHolder.OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true))
						using (System.IO.Stream dest = this.OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.UnbufferedWrite, false))
						{
							Dravodor.TemplateLibrary.StreamCopy.Copy(src,dest);
						}
					}
					break;
				case PropertyType.PT_BINARY + PropertyType.MV_FLAG:
					this.BinaryValues = (byte[][]) value;
					break;
				case PropertyType.PT_STRING8 + PropertyType.MV_FLAG:
				case PropertyType.PT_UNICODE + PropertyType.MV_FLAG:
					this.StringValues = (string[]) value;
					break;
				case PropertyType.PT_SYSTIME + PropertyType.MV_FLAG:
					this.DateValues = (System.DateTime[]) value;
					break;
			}
		}

		
		public IObjectHolder ParentObject
		{
			get
			{
				return _ObjectHolder;
			}
		}
       
		public IAttributeDescriptionHolder Attribute
		{
			get
			{
				return _Attribute;
			}
		}

		public DS.TPropertyTag Tag
		{
			get
			{
				return _Tag;
			}
		}

		public bool Exists
		{
			get
			{
				// Answered by the pending copy when one exists, so after DeleteValue this reflects
				// the deletion before Commit.
				return PropertyValueHolderForRead.Exists;
			}
		}

		public bool Dirty
		{
			get
			{
				// Compares references: dirty means a pending copy exists and is a different object
				// from the initial holder.
				if (_PropertyValue == null) return false;
				return this.InitialPropertyValue != _PropertyValue;
			}
		}

		public void DeleteValue()
		{
			// Deletes on the pending copy only; the cache sees the deletion after Commit.
			PropertyValueHolderForWrite.Delete();
		}

		public DS.ObjectProperty Property
		{
			get
			{
				// Builds a new tag rather than returning _Tag, so the type can be overridden
				// without changing this holder's own tag.
				DS.TPropertyTag propertyTag = new DS.TPropertyTag(_Tag.Type, _Tag.Id);
				// When the stored value is an error, the returned tag type becomes PT_ERROR, so
				// tag and value agree for formatting and for callers.
				if (PropertyValueHolderForRead.Property.Discriminator == PropertyType.PT_ERROR)
				{
					propertyTag.Type = PropertyType.PT_ERROR;
				}
				return new DS.ObjectProperty(propertyTag, PropertyValueHolderForRead.Property);
			}
		}

		public IObjectHolder OpenObject(params IAttributeDescriptionHolder[] fetchedAttributes)
		{
			// Requires the current value, not just the tag, to be a single object reference. The
			// referenced object is opened with this property's attribute and the owning object
			// passed along.
			if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_OBJECT) throw new System.InvalidOperationException();
			return ((ISessionHolder)_ObjectHolder).Session.OpenObjectEx(PropertyValueHolderForRead.Property.GetoidVal(), _Attribute, null, _ObjectHolder, fetchedAttributes);
		}

		public IObjectHolder Object
		{
			set
			{
				// Compares the tag type directly without the conversion the other setters apply.
				// Only the referenced object's Id is stored.
				if (_Tag.Type != PropertyType.PT_OBJECT) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetoidVal(value.Id);
			}
		}

		public IObjectContainer OpenChildrenObjectsContainer()
		{
			// Builds a container over the single owner id and this tag. The only difference from
			// OpenParentObjectsContainer is the boolean argument, true here and false there.
			return new ObjectContainer(new DS.OID[] { ParentObject.Id }, new DS.TPropertyTag[] { Tag }, true, ((JalmeZoSession)((ISessionHolder)_ObjectHolder).Session).InternalCacheManager, ((ISessionHolder)ParentObject).Session, ParentObject, Attribute);
		}
		
		public IObjectContainer OpenParentObjectsContainer()
		{
			return new ObjectContainer(new DS.OID[] { ParentObject.Id }, new DS.TPropertyTag[] { Tag }, false, ((JalmeZoSession)((ISessionHolder)_ObjectHolder).Session).InternalCacheManager, ((ISessionHolder)ParentObject).Session, ParentObject, Attribute);
		}

		public DS.OID OID
		{
			get
			{
				// Like every typed getter, this checks the stored value's discriminator, so a
				// value in error state throws even when the tag type matches.
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_OBJECT) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetoidVal();
			}
			set
			{
				if (_Tag.Type != PropertyType.PT_OBJECT) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetoidVal(value);
			}
		}

		public DS.OID[] OIDs
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_OBJECT + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMVoidVal();
			}
			set
			{
				if (_Tag.Type != PropertyType.PT_OBJECT + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetMVoidVal(value);
			}
		}

		public System.IO.Stream OpenStream(DS.BinaryStreamAccessMode streamAccessMode, bool prereadData)
		{
			// Streams are only for binary tags. Reading uses the current holder, while any other
			// mode goes through the pending copy so stream writes can be committed or rolled back.
			if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_BINARY)
			{
				throw new System.InvalidOperationException();
			}
			Data.Cache.CacheManager.ObjectValues.PropertyValueHolder propValue = (streamAccessMode == DS.BinaryStreamAccessMode.Read) ? PropertyValueHolderForRead : PropertyValueHolderForWrite;
			// Read mode always prereads, whatever the caller asked for. The flag only matters when
			// the stream manager is created by this call, because an existing one is reused.
			if (streamAccessMode == DS.BinaryStreamAccessMode.Read) prereadData = true;
			if (! propValue.StreamManagerCreated)
			{
				((JalmeZoSession)((ISessionHolder)_ObjectHolder).Session).InternalCacheManager.CreateStreamManager(_ObjectHolder.Id, _Tag, propValue, prereadData);
			}
			return propValue.OpenStream(streamAccessMode);
		}

		public byte[] BinaryValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_BINARY) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetbinVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_BINARY)
				{
					throw new System.InvalidOperationException();
				}
				// Rejects arrays longer than the session's feature limit for direct writes; larger
				// content has to go through OpenStream.
				if (value.Length > ((ISessionHolder)_ObjectHolder).Session.ObjectDataManager.Features.MaxBinaryPropertySizeForWriteObjectPropertiesMethod)
				{
					throw new System.ArgumentException();
				}
				// A direct byte write is refused while a writable stream is open on the pending
				// copy, and the pending copy's writable stream is forgotten after the new bytes
				// are set.
				if (_PropertyValue != null && _PropertyValue.WritableStreamIsOpened) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetbinVal(value);
				if (_PropertyValue != null && _PropertyValue.StreamManagerCreated) _PropertyValue.ForgetWritableStream();
			}
		}

		public byte[][] BinaryValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_BINARY + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMVbinVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_BINARY + PropertyType.MV_FLAG)
				{
					throw new System.InvalidOperationException();
				}
				PropertyValueHolderForWrite.SetMVbinVal(value);
			}
		}

		public string StringValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator == PropertyType.PT_STRING8)
				{
					return PropertyValueHolderForRead.Property.GetstrVal();
				}
				else if (PropertyValueHolderForRead.Property.Discriminator == PropertyType.PT_UNICODE)
				{
					return PropertyValueHolderForRead.Property.GetwstrVal();
				}
				throw new System.InvalidOperationException();
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null for a value
				// set through here.
				if (value == null) value = string.Empty;
				short type = Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type);
				if (type == PropertyType.PT_STRING8)
				{
					PropertyValueHolderForWrite.SetstrVal(value);
				}
				else if (type == PropertyType.PT_UNICODE)
				{
					PropertyValueHolderForWrite.SetwstrVal(value);
				}
				else
				{
					throw new System.InvalidOperationException();
				}
			}
		}
		public string NormalizedMultiLineStringValue
		{
			get
			{
				// The first Replace turns CRLF into LF, so the second cannot double it. For
				// example, "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc"; without the first
				// step, "\r\n" would become "\r\r\n".
				return StringValue.Replace("\r\n", "\n").Replace("\n", "\r\n");
			}
		}
		public string[] StringValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator == PropertyType.PT_STRING8 + PropertyType.MV_FLAG)
				{
					return PropertyValueHolderForRead.Property.GetMVstrVal();
				}
				else if (PropertyValueHolderForRead.Property.Discriminator == PropertyType.PT_UNICODE + PropertyType.MV_FLAG)
				{
					return PropertyValueHolderForRead.Property.GetMVwstrVal();
				}
				throw new System.InvalidOperationException();
			}
			set
			{
				short type = Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type);
				if (type == PropertyType.PT_STRING8 + PropertyType.MV_FLAG)
				{
					PropertyValueHolderForWrite.SetMVstrVal(value);
				}
				else if (type == PropertyType.PT_UNICODE + PropertyType.MV_FLAG)
				{
					PropertyValueHolderForWrite.SetMVwstrVal(value);
				}
				else
				{
					throw new System.InvalidOperationException();
				}
			}
		}

		public short ShortValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_SHORT) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetiVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_SHORT) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetiVal(value);
			}
		}

		public short[] ShortValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_SHORT + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMViVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_SHORT + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetMViVal(value);
			}
		}

		public int IntValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_LONG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetlVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_LONG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetlVal(value);
			}
		}
       
		public int[] IntValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_LONG + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMVlVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_LONG + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetMVlVal(value);
			}
		}

		public long LongValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_I8) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetliVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_I8) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetliVal(value);
			}
		}

		public long[] LongValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_I8 + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMVliVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_I8 + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetMVliVal(value);
			}
		}

		public System.DateTime DateValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_SYSTIME) throw new System.InvalidOperationException();
				// The stored FILETIME is read through FromFileTime, which yields local time, and
				// ToLocalTime then leaves it in local time.
				return System.DateTime.FromFileTime(PropertyValueHolderForRead.Property.GettVal()).ToLocalTime();
			}
			set 
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_SYSTIME) throw new System.InvalidOperationException();
				// Converts to UTC before taking the FILETIME, so values passed in local or UTC
				// kind are stored on the same UTC scale.
				long ft = value.ToUniversalTime().ToFileTime();
				PropertyValueHolderForWrite.SettVal(ft);
			}
		}

		public System.DateTime[] DateValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_SYSTIME + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				long[] fts = PropertyValueHolderForRead.Property.GetMVtVal();
				System.DateTime[] res = new System.DateTime[fts.Length];
				for (int i = 0; i < res.Length; i++)
				{
					res[i] = System.DateTime.FromFileTime(fts[i]).ToLocalTime();
				}
				return res;
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_SYSTIME + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				long[] fts = new long[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					fts[i] = value[i].ToUniversalTime().ToFileTime();
				}
				PropertyValueHolderForWrite.SetMVtVal(fts);
			}
		}

		public double DoubleValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_DOUBLE) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetdblVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_DOUBLE) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetdblVal(value);
			}
		}

		public double[] DoubleValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_DOUBLE + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMVdblVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_DOUBLE + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetMVdblVal(value);
			}
		}

		public float FloatValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_FLOAT) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetfVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_FLOAT) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetfVal(value);
			}
		}
		public float[] FloatValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_FLOAT + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetMVfVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_FLOAT + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetMVfVal(value);
			}
		}

		public bool BoolValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_BOOLEAN) throw new System.InvalidOperationException();
				return PropertyValueHolderForRead.Property.GetbVal();
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_BOOLEAN) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetbVal(value);
			}
		}
		public int ErrorValue
		{
			get
			{
				// Returns 0 rather than throwing when the value is not an error, so 0 also means
				// "no error stored".
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_ERROR) return 0;
				return PropertyValueHolderForRead.Property.GetlErr();
			}
		}
		public decimal CurrencyValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_CURRENCY) throw new System.InvalidOperationException();
				return decimal.FromOACurrency(PropertyValueHolderForRead.Property.GetcurVal());
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_CURRENCY) throw new System.InvalidOperationException();
				// ToOACurrency scales by 10000 into a long, so 12.3456m is stored as 123456, and
				// digits beyond four decimals are rounded away.
				PropertyValueHolderForWrite.SetcurVal(decimal.ToOACurrency(value));
			}
		}

		public decimal[] CurrencyValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_CURRENCY + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				long[] fts = PropertyValueHolderForRead.Property.GetMVcurVal();
				decimal[] res = new decimal[fts.Length];
				for (int i = 0; i < fts.Length; i++)
				{
					res[i] = decimal.FromOACurrency(fts[i]);
				}
				return res;
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_CURRENCY + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				long[] fts = new long[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					fts[i] = decimal.ToOACurrency(value[i]);
				}
				PropertyValueHolderForWrite.SetMVcurVal(fts);
			}
		}

		/// <summary>
		/// Reinterprets a PT_I8 value as ticks, so a stored 10,000,000 reads back as one second.
		/// </summary>
		public System.TimeSpan TimeSpanValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_I8) throw new System.InvalidOperationException();
				return new System.TimeSpan(PropertyValueHolderForRead.Property.GetliVal());
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_I8) throw new System.InvalidOperationException();
				PropertyValueHolderForWrite.SetliVal(value.Ticks);
			}
		}

		public System.TimeSpan[] TimeSpanValues
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_I8 + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				long[] fts = PropertyValueHolderForRead.Property.GetMVliVal();
				System.TimeSpan[] res = new System.TimeSpan[fts.Length];
				for (int i = 0; i < fts.Length; i++)
				{
					res[i] = new System.TimeSpan(fts[i]);
				}
				return res;
			}
			set
			{
				if (Converters.PropertyTag.TypeRemoveMUFlag(_Tag.Type) != PropertyType.PT_I8 + PropertyType.MV_FLAG) throw new System.InvalidOperationException();
				long[] fts = new long[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					fts[i] = value[i].Ticks;
				}
				PropertyValueHolderForWrite.SetMVliVal(fts);
			}
		}

		public IPropertyValueHolder[] ObjectGetProperties(params DS.TPropertyTag[] tags)
		{
			// Null and empty tag lists are both rejected with ArgumentNullException.
			if (tags == null || tags.Length == 0) throw new System.ArgumentNullException("tags");
			if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_OBJECT) throw new System.InvalidOperationException();
			// Loads all requested tags of the referenced object in one cache call, then returns
			// the holders in the same order as the tags.
			Data.Cache.CacheManager.ObjectValues ov = _ObjectValues.CacheManager.GetProperties(PropertyValueHolderForRead.Property.GetoidVal(), tags);
			IPropertyValueHolder[] res = new IPropertyValueHolder[tags.Length];
			for (int i = 0; i < tags.Length; i++)
			{
				res[i] = ov.GetProperty(tags[i]);
			}
			return res;
		}

		public IPropertyValueHolder ObjectDisplayValue
		{
			get
			{
				if (PropertyValueHolderForRead.Property.Discriminator != PropertyType.PT_OBJECT) throw new System.InvalidOperationException();
				// Looks up the referenced object's category to learn which attribute is displayed,
				// then loads just that attribute's tag from the cache.
				ICategoryDescriptionHolder categoryDescriptionHolder = ((ISessionHolder) _ObjectHolder).Session.CategoriesManager.GetObjectsCategories(new DS.OID[] {PropertyValueHolderForRead.Property.GetoidVal()})[0];
				Data.Cache.CacheManager.ObjectValues ov = _ObjectValues.CacheManager.GetProperties(PropertyValueHolderForRead.Property.GetoidVal(), new DS.TPropertyTag[] { categoryDescriptionHolder.DisplayAttribute.Tag });
				return ov.GetProperty(categoryDescriptionHolder.DisplayAttribute.Tag);
			}
		}

		public override string ToString()
		{
			// Formats Property, so an error value is formatted with a PT_ERROR tag, using the
			// attribute's format when there is one.
			return Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(this.Property, this.AttributeFormat);
		}
		
		private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat AttributeFormat
		{
			get
			{
				// Without an attribute this returns a value cast from -1 instead of a Format from
				// the attribute, so the PT_I8 branch of _InternalSetValue expects a long.
				if (_Attribute == null) return  (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat)(-1);
				return _Attribute.Format;
			}
		}
	}
}
