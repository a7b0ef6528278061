/*
 * Wraps a single property of a stored object, picked by a tag that is given directly or taken from
 * an attribute description, and lets callers read and write it as typed values or as a binary
 * stream. The stored value is loaded lazily from ObjectValues the first time it is read. The first
 * write makes a private clone, so reads see the unchanged value until then. Binary content goes
 * through a temporary file stream that can be filled from the inline value, from the server or
 * left empty. Commit writes the clone back through ObjectValues and records the change with the
 * session's cache manager.
 */
#region

using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
using static Dravodor.JalmeZo.ObjectModel.Data.Cache.CacheManager;
using Dravodor.TemplateLibrary;
using ObjectProperty = DS.ObjectProperty;
using OID = DS.OID;
using PropertyValue = DS.PropertyValue;
using TPropertyTag = DS.TPropertyTag;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using DS;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    #region ObjectPropertyHolder

    /// <summary>
    /// The methods that touch the writable stream or commit changes lock on the instance. The typed
    /// getters and setters do not take that lock. Each getter checks the discriminator of the value
    /// actually held, while each setter checks the declared tag type. A read can therefore throw
    /// InvalidOperationException when the store holds an error value, even though the tag type
    /// matches.
    /// </summary>
    internal class ObjectPropertyHolder : DisposableMarshalByRefObject, IObjectPropertyHolder
    {
        #region private fields

        /// <summary>
        /// Clears bit 15 of the 16-bit type before comparing it with the ptXXX constants in the
        /// Value switches and in _InternalSetPropValue. For example 0x8003 &amp; 0x7FFF gives
        /// 0x0003.
        /// </summary>
        private const short PropertyTypeMask = 0x7FFF;

        /// <summary>
        /// The owning object. It supplies the session, the id and the IsNew flag, and it receives
        /// delete and category notifications.
        /// </summary>
        private ObjectHolder _ObjectHolder;
        /// <summary>
        /// The cache-backed property store for the owning object. The initial value is read from
        /// it, and Commit writes and clears through it.
        /// </summary>
        private ObjectValues _ObjectValues;
        /// <summary>
        /// Stays null when the holder was built from a bare tag. AttributeFormat then returns -1,
        /// and OpenObject and the containers receive null as the attribute.
        /// </summary>
        private IAttributeDescriptionHolder _Attribute; //can be null
        /// <summary>
        /// The tag that every type check, cache lookup and commit uses. It is fixed once _Init has
        /// run.
        /// </summary>
        private TPropertyTag _Tag;

        /// <summary>
        /// The value as loaded from the store. It is filled on first access through
        /// InitialPropertyValue and is never modified here; writes go to a clone.
        /// </summary>
        private PropertyValueHolder _InitialPropertyValue;
        /// <summary>
        /// Stays null until the first write. It then holds a clone of the initial value that all
        /// setters mutate. Commit and RollbackChanges set it back to null.
        /// </summary>
        private PropertyValueHolder _PropertyValue;

        /// <summary>
        /// Temporary storage for binary content, created on demand by OpenStream. It is released
        /// through _ClearWritableStream.
        /// </summary>
        private StreamEx _WritableStream;

        private PropertyValueHolder InitialPropertyValue
        {
            get
            {
                // Lazy load on first read only. Later reads return the cached holder, even after
                // Commit has updated the store.
                if (_InitialPropertyValue == null)
                {
                    // load property
                    _ObjectValues.CacheManager.GetProperties(_ObjectValues.ObjectOID, new[]
                                                                                          {Tag});
                    // The result of the GetProperties call above is discarded. The value actually
                    // used comes from _ObjectValues.GetProperty for the same tag.
                    _InitialPropertyValue = _ObjectValues.GetProperty(Tag);
                }
                return _InitialPropertyValue;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Shared by both constructors. It only assigns fields and performs no loading, so building
        /// a holder costs nothing until a value is read.
        /// </summary>
        private void _Init(ObjectHolder objectHolder, ObjectValues objectValues,
                           IAttributeDescriptionHolder attributeDescriptionHolder, TPropertyTag tag)
        {
            _ObjectHolder = objectHolder;
            _ObjectValues = objectValues;

            _Attribute = attributeDescriptionHolder;
            // With an attribute description the tag always comes from it, so the tag argument is
            // ignored; the attribute constructor passes new DS.TPropertyTag() for that reason.
            _Tag = _Attribute == null
                       ? tag
                       : _Attribute.Tag;
        }

        #endregion

        #region public constructors

        /// <summary>
        ///   ALWAYS Create always via IObjectHolder.Open*Property!
        /// </summary>
        public ObjectPropertyHolder(ObjectHolder objectHolder, ObjectValues objectValues, IAttributeDescriptionHolder attributeDescriptionHolder)
        {
            // Only the tag constructor may be used without an attribute. Passing null here throws
            // InvalidOperationException rather than falling back to a tag.
            if (attributeDescriptionHolder == null)
            {
                throw new InvalidOperationException();
            }

            _Init(objectHolder, objectValues, attributeDescriptionHolder, new DS.TPropertyTag());
        }

        /// <summary>
        ///   ALWAYS Create always via IObjectHolder.Open*Property!
        /// </summary>
        public ObjectPropertyHolder(ObjectHolder objectHolder, ObjectValues objectValues, TPropertyTag tag)
        {
            // With a null attribute, _Init keeps the given tag as is, and AttributeFormat reports
            // -1 for every later date or TimeSpan decision.
            _Init(objectHolder, objectValues, null, tag);
        }

        #endregion

        #region public actions

        /// <summary>
        /// Persists pending changes in two independent steps, the dirty stream and then the value
        /// clone. Either step alone sets save, which triggers the change notification. If
        /// UpdateProperty throws after the stream step set save, the finally block still sends the
        /// notification.
        /// </summary>
        public void Commit()
        {
            lock (this)
            {
                // indicator of change to mark for ObjectChaged to true
                var save = false;
                try
                {
                    if (_WritableStream != null)
                    {
                        // A stream that exists but was never written is left alone. This avoids
                        // clearing the cached properties and sending notifications for reads only.
                        if (_WritableStream.Dirty)
                        {
                            // mark changed!
                            save = true;

                            // save stream in database
                            _WritableStream.Commit();

                            // clear properties in cache
                            if (_ObjectValues != null)
                            {
                                // The cached property for this tag is dropped after a stream
                                // commit, so later cache reads do not return the old inline value.
                                _ObjectValues.ClearProperties(_Tag);
                            }
                        }
                    }

                    if (_PropertyValue != null && _ObjectValues != null)
                    {
                        // mark changed!
                        save = true;

                        // save updated value to database
                        _ObjectValues.UpdateProperty(_PropertyValue, _Tag);
                        // Setting the clone to null makes the next read use InitialPropertyValue
                        // again and the next write clone afresh. Dirty then reflects only the
                        // stream.
                        _PropertyValue = null;
                    }
                }
                finally
                {
                    if (save)
                    {
                        // mark object changed!
                        // calls global in memory caching service to refresh properties on calliong clients
                        (_ObjectHolder.Session as JalmeZoSession).InternalCacheManager.AddUnrespondableToEventTag(_ObjectHolder.Id, _Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when a value clone exists. In that case the temporary stream is released as
        /// well and the clone is dropped, so reads return the loaded value again.
        /// </summary>
        public void RollbackChanges()
        {
            if (_PropertyValue == null)
            {
                return;
            }

            //rolback changes since last commit
            _ClearWritableStream();

            _PropertyValue = null;
        }

        /// <summary>
        /// StreamEx's Close and Dispose only flush until ForceClose sets its closed flag.
        /// ForceClose must therefore run first, or the temporary storage would stay alive.
        /// TryDisposeAndClear then disposes the stream once more and sets the field to null, so a
        /// later OpenStream starts over.
        /// </summary>
        private void _ClearWritableStream()
        {
            lock (this)
            {
                if (_WritableStream != null)
                {
                    _WritableStream.ForceClose();
                }
                // close and release temp file
                Disposable.TryDisposeAndClear(ref _WritableStream);
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Exposes the read holder, that is the clone when one exists and otherwise the loaded
        /// value. Callers outside the class never get the write path through it.
        /// </summary>
        public IPropertyValueHolder PropertyValueHolder
        {
            get
            {
                return PropertyValueHolderForRead;
            }
        }

        /// <summary>
        ///   Gets PropertyValue for reading!
        ///   If there where no changes, _PropertyValue field === null
        ///   It must be cloned before to be able to be changed!
        /// </summary>
        private PropertyValueHolder PropertyValueHolderForRead
        {
            get
            {
                // With no clone, reads go to the lazily loaded initial value and do not create a
                // copy.
                if (_PropertyValue == null)
                {
                    return InitialPropertyValue;
                }
                return _PropertyValue;
            }
        }

        /// <summary>
        ///   Gets PropertyValue for writing!
        ///   If there where no changes, _PropertyValue field === null
        ///   If will be cloned from InitialPropertyValue to be able to be changed!
        /// </summary>
        private PropertyValueHolder PropertyValueHolderForWrite
        {
            get
            {
                // Copy-on-write: the first call clones the initial value, and later setters mutate
                // that same clone. Even a call that ends up writing nothing, such as the argument
                // evaluation in DeleteValue, creates the clone.
                if (_PropertyValue == null)
                {
                    _PropertyValue = (PropertyValueHolder) InitialPropertyValue.Clone();
                }
                return _PropertyValue;
            }
        }

        /// <summary>
        ///   Gets and sets PropertyValue.
        /// </summary>
        public object Value
        {
            get
            {
                // The getter dispatches on the masked tag type, not on the stored discriminator.
                // The typed getter it calls can still throw when the stored value is of another
                // kind, such as an error.
                switch (_Tag.Type & PropertyTypeMask)
                {
                    case (short) DS.ptBoolean.ConstVal:
                        return BoolValue;
                    case (short) DS.ptString8.ConstVal:
                    case (short) DS.ptUnicodeString.ConstVal:
                        return StringValue;
                    case (short) DS.ptTime.ConstVal:
                        return DateValue;
                    case (short) DS.ptI2.ConstVal:
                        return ShortValue;
                    case (short) DS.ptI8.ConstVal:
                        return LongValue;
                    case (short) DS.ptLong.ConstVal:
                        return IntValue;
                    case (short) DS.ptCurrency.ConstVal:
                        return CurrencyValue;
                    case (short) DS.ptDouble.ConstVal:
                        return DoubleValue;
                    case (short) DS.ptR4.ConstVal:
                        return FloatValue;
                    case (short) DS.ptOID.ConstVal:
                        return OID;
                    case (short) DS.ptBinary.ConstVal:
                        // Binary values are returned as the holder itself rather than a byte
                        // array, so callers can use OpenStream or BinaryValue on it.
                        return this;
                    case (short) DS.ptmvOID.ConstVal:
                        return OIDs;
                    case (short) DS.ptmvString8.ConstVal:
                    case (short) DS.ptmvUnicodeString.ConstVal:
                        return StringValues;
                    case (short) DS.ptmvTime.ConstVal:
                        return DateValues;
                    case (short) DS.ptmvI2.ConstVal:
                        return ShortValues;
                    case (short) DS.ptmvI8.ConstVal:
                        return LongValues;
                    case (short) DS.ptmvLong.ConstVal:
                        return IntValues;
                    case (short) DS.ptmvCurrency.ConstVal:
                        return CurrencyValues;
                    case (short) DS.ptmvDouble.ConstVal:
                        return DoubleValues;
                    case (short) DS.ptmvR4.ConstVal:
                        return FloatValues;
                    case (short) DS.ptmvBinary.ConstVal:
                        return BinaryValues;
                    default:
                        // Tag types not listed here, such as ptError, make Value return null
                        // instead of throwing.
                        return null;
                }
            }
            set
            {
                // A raw PropertyValue or an ObjectProperty is unpacked through its discriminator.
                // Any other object goes through _InternalSetValue, which casts it to the type
                // required by the tag.
                if (value is PropertyValue)
                {
                    var propertyValue = (PropertyValue) value;
                    _InternalSetPropValue(propertyValue);
                    return;
                }
                else if (value is ObjectProperty)
                {
                    var objectProperty = (ObjectProperty) value;
                    _InternalSetPropValue(objectProperty.Value);
                    return;
                }
                _InternalSetValue(value);
            }
        }

        /// <summary>
        /// Requires the discriminator to equal the masked tag type, so an error-typed PropertyValue
        /// is always rejected with ArgumentException. Types missing from the switch below fall
        /// through, and nothing is set.
        /// </summary>
        private void _InternalSetPropValue(PropertyValue value)
        {
            //check discriminators
            if (value.Discriminator != (_Tag.Type & PropertyTypeMask))
            {
                throw new ArgumentException(@"value tag type mismatch!");
            }

            switch (_Tag.Type & PropertyTypeMask)
            {
                case (short) DS.ptBoolean.ConstVal:
                    BoolValue = value.GetbVal();
                    return;
                case (short) DS.ptString8.ConstVal:
                    StringValue = value.GetstrVal();
                    return;
                case (short) DS.ptUnicodeString.ConstVal:
                    StringValue = value.GetwstrVal();
                    return;
                case (short) DS.ptTime.ConstVal:
                    // The stored file time is turned into a local DateTime here. The DateValue
                    // setter then converts it back according to the attribute format.
                    DateValue = DateTime.FromFileTime(value.GettVal());
                    return;
                case (short) DS.ptI2.ConstVal:
                    ShortValue = value.GetiVal();
                    return;
                case (short) DS.ptI8.ConstVal:
                    LongValue = value.GetliVal();
                    return;
                case (short) DS.ptLong.ConstVal:
                    IntValue = value.GetlVal();
                    return;
                case (short) DS.ptCurrency.ConstVal:
                    // OLE Automation currency is an Int64 scaled by 10,000. For example 12345
                    // becomes 1.2345m.
                    CurrencyValue = Decimal.FromOACurrency(value.GetcurVal());
                    return;
                case (short) DS.ptDouble.ConstVal:
                    DoubleValue = value.GetdblVal();
                    return;
                case (short) DS.ptR4.ConstVal:
                    FloatValue = value.GetfVal();
                    return;
                case (short) DS.ptOID.ConstVal:
                    OID = value.GetoidVal();
                    return;
                case (short) DS.ptBinary.ConstVal:
                    BinaryValue = value.GetbinVal();
                    return;
                case (short) DS.ptmvOID.ConstVal:
                    OIDs = value.GetMVoidVal();
                    return;
                case (short) DS.ptmvString8.ConstVal:
                    StringValues = value.GetMVstrVal();
                    return;
                case (short) DS.ptmvUnicodeString.ConstVal:
                    StringValues = value.GetMVwstrVal();
                    return;
                case (short) DS.ptmvTime.ConstVal:
                {
                    // Each file time is converted one by one into a local DateTime before the
                    // array goes through the DateValues setter.
                    var ls = value.GetMVtVal();
                    var dt = new DateTime[ls.Length];
                    for (var i = 0; i < dt.Length; i++)
                    {
                        dt[i] = DateTime.FromFileTime(ls[i]);
                    }
                    DateValues = dt;
                    return;
                }
                case (short) DS.ptmvI2.ConstVal:
                    ShortValues = value.GetMViVal();
                    return;
                case (short) DS.ptmvI8.ConstVal:
                    LongValues = value.GetMVliVal();
                    return;
                case (short) DS.ptmvLong.ConstVal:
                    IntValues = value.GetMVlVal();
                    return;
                case (short) DS.ptmvCurrency.ConstVal:
                {
                    var ls = value.GetMVcurVal();
                    var d = new decimal[ls.Length];
                    for (var i = 0; i < d.Length; i++)
                    {
                        d[i] = Decimal.FromOACurrency(ls[i]);
                    }
                    CurrencyValues = d;
                    return;
                }
                case (short) DS.ptmvDouble.ConstVal:
                    DoubleValues = value.GetMVdblVal();
                    return;
                case (short) DS.ptmvR4.ConstVal:
                    FloatValues = value.GetMVfVal();
                    return;
                case (short) DS.ptmvBinary.ConstVal:
                    BinaryValues = value.GetMVbinVal();
                    return;
            }
        }

        /// <summary>
        /// Most cases unbox with a cast, so the boxed type must match exactly. A boxed int given
        /// for a ptI2 tag throws InvalidCastException. Only ptI8 and ptDouble go through Convert
        /// and accept other numeric types, for example a boxed int 5 becomes 5L. Types not listed
        /// are ignored without error.
        /// </summary>
        private void _InternalSetValue(object value)
        {
            switch (_Tag.Type & PropertyTypeMask)
            {
                case (short) DS.ptBoolean.ConstVal:
                    BoolValue = (bool) value;
                    return;
                case (short) DS.ptString8.ConstVal:
                case (short) DS.ptUnicodeString.ConstVal:
                    StringValue = (string) value;
                    return;
                case (short) DS.ptTime.ConstVal:
                    DateValue = (DateTime) value;
                    return;
                case (short) DS.ptI2.ConstVal:
                    ShortValue = (short) value;
                    return;
                case (short) DS.ptI8.ConstVal:
                    // For TimeSpan-formatted attributes the value must be a TimeSpan and is stored
                    // as ticks, e.g. 1 second is stored as 10000000.
                    if (AttributeFormat == AttributeFormat.TimeSpan)
                    {
                        var duration = (TimeSpan) value;
                        LongValue = duration.Ticks;
                        return;
                    }
                    LongValue = Convert.ToInt64(value);
                    return;
                case (short) DS.ptLong.ConstVal:
                    IntValue = (int) value;
                    return;
                case (short) DS.ptCurrency.ConstVal:
                    CurrencyValue = (decimal) value;
                    return;
                case (short) DS.ptDouble.ConstVal:
                    DoubleValue = Convert.ToDouble(value);
                    return;
                case (short) DS.ptR4.ConstVal:
                    FloatValue = (float) value;
                    return;
                case (short) DS.ptOID.ConstVal:
                    OID = (OID) value;
                    return;
                case (short) DS.ptBinary.ConstVal:
                    // Another holder may be passed as the source of binary data. Its content is
                    // read through its own read stream rather than by copying its value object.
                    IObjectPropertyHolder sourcePropertyHolder = value as IObjectPropertyHolder;
                    if (sourcePropertyHolder != null)
                    {
                        using (var imgStream = sourcePropertyHolder.OpenStream(BinaryStreamAccessMode.Read, true))
                        {
                            // A new object has no stored stream to write into, so the source bytes
                            // are buffered in memory and kept as an inline BinaryValue.
                            if (ParentObject.IsNew)
                            {
                                using (var ms = new MemoryStream())
                                {
                                    Dravodor.TemplateLibrary.StreamCopy.Copy(imgStream, ms);
                                    BinaryValue = ms.ToArray();
                                }
                                return;
                            }
                            // For an existing object the bytes go into this holder's temporary
                            // stream. Disposing the returned StreamEx only flushes it, so
                            // _WritableStream stays usable until Commit.
                            using (var target = OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                            {
                                Dravodor.TemplateLibrary.StreamCopy.Copy(imgStream, target);
                                return;
                            }
                        }
                    }
                    // Plain byte arrays are stored inline. BinaryValue's setter also drops any
                    // open temporary stream first.
                    if (value is byte[])
                    {
                        BinaryValue = value as byte[];
                        return;
                    }
                    // Reached when the value is neither a property holder nor a byte array,
                    // including null.
                    throw new InvalidOperationException(@"Value is not a binary!");
                case (short) DS.ptmvOID.ConstVal:
                    OIDs = (OID[]) value;
                    return;
                case (short) DS.ptmvString8.ConstVal:
                case (short) DS.ptmvUnicodeString.ConstVal:
                    StringValues = (string[]) value;
                    return;
                case (short) DS.ptmvTime.ConstVal:
                    DateValues = (DateTime[]) value;
                    return;
                case (short) DS.ptmvI2.ConstVal:
                    ShortValues = (short[]) value;
                    return;
                case (short) DS.ptmvI8.ConstVal:
                    LongValues = (long[]) value;
                    return;
                case (short) DS.ptmvLong.ConstVal:
                    IntValues = (int[]) value;
                    return;
                case (short) DS.ptmvCurrency.ConstVal:
                    CurrencyValues = (decimal[]) value;
                    return;
                case (short) DS.ptmvDouble.ConstVal:
                    DoubleValues = (double[]) value;
                    return;
                case (short) DS.ptmvR4.ConstVal:
                    FloatValues = (float[]) value;
                    return;
                case (short) DS.ptmvBinary.ConstVal:
                    BinaryValues = (byte[][]) value;
                    return;
            }
        }

        /// <summary>
        /// Returns the same owning object the holder was created with. Clone substitutes a new one.
        /// </summary>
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

        public TPropertyTag Tag
        {
            get
            {
                return _Tag;
            }
        }

        /// <summary>
        /// True only when the stored value is an error with this code. The code is the same one
        /// OpenStream writes into the clone when a stream cannot be fetched: 0x80040305 read as a
        /// signed 32-bit int is -2147220731.
        /// </summary>
        public bool IsBinaryPropertyTooBig
        {
            get
            {
                return PropertyValueHolderForRead.Property.Discriminator == (short) DS.ptError.ConstVal &&
                       PropertyValueHolderForRead.Property.GetlErr() == -2147220731;
            }
        }

        public bool Exists
        {
            get
            {
                lock (this)
                {
                    // A property counts as existing once a temporary stream has been opened, even
                    // if the stored value is absent.
                    return PropertyValueHolderForRead.Exists || _WritableStream != null;
                }
            }
        }

        public bool Dirty
        {
            get
            {
                // Without a clone only the stream can carry changes.
                if (_PropertyValue == null)
                {
                    return IsStreamDirty;
                }
                // The clone and the initial holder are compared with != on the holder objects. The
                // stream's own dirty flag counts as well.
                return InitialPropertyValue != _PropertyValue || IsStreamDirty;
            }
        }

        public void DeleteValue()
        {
            // The arguments are evaluated in order. The read holder therefore still returns the
            // unchanged value, and the write getter then creates the clone that is about to be
            // marked deleted. Both are handed to the owner before anything changes.
            _ObjectHolder.OnDeleteValue(this, PropertyValueHolderForRead, PropertyValueHolderForWrite);
            _ClearWritableStream();
            // The deletion is recorded on the clone only. It reaches the store when Commit calls
            // UpdateProperty.
            PropertyValueHolderForWrite.Delete();
        }

        public ObjectProperty Property
        {
            get
            {
                // A new tag is built from type and id, so changing its type below does not alter
                // _Tag.
                var tag = new TPropertyTag(
                    _Tag.Type,
                    _Tag.Id);

                // When the store holds an error instead of a value, the returned tag takes the
                // error type, so tag and value stay consistent for formatting and callers.
                if (PropertyValueHolderForRead.Property.Discriminator == (short) DS.ptError.ConstVal)
                {
                    tag.Type = (short) DS.ptError.ConstVal;
                }

                return new ObjectProperty(tag, PropertyValueHolderForRead.Property);
            }
        }

        public IObjectHolder OpenObject(params IAttributeDescriptionHolder[] fetchedAttributes)
        {
            // Only works when the held value is an OID. An absent or error value throws before the
            // session is asked to open anything.
            if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptOID.ConstVal)
            {
                throw new InvalidOperationException();
            }
            // The referenced object is opened with this property's attribute and the parent object
            // passed along. The fetchedAttributes can be preloaded with it.
            return _ObjectHolder.Session.OpenObjectEx(
                PropertyValueHolderForRead.Property.GetoidVal(),
                _Attribute,
                null,
                _ObjectHolder,
                fetchedAttributes);
        }

        public IObjectHolder Object
        {
            set
            {
                // Compares the raw tag type without masking. Unlike the OID setter, it only stores
                // value.Id and never updates the parent's CategoryId.
                if (_Tag.Type != (short) DS.ptOID.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetoidVal(value.Id);
            }
        }

        public IObjectContainer OpenChildrenObjectsContainer()
        {
            // Builds a container keyed by the parent id and this tag with the flag set to true.
            // OpenParentObjectsContainer differs only in passing false.
            return new ObjectContainer(new[]
                                         {ParentObject.Id},
                                       new[]
                                         {Tag},
                                       true,
                                       (_ObjectHolder.Session as JalmeZoSession).InternalCacheManager,
                                       ParentObject.Session,
                                       ParentObject,
                                       Attribute);
        }

        public IObjectContainer OpenParentObjectsContainer()
        {
            return new ObjectContainer(new[]
                                         {ParentObject.Id},
                                       new[]
                                         {Tag},
                                       false,
                                       (_ObjectHolder.Session as JalmeZoSession).InternalCacheManager,
                                       ParentObject.Session,
                                       ParentObject,
                                       Attribute);
        }

        public OID OID
        {
            get
            {
                // Throws when the stored value is not an OID, for example when it is absent or an
                // error. It does not fall back to a default OID.
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptOID.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetoidVal();
            }
            set
            {
                if (_Tag.Type != (short) DS.ptOID.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // The old value has to be captured before the clone is written, because after
                // SetoidVal the read path returns the new value.
                var oldValueExists = Exists;
                OID? oldValue = null;
                if (oldValueExists)
                {
                    oldValue = OID;
                }
                PropertyValueHolderForWrite.SetoidVal(value);

                //if we are changing category and we are not changing the category itself in termns of categories
                if (_ObjectHolder != null && _Tag.IsEquals(PropertyTags.ObjectCategoryOID))
                {
                    // The parent's category is reset when no value existed before, or when the old
                    // OID differs from the new one. Assigning the same OID again leaves CategoryId
                    // untouched.
                    if (!oldValueExists || (oldValue.HasValue && !oldValue.Value.IsEquals(value)))
                    {
                        // reset objects category!!!
                        _ObjectHolder.CategoryId = value;
                    }
                }
            }
        }

        public OID[] OIDs
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvOID.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMVoidVal();
            }
            set
            {
                // Compares the raw tag type, as the OID setter does, rather than stripping a flag
                // first.
                if (_Tag.Type != (short) DS.ptmvOID.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMVoidVal(value);
            }
        }

        public Stream OpenStream(BinaryStreamAccessMode streamAccessMode, bool prereadData)
        {
            var property = Property;
            // Fast path: an inline binary value opened for reading with no pending stream edits
            // gets a fresh MemoryStream over the stored bytes. No temporary storage is created for
            // it.
            if (property.Value.Discriminator == (short) DS.ptBinary.ConstVal &&
                streamAccessMode == BinaryStreamAccessMode.Read &&
                !IsStreamDirty)
            {
                property = Property;
                return new MemoryStream(property.Value.GetbinVal());
            }

            lock (this)
            {
                // The temporary stream is created once per holder. Later calls in any mode reuse
                // it, until Commit leaves it in place or Rollback, BinaryValue or Dispose releases
                // it.
                if (_WritableStream == null)
                {
                    property = Property;
                    if (property.Value.Discriminator == (short) DS.ptBinary.ConstVal)
                    {
                        _WritableStream = new StreamEx();

                        property = Property;
                        // Seeding goes through StreamEx.Write, which sets Dirty. A stream built
                        // from inline bytes therefore counts as dirty, and Commit will process it
                        // even if the caller never writes.
                        _WritableStream.Write(
                            property.Value.GetbinVal(),
                            0,
                            Property.Value.GetbinVal().Length);

                        _WritableStream.Position = 0;
                    }
                    else if (ParentObject.IsNew)
                    {
                        // A new object has no stored stream yet (the server knows no object by its OID): the content starts empty.
                        _WritableStream = new StreamEx();
                    }
                    else
                    {
                        try
                        {
                            // For an existing object without inline bytes, the server stream is
                            // always fetched in Read mode, whatever mode was requested, and copied
                            // into temporary storage. The StreamEx constructor then resets Dirty.
                            using (var uploadStream =
                                StreamAccessOptimizer.WrapStream(
                                    _ObjectHolder.Session.ObjectDataManager.UpdateBinaryStream(
                                        _ObjectHolder.Id,
                                        Tag,
                                        BinaryStreamAccessMode.Read)))
                            {
                                _WritableStream = new StreamEx(uploadStream);
                            }
                        }
                        catch
                        {
                            //we could not open stream via ro or rw mode
                            switch (streamAccessMode)
                            {
                                // Modes that must see the current content cannot continue without
                                // it, so the original exception is rethrown. Other modes fall
                                // through and start from an empty stream.
                                case BinaryStreamAccessMode.Read:
                                case BinaryStreamAccessMode.ReadAndWrite:
                                    throw;
                            }
                            // The error code is written into the value clone, created here if
                            // needed, so IsBinaryPropertyTooBig reports true from now on.
                            if (_PropertyValue == null)
                            {
                                _PropertyValue = (PropertyValueHolder) InitialPropertyValue.Clone();
                            }
                            //we are not able to open stream , stream was overflowed...
                            _PropertyValue.SetlErr(unchecked((int) 0x80040305)); //MAPI = too big...
                            _WritableStream = new StreamEx();
                            // SetLength marks the empty stream dirty, so Commit will persist the
                            // new content.
                            _WritableStream.SetLength(0);
                        }
                    }
                }
            }

            if (streamAccessMode == BinaryStreamAccessMode.Read)
            {
                // The buffered writes are flushed to the temporary file, and the reader gets its
                // own FileStream on that path. Disposing the reader leaves _WritableStream open,
                // and FileShare.ReadWrite lets both handles coexist.
                _WritableStream.Flush();
                return File.Open(
                    _WritableStream.FilePath,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.ReadWrite);
            }
            // Write modes receive the shared StreamEx itself, rewound to the start. Its Close and
            // Dispose only flush, so the holder keeps the data for Commit.
            _WritableStream.Position = 0;
            return _WritableStream;
        }

        public byte[] BinaryValue
        {
            get
            {
                // Reads the inline bytes only. Content held in the temporary stream is not
                // reflected here.
                return PropertyValueHolderForRead.BinaryValue;
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptBinary.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // The temporary stream is released first, so a later OpenStream is seeded from the
                // new inline bytes and not from stale file content.
                _ClearWritableStream();
                PropertyValueHolderForWrite.BinaryValue = value;
            }
        }

        public byte[][] BinaryValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvBinary.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMVbinVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvBinary.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMVbinVal(value);
            }
        }

        public string StringValue
        {
            get
            {
                switch (PropertyValueHolderForRead.Property.Discriminator)
                {
                    case (short) DS.ptString8.ConstVal:
                        return PropertyValueHolderForRead.Property.GetstrVal();
                    case (short) DS.ptUnicodeString.ConstVal:
                        return PropertyValueHolderForRead.Property.GetwstrVal();
                    default:
                        throw new InvalidOperationException();
                }
            }
            set
            {
                // Null is stored as an empty string, so the getter never returns null after this
                // setter.
                if (value == null)
                {
                    value = string.Empty;
                }

                switch (PropertyTag.TypeRemoveMUFlag(_Tag.Type))
                {
                    case (short) DS.ptString8.ConstVal:
                        PropertyValueHolderForWrite.SetstrVal(value);
                        break;
                    case (short) DS.ptUnicodeString.ConstVal:
                        PropertyValueHolderForWrite.SetwstrVal(value);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        public string NormalizedMultiLineStringValue
        {
            get
            {
                // CRLF is first reduced to LF and then every LF is expanded. For example
                // "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc". Without the first step
                // existing CRLFs would turn into "\r\r\n".
                return StringValue.Replace(
                    "\r\n",
                    "\n")
                    .Replace(
                        "\n",
                        "\r\n");
            }
        }


        public string[] StringValues
        {
            get
            {
                switch (PropertyValueHolderForRead.Property.Discriminator)
                {
                    case (short) DS.ptmvString8.ConstVal:
                        return PropertyValueHolderForRead.Property.GetMVstrVal();
                    case (short) DS.ptmvUnicodeString.ConstVal:
                        return PropertyValueHolderForRead.Property.GetMVwstrVal();
                    default:
                        throw new InvalidOperationException();
                }
            }
            set
            {
                // Unlike StringValue, null is passed through unchanged to the write holder.
                switch (PropertyTag.TypeRemoveMUFlag(_Tag.Type))
                {
                    case (short) DS.ptmvString8.ConstVal:
                        PropertyValueHolderForWrite.SetMVstrVal(value);
                        break;
                    case (short) DS.ptmvUnicodeString.ConstVal:
                        PropertyValueHolderForWrite.SetMVwstrVal(value);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        public short ShortValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptI2.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetiVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptI2.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetiVal(value);
            }
        }

        public short[] ShortValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvI2.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMViVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvI2.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMViVal(value);
            }
        }

        public int IntValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptLong.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetlVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptLong.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetlVal(value);
            }
        }

        public int[] IntValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvLong.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMVlVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvLong.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMVlVal(value);
            }
        }

        public long LongValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetliVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetliVal(value);
            }
        }

        public long[] LongValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMVliVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMVliVal(value);
            }
        }

        /// <summary>
        ///   Gets local time converted from system time stored in database. Also can set property to local time and converting it prior saving to database.
        /// </summary>
        public DateTime DateValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptTime.ConstVal)
                {
                    throw new InvalidOperationException();
                }

                // For the three UTC-style formats the file time is returned as a UTC DateTime. Any
                // other format, including -1 for tag-only holders, gives local time.
                if (AttributeFormat == AttributeFormat.DateUTC ||
                    AttributeFormat == AttributeFormat.DateTimeUTC ||
                    AttributeFormat == AttributeFormat.Date)
                {
                    return DateTime.FromFileTimeUtc(PropertyValueHolderForRead.Property.GettVal());
                }
                return DateTime.FromFileTime(PropertyValueHolderForRead.Property.GettVal());
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptTime.ConstVal)
                {
                    throw new InvalidOperationException();
                }

                //we are using local time for presentation but we need to store it in UTC
                long stamp;
                // The setter follows the same format split. Both branches produce a UTC-based file
                // time, from the value's Kind in the first case and after ToUniversalTime in the
                // second.
                if (AttributeFormat == AttributeFormat.DateUTC ||
                    AttributeFormat == AttributeFormat.DateTimeUTC ||
                    AttributeFormat == AttributeFormat.Date)
                {
                    stamp = value.ToFileTimeUtc();
                }
                else
                {
                    stamp = value.ToUniversalTime().ToFileTime();
                }
                PropertyValueHolderForWrite.SettVal(stamp);

                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptTime.ConstVal)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public DateTime[] DateValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvTime.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // The multi-value path ignores AttributeFormat. Each element is always converted
                // from a file time to local time.
                var ls = PropertyValueHolderForRead.Property.GetMVtVal();
                var dt = new DateTime[ls.Length];
                for (var i = 0; i < dt.Length; i++)
                {
                    dt[i] = DateTime.FromFileTime(ls[i])
                        .ToLocalTime();
                }
                return dt;
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvTime.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // The value array must not be null. Each element is converted to UTC and then to a
                // file time before the whole array is stored.
                var ls = new long[value.Length];
                for (var i = 0; i < value.Length; i++)
                {
                    ls[i] = value[i].ToUniversalTime().ToFileTime();
                }
                PropertyValueHolderForWrite.SetMVtVal(ls);
            }
        }

        public double DoubleValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptDouble.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetdblVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptDouble.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetdblVal(value);
            }
        }

        public double[] DoubleValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvDouble.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMVdblVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvDouble.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMVdblVal(value);
            }
        }

        public float FloatValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptR4.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetfVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptR4.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetfVal(value);
            }
        }

        public float[] FloatValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvR4.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetMVfVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvR4.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetMVfVal(value);
            }
        }

        public bool BoolValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptBoolean.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                return PropertyValueHolderForRead.Property.GetbVal();
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptBoolean.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetbVal(value);
            }
        }

        public int ErrorValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptError.ConstVal)
                {
                    // Returns 0 instead of throwing when no error is held, so callers can test the
                    // code without checking the discriminator first.
                    return 0;
                }
                return PropertyValueHolderForRead.Property.GetlErr();
            }
        }

        public decimal CurrencyValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptCurrency.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // The stored Int64 is in units of 1/10,000. For example 15000 reads as 1.5m.
                return Decimal.FromOACurrency(PropertyValueHolderForRead.Property.GetcurVal());
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptCurrency.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // ToOACurrency rounds to four decimal places and throws OverflowException outside
                // the Int64 currency range. For example 1.5m is stored as 15000.
                PropertyValueHolderForWrite.SetcurVal(Decimal.ToOACurrency(value));
            }
        }

        public decimal[] CurrencyValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvCurrency.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                var ls = PropertyValueHolderForRead.Property.GetMVcurVal();
                var d = new decimal[ls.Length];
                for (var i = 0; i < ls.Length; i++)
                {
                    d[i] = Decimal.FromOACurrency(ls[i]);
                }
                return d;
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvCurrency.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // Each element is converted with ToOACurrency, so a single out-of-range element
                // throws before anything is stored.
                var ls = new long[value.Length];
                for (var i = 0; i < value.Length; i++)
                {
                    ls[i] = Decimal.ToOACurrency(value[i]);
                }
                PropertyValueHolderForWrite.SetMVcurVal(ls);
            }
        }

        public TimeSpan TimeSpanValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // A TimeSpan shares the ptI8 storage with LongValue. For example 15,000,000 stored
                // ticks read as 1.5 seconds.
                return new TimeSpan(PropertyValueHolderForRead.Property.GetliVal());
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                PropertyValueHolderForWrite.SetliVal(value.Ticks);
            }
        }

        public TimeSpan[] TimeSpanValues
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptmvI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // Each stored long becomes a TimeSpan of that many ticks, with no check against
                // AttributeFormat.
                var ls = PropertyValueHolderForRead.Property.GetMVliVal();
                var dt = new TimeSpan[ls.Length];
                for (var i = 0; i < ls.Length; i++)
                {
                    dt[i] = new TimeSpan(ls[i]);
                }
                return dt;
            }
            set
            {
                if (PropertyTag.TypeRemoveMUFlag(_Tag.Type) != (short) DS.ptmvI8.ConstVal)
                {
                    throw new InvalidOperationException();
                }

                // Each TimeSpan is stored as its tick count in an Int64 array under the ptmvI8
                // tag.
                var ls = new long[value.Length];
                for (var i = 0; i < value.Length; i++)
                {
                    ls[i] = value[i].Ticks;
                }

                PropertyValueHolderForWrite.SetMVliVal(ls);
            }
        }

        public IPropertyValueHolder[] ObjectGetProperties(params TPropertyTag[] tags)
        {
            // An empty array is rejected with the same ArgumentNullException as null.
            if (tags == null || tags.Length == 0)
            {
                throw new ArgumentNullException(@"tags");
            }
            if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptOID.ConstVal)
            {
                throw new InvalidOperationException();
            }
            // The properties are fetched for the referenced object, not for the parent. The result
            // array has the same order and length as tags.
            var values = _ObjectValues.CacheManager.GetProperties(
                PropertyValueHolderForRead.Property.GetoidVal(), tags);
            var ar = new IPropertyValueHolder[tags.Length];
            for (var i = 0; i < tags.Length; i++)
            {
                ar[i] = values.GetProperty(tags[i]);
            }
            return ar;
        }

        public IPropertyValueHolder ObjectDisplayValue
        {
            get
            {
                if (PropertyValueHolderForRead.Property.Discriminator != (short) DS.ptOID.ConstVal)
                {
                    throw new InvalidOperationException();
                }
                // The category lookup takes an array, and the single referenced OID yields element
                // 0. Its display attribute decides which property is returned.
                var categoryDescriptionHolder =
                    _ObjectHolder.Session.CategoriesManager.GetObjectsCategories(
                        new[]
                          {PropertyValueHolderForRead.Property.GetoidVal()})[0];

                // The display value is read through the same cache manager, for the referenced
                // object and only the display attribute's tag.
                return
                    _ObjectValues.CacheManager.GetProperties(
                        PropertyValueHolderForRead.Property.GetoidVal(),
                        new[]
                          {categoryDescriptionHolder.DisplayAttribute.Tag})
                                 .GetProperty(categoryDescriptionHolder.DisplayAttribute.Tag);
            }
        }

        #endregion

        #region other overrides

        public override string ToString()
        {
            // Formats the tag-and-value pair built by Property. An error value therefore prints as
            // an error, using the attribute format or -1.
            return ObjectPropertyFormatter.ToString(Property, AttributeFormat);
        }

        #endregion

        #region private helpers

        private AttributeFormat AttributeFormat
        {
            get
            {
                if (_Attribute == null)
                {
                    // A holder built from a bare tag reports -1 cast to AttributeFormat. The date
                    // and TimeSpan decisions above compare against this value.
                    return (AttributeFormat) (-1);
                }
                return _Attribute.Format;
            }
        }

        #endregion

        #region cloning

        /// <summary>
        /// Builds a holder for another parent that shares the same ObjectValues and attribute or
        /// tag. The loaded initial value is not copied and is reloaded lazily by the clone.
        /// </summary>
        internal ObjectPropertyHolder Clone(ObjectHolder newParenObject)
        {
            lock (this)
            {
                ObjectPropertyHolder newClone;
                if (_Attribute != null)
                {
                    newClone = new ObjectPropertyHolder(newParenObject, _ObjectValues, _Attribute);
                }
                else
                {
                    newClone = new ObjectPropertyHolder(newParenObject, _ObjectValues, _Tag);
                }

                //not cloning nit property value property(only when changed)
                newClone._PropertyValue = _PropertyValue;
                if (_WritableStream != null)
                {
                    // The cloned stream is a new StreamEx over the same FilePath, and its Dirty
                    // flag starts false.
                    newClone._WritableStream = _WritableStream.Clone();
                }
                return newClone;
            }
        }

        /// <summary>
        /// Requires an open temporary stream and throws otherwise. The stream position is saved and
        /// restored around the copy, so a caller's read or write position is kept.
        /// </summary>
        internal void CopyStreamTo(Stream stream)
        {
            lock (this)
            {
                if (_WritableStream == null)
                {
                    throw new InvalidOperationException(@"_WritableStream is null");
                }
                var pos = _WritableStream.Position;
                _WritableStream.Position = 0;
                Dravodor.TemplateLibrary.StreamCopy.Copy(_WritableStream, stream);
                _WritableStream.Position = pos;
            }
        }

        #endregion

        /// <summary>
        /// False when no temporary stream exists, otherwise the stream's own Dirty flag.
        /// </summary>
        public bool IsStreamDirty
        {
            get
            {
                if (_WritableStream == null)
                {
                    return false;
                }
                return _WritableStream.Dirty;
            }
        }

        #region Nested type: StreamEx

        /// <summary>
        /// Temporary file storage that records whether it was written since creation or since the
        /// last Commit. It stays open through Close and Dispose until ForceClose is called.
        /// </summary>
        private class StreamEx : TemporaryStorageService
        {
            #region ctors

            public StreamEx()
            {
                //nothing to do!
            }

            /// <summary>
            /// Used only by Clone. It builds on the other stream's FilePath, and Dirty keeps its
            /// default of false.
            /// </summary>
            private StreamEx(StreamEx clone) :
                base(clone.FilePath)
            {
                //nothing to do!
            }

            public StreamEx(Stream stream)
            {
                if (stream == null)
                {
                    throw new ArgumentNullException(@"stream");
                }

                // The copy goes through Write and so sets Dirty. Dirty is reset afterwards, so
                // freshly downloaded content is not treated as a change.
                try
                {
                    Dravodor.TemplateLibrary.StreamCopy.Copy(stream, this);
                    Dirty = false;
                }
                catch
                {
                    // On a failed copy the partly filled storage is released before the exception
                    // propagates.
                    ForceClose();
                    throw;
                }
            }

            #endregion

            #region public properties

            /// <summary>
            ///   true if stream was changed since last change or Commit
            /// </summary>
            public bool Dirty
            {
                // Set by Write, WriteByte and SetLength, and cleared by Commit and by the copying
                // constructor.
                get; private set;
            }

            #endregion

            #region overrides

            /// <summary>
            /// Dirty is set before the base write, so it stays true even if the write then throws.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                Dirty = true;
                base.Write(buffer, offset, count);
            }

            public override void WriteByte(byte value)
            {
                Dirty = true;
                base.WriteByte(value);
            }

            public override void SetLength(long value)
            {
                Dirty = true;
                base.SetLength(value);
            }

            #endregion

            #region public actions

            /// <summary>
            /// Only resets the dirty flag. The holder's Commit calls it after deciding to save.
            /// </summary>
            public void Commit()
            {
                Dirty = false;
            }

            internal StreamEx Clone()
            {
                return new StreamEx(this);
            }

            /// <summary>
            /// Until ForceClose runs, closing only flushes. Callers that dispose the stream
            /// returned by OpenStream thus keep the holder's data intact.
            /// </summary>
            public override void Close()
            {
                if (!_Closed)
                {
                    Flush();
                }
                else
                {
                    base.Close();
                }
            }

            /// <summary>
            /// The finalizer calls ForceClose, because an ordinary Dispose or Close would not
            /// release the storage.
            /// </summary>
            ~StreamEx()
            {
                ForceClose();
            }

            /// <summary>
            /// Mirrors Close: while _Closed is false only Flush runs. Base disposal happens once
            /// ForceClose has set the flag.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (!_Closed)
                {
                    Flush();
                }
                else
                {
                    base.Dispose(disposing);
                }
            }

            public void ForceClose()
            {
                // The flag is set before base.Dispose, so the overridden Close and Dispose reached
                // from it pass through to the base implementation.
                _Closed = true;
                base.Dispose();
            }

            #endregion

            #region private fields

            /// <summary>
            /// False until ForceClose. It decides whether Close and Dispose only flush or really
            /// dispose.
            /// </summary>
            private bool _Closed;

            #endregion
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // On explicit disposal the temporary stream is force-closed and released. The
            // finalizer path leaves it to StreamEx's own finalizer.
            if (disposing)
            {
                _ClearWritableStream();
            }
            base.Dispose(disposing);
        }
    }

    #endregion
}
