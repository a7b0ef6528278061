/*
 * Converts a TNEF stream into properties of a data object. SaveTo walks the attributes of
 * TnefReader, and ProcessAttribute hands only the MAPI properties attribute to WriteProps.
 * WriteProps streams single binary values straight into the object through OpenProperty and loads
 * all other values into PropertyStore. At the end, ApplyChanges writes that store in one
 * SetProperties call. Named properties are mapped to ids through
 * Manager.MAPIMessaging.GetIDsFromNames. Two setter-only exclusion lists and the static
 * ExcludeTags filter attributes and tags; ProcessAttribute, ProcessProperty and ApplyChanges are
 * virtual hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Data;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.TnefToDataObject
{
    // TNEF Reference:
    //    [MS-OXTNEF]: Transport Neutral Encapsulation Format (TNEF) Element Stream Syntax, http://download.microsoft.com/download/c/1/6/c165dc0b-4cc7-4207-b9a1-0a255bbfeaa8/%5bMS-OXTNEF%5d.pdf

    public class ObjectConverter
    {
        #region fields

        /// <summary>
        /// System-managed object properties (times, OID, size, lock state and access-control data)
        /// that are never copied from TNEF, whether named by the stream or not; WriteProps checks
        /// this set for every non-named property before any branch.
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
                                                                ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
                                                              };

        /// <summary>
        /// Used only as a set through ContainsKey; the values are always null. When it is null, no
        /// attribute is excluded.
        /// </summary>
        private Dictionary<TnefAttributeTag, object> _TnefAttributeTagsExcluded;
        /// <summary>
        /// Built with the PropertyTag equality comparer, so membership is decided by that comparer
        /// and not by reference; null means only ExcludeTags applies.
        /// </summary>
        private HashSet<TPropertyTag> _MAPITagsExcluded;
        /// <summary>
        /// Collects every non-streamed value of one SaveTo run, keyed by tag; assigning the same
        /// non-named tag twice keeps the later value.
        /// </summary>
        private PropertyTagSet<ObjectProperty> _PropertyStore = new PropertyTagSet<ObjectProperty>();

        #endregion

        #region contructors

        /// <summary>
        /// Wraps the stream in a new TnefReader, which starts reading at the stream's current
        /// position.
        /// </summary>
        public ObjectConverter(IManager manager, Stream stream)
        {
            TnefReader = new TnefReader(stream);
            Manager = manager;
        }

        /// <summary>
        /// Uses the given reader as it stands, so attributes it has already passed are not
        /// processed.
        /// </summary>
        public ObjectConverter(IManager manager, TnefReader tnefReader)
        {
            TnefReader = tnefReader;
            Manager = manager;
        }
        #endregion

        #region Public


        /// <summary>
        /// Reading and writing are interleaved: binary values are written to dataObject while the
        /// reader is still positioned on them, and the scalar values collected meanwhile are
        /// written only after the last attribute has been read.
        /// </summary>
        public void SaveTo(IObject dataObject)
        {
            while (TnefReader.ReadNextAttribute())
            {
                ProcessAttribute(dataObject, TnefReader);
            }
            ApplyChanges(dataObject);
        }

        #endregion

        #region protected
        /// <summary>
        /// Skips the call entirely when nothing was collected, for example when every property was
        /// streamed or excluded.
        /// </summary>
        protected virtual void ApplyChanges(IObject dataObject)
        {
            if (PropertyStore.Count != 0)
            {
                dataObject.SetProperties(PropertyStore.GetValueArray());
            }
        }

        protected PropertyTagSet<ObjectProperty> PropertyStore
        {
            get { return _PropertyStore; }
        }

        /// <summary>
        /// Excluded attribute tags are checked first, so excluding MapiProps drops every property
        /// of that attribute. Any other attribute is read past without effect unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual void ProcessAttribute(IObject dataObject, TnefReader tnefReader)
        {
            if (IsTnefAttributeTagExcluded(tnefReader.AttributeTag))
                return;

            if (tnefReader.AttributeTag == TnefAttributeTag.MapiProps)
            {
                WriteProps(dataObject, tnefReader, PropertyStore);
            }
        }

        /// <returns>true is the property processed, false otherwise</returns>
        protected virtual bool ProcessProperty(IObject dataObject, TnefPropertyReader propertyReader, PropertyTagSet<ObjectProperty> propertyStore)
        {
            return false;
        }
        #region protected helpers


        /// <summary>
        /// Handles one attribute's property list. Named properties are kept in two maps keyed by
        /// their TNEF tag, namedProperties for the name and namedPropertiesValues for the loaded
        /// value, and are resolved in one batch after the loop. The only exception is single
        /// binaries, which are resolved one by one so they can be streamed at once.
        /// </summary>
        protected virtual void WriteProps(IObject dataObject, TnefReader tnefReader, PropertyTagSet<ObjectProperty> propertyStore)
        {
            Dictionary<TnefPropertyTag, MAPINameID> namedProperties = new Dictionary<TnefPropertyTag, MAPINameID>();
            Dictionary<TnefPropertyTag, ObjectProperty> namedPropertiesValues = new Dictionary<TnefPropertyTag, ObjectProperty>();

            while (tnefReader.PropertyReader.ReadNextProperty())
            {
                if (ProcessProperty(dataObject, tnefReader.PropertyReader, propertyStore))
                {
                    continue;
                }

                TnefPropertyTag tag = tnefReader.PropertyReader.PropertyTag;
                if (tnefReader.PropertyReader.IsNamedProperty)
                {
                    // The name is built as "MAPI." plus the property set GUID, and either "Id:"
                    // plus the numeric id in uppercase hex or the string name. For example, id
                    // 0x8233 gives "Id:8233", and id 0x0A gives "Id:A" with no leading zeros.
                    MAPINameID namedProperty = new MAPINameID("MAPI." + tnefReader.PropertyReader.PropertyNameId.PropertySetGuid,
                        tnefReader.PropertyReader.PropertyNameId.Kind == TnefNameIdKind.Id ? MAPINameIDKind.Id : MAPINameIDKind.Name,
                        tnefReader.PropertyReader.PropertyNameId.Kind == TnefNameIdKind.Id
                            ? "Id:" + tnefReader.PropertyReader.PropertyNameId.Id.ToString("X")
                            : tnefReader.PropertyReader.PropertyNameId.Name);

                    // Special case for binaries
                    // TNEF deserializer returns them as byte arrays thish is unneccesary in case when opject has a 258 type
                    // For memory/GC optimisation we won't load these binaries, instead we'll open a write stream directly
                    if (tag.ValueTnefType == TnefType.PT_BINARY && !tnefReader.PropertyReader.IsMultiValuedProperty)
                    {
                        // We need to resolve Id:tag for this binary
                        DS.TPropertyTag[] tags = Manager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, new MAPINameID[] { namedProperty });

                        // A null or empty result, or an id of 0, means the name could not be
                        // mapped; the value is then dropped, and the reader skips it on the next
                        // ReadNextProperty.
                        if (tags == null || tags.Length == 0 || tags[0].Id == 0)
                            // Skip this property, can't map it to a tag number
                            continue;

                        // The resolved tag's type is overwritten so the opened property is binary,
                        // matching the raw bytes written to it.
                        tags[0].Type = (short)TnefType.PT_BINARY;

                        // Successfully mapped
                        _WriteBinary(dataObject, tags[0], tnefReader.PropertyReader);
                    }
                    else
                    {
                        // Only the name is recorded here; its value is added below only if it
                        // loads cleanly, so a name can be resolved without a value to store.
                        namedProperties[tag] = namedProperty;

                        ObjectProperty objectProperty = new ObjectProperty();
                        _LoadValue(tnefReader.PropertyReader, ref objectProperty);

                        // An uninitialised value (an unsupported type reaches no setter in
                        // _LoadValue) or a PT_ERROR value is not kept.
                        if (objectProperty.Value.IsInitalized && objectProperty.Value.Discriminator != (short)TnefType.PT_ERROR)
                            namedPropertiesValues[tag] = objectProperty;
                    }
                }
                else
                {
                    // The TNEF tag's 32-bit value, with type in the low part and id in the high
                    // part, is converted to the object's tag form.
                    TPropertyTag tPropertyTag = Converters.PropertyTag.FromInt32((int)tnefReader.PropertyReader.PropertyTag);
                    if ((_MAPITagsExcluded != null && _MAPITagsExcluded.Contains(tPropertyTag)) || ExcludeTags.ContainsKey(tPropertyTag))
                        continue;

                    // 8-bit strings whose id IsPropIdForBinary accepts are stored as binary. The
                    // raw bytes are decoded with the default code page, or with the encoding of a
                    // byte order mark if one is present, and written back as UTF-8.
                    if (tPropertyTag.Type == (short)TnefType.PT_STRING8 && IsPropIdForBinary(tPropertyTag.Id))
                    {
                        // Get raw value stream
                        using (Stream srcStream = tnefReader.PropertyReader.GetRawValueReadStream())
                        using (StreamReader streamReader = new StreamReader(srcStream, Encoding.Default, true))
                        {
                            tPropertyTag.Type = (short)TnefType.PT_BINARY;
                            _WriteBinaryString(dataObject, tPropertyTag, streamReader, Encoding.UTF8);
                        }
                    }
                    else if (tag == TnefPropertyTag.AttachDataObj)
                    {
                        tPropertyTag.Type = (short)TnefType.PT_BINARY;
                        _WriteBinary(dataObject, tPropertyTag, tnefReader.PropertyReader); //processing as a binary (.nested stream)
                    }
                    else if (tag.ValueTnefType == TnefType.PT_BINARY && !tnefReader.PropertyReader.IsMultiValuedProperty)
                    {
                        _WriteBinary(dataObject, tPropertyTag, tnefReader.PropertyReader);
                    }
                    else
                    {
                        ObjectProperty objectProperty = new ObjectProperty();
                        // System-managed properties are skipped, here and before the binary
                        // branches above.
                        if (ExcludeTags.ContainsKey(tPropertyTag))
                            continue;

                        _LoadValue(tnefReader.PropertyReader, ref objectProperty);

                        // The indexer is used, so a later value for the same tag replaces an
                        // earlier one.
                        if (objectProperty.Value.IsInitalized && objectProperty.Value.Discriminator != (short)TnefType.PT_ERROR)
                            propertyStore[tPropertyTag] = objectProperty;
                    }
                }
            }

            // All names of this attribute are resolved in one call, with MAPI_CREATE passed so
            // that unknown names can be given ids.
            if (namedProperties.Count != 0)
            {
                // Extract tags (GUID:ID, resolved from objectNameProperties) of source properties
                var resolvedTags = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary.Extensions.GetKeyArray(namedProperties);

                // Fixup tags type information and map named properties to MAPI ids
                DS.TPropertyTag[] tags = Manager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, Extensions.GetValueArray(namedProperties));

                // The i-th returned tag is paired with the i-th key of namedProperties, so both
                // arrays must come from the same dictionary in the same order. An id of 0 marks a
                // name that was not mapped, and its value is skipped.
                if (tags != null && tags.Length != 0)
                {
                    for (int i = 0; i < tags.Length; i++)
                    {
                        if (tags[i].Id == 0)
                            continue;

                        // The Type of the property may be wrong, fixup it:
                        ObjectProperty property = new ObjectProperty();
                        property.PropertyTag = tags[i];
                        // The returned tag supplies the id, and the type is taken from the TNEF
                        // tag the value was read with. For example, a PT_LONG value keeps PT_LONG
                        // under its newly resolved id.
                        property.PropertyTag.Type = (short)resolvedTags[i].TnefType;

                        ObjectProperty propVal;
                        if (namedPropertiesValues.TryGetValue(resolvedTags[i], out propVal))
                        {
                            // name property value with fixed-up type
                            propVal.PropertyTag = property.PropertyTag;
                            propertyStore.Add(property.PropertyTag, propVal);
                        }
                    }
                }
            }
        }





        /// <summary>
        /// Decides whether an 8-bit string id should be stored as binary. The id is first read as
        /// unsigned, so a negative short such as -1 becomes 0xFFFF and returns true. Worked cases:
        /// 0x7000 lies in 0x6900-0x7BFF and returns true; 0x7499 returns false before that range is
        /// tested; 0x3001 matches no test and returns false.
        /// </summary>
        public static bool IsPropIdForBinary(short propId)
        {
            // http://msdn.microsoft.com/en-us/library/cc979294.aspx
            // Also, see:
            //    http://msdn.microsoft.com/en-us/library/cc765854.aspx
            //    http://msdn.microsoft.com/en-us/library/cc979109.aspx
            //    http://msdn.microsoft.com/en-us/library/cc842291.aspx

            var id = (ushort)propId;
            // 0x007d (PR_TRANSPORT_MESSAGE_HEADERS)
            if (id == 0x007D)
                return true;
            // 0x7499 - special case
            if (id == 0x7499)
                return false;
            // The range 0x1000-0x2FFF (PT_STRING8, PT_UNICODE, or PT_BINARY)
            if (id >= 0x1000 && id <= 0x2FFF)
            {
                // Except PR_RTF_COMPRESSED - special case 
                if (id == Message.PR_RTF_COMPRESSED.Id)
                {
                    // The compressed RTF id is kept as a string here; when it arrives as binary,
                    // _WriteBinaryInternal decompresses it.
                    return false;
                }
                return true;
            }
            // The range 0x6900-0x7BFF (PT_STRING8, PT_UNICODE, or PT_BINARY)
            if (id >= 0x6900 && id <= 0x7BFF)
                return true;
            // Properties 0x6835 and 0x6830
            if (id == 0x6835 || id == 0x6830)
                return true;
            // The range 0xFF00-0xFFFF
            if (id >= 0xFF00)
                return true;
            // Otherwise
            return false;
        }




        /// <summary>
        /// Streams the current property's raw value without loading it into a byte array; disposing
        /// the stream ends the use of the reader's value.
        /// </summary>
        private void _WriteBinary(IObject dataObject, DS.TPropertyTag tPropertyTag, TnefPropertyReader tnefPropertyReader)
        {
            using (Stream rawDataStream = tnefPropertyReader.GetRawValueReadStream())
            {
                _WriteBinaryInternal(dataObject, tPropertyTag, rawDataStream);
            }
        }



        /// <summary>
        /// Reads the text in blocks of up to 32768 chars and writes each block as bytes in the
        /// given encoding; WriteDataComplete is called only after the last block.
        /// </summary>
        private void _WriteBinaryString(IObject dataObject, DS.TPropertyTag tPropertyTag, StreamReader streamReader, Encoding encoding)
        {
            IStreamIterator openProperty = dataObject.OpenProperty(tPropertyTag, DS.IObject_package.PropertyAccessMode.Write);
            try
            {
                const int bufSize = 32768;
                char[] bufferChars = new char[bufSize];
                int read = 0;
                while ((read = streamReader.Read(bufferChars, 0, bufferChars.Length)) > 0)
                {
                    // A shorter read leaves stale chars from the previous block in the buffer.
                    // Copying the read part into a new array of exactly that length keeps
                    // GetBytes, which encodes the whole array, from emitting them. For example, a
                    // final read of 5 chars encodes only those 5.
                    if (read < bufferChars.Length)
                    {
                        char[] temp = new char[read];
                        Array.Copy(bufferChars, temp, read);
                        bufferChars = temp;
                    }

                    byte[] bytes = encoding.GetBytes(bufferChars);
                    openProperty.WriteData(bytes);
                }

                // If reading or writing throws, WriteDataComplete is not reached, but the iterator
                // is still destroyed in finally.
                openProperty.WriteDataComplete();
            }
            finally
            {
                ((FD.XInterface)openProperty).Destroy();
            }
        }


        /// <summary>
        /// Opens the target property for writing and releases the iterator in finally, even on
        /// failure.
        /// </summary>
        private void _WriteBinaryInternal(IObject dataObject, DS.TPropertyTag tPropertyTag, Stream srcStream)
        {
            IStreamIterator openProperty = dataObject.OpenProperty(tPropertyTag, DS.IObject_package.PropertyAccessMode.Write);
            try
            {
                using (Stream dstStream = StreamAccessOptimizer.WrapStream(openProperty))
                {
                    // Handle special case for PR_RTF_COMPRESSED
                    if (tPropertyTag.IsEquals(Message.PR_RTF_COMPRESSED))
                    {
                        // Compressed RTF is decompressed while copying, so the object stores plain
                        // RTF under this tag.
                        RtfCompressedToRtf converter = new RtfCompressedToRtf();
                        converter.Convert(srcStream, dstStream);
                    }
                    else
                    {
                        StreamCopy.Perform(srcStream, dstStream, 131072);
                    }
                }
            }
            finally
            {
                ((FD.XInterface)openProperty).Destroy();
            }
        }


        /// <summary>
        /// Reads the current property into objectProperty according to its TNEF type, one value for
        /// single types, or a ReadNextValue loop for multi-valued ones, and then sets the tag from
        /// the same type and id.
        /// </summary>
        private void _LoadValue(TnefPropertyReader propertyReader, ref ObjectProperty objectProperty)
        {
            object value;
            switch (propertyReader.PropertyTag.TnefType)
            {
                case TnefType.PT_BINARY:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetbinVal((byte[])value);
                    break;

                case TnefType.PT_BOOLEAN:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetbVal((bool)value);
                    break;

                case TnefType.PT_CURRENCY:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetcurVal((long)value);
                    break;

                case TnefType.PT_DOUBLE:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetdblVal((double)value);
                    break;

                case TnefType.PT_I2:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetiVal((short)value);
                    break;

                case TnefType.PT_I8:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetliVal((long)value);
                    break;

                case TnefType.PT_LONG:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetlVal((int)value);
                    break;

                case TnefType.PT_FLOAT:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetfVal((float)value);
                    break;

                case TnefType.PT_STRING8:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetstrVal((string)value);
                    break;

                case TnefType.PT_SYSTIME:
                    value = propertyReader.ReadValue();
                    // The time is stored as a Windows file time, in 100-nanosecond ticks since
                    // 1601 UTC, taken from the DateTime the reader returns.
                    objectProperty.Value.SettVal(((DateTime)value).ToFileTime());
                    break;

                case TnefType.PT_UNICODE:
                    value = propertyReader.ReadValue();
                    objectProperty.Value.SetwstrVal((string)value);
                    break;

                case TnefType.PT_MV_CURRENCY:
                    {
                        var values = new List<long>();
                        // Each value is read as the element type the reader gives for that TNEF
                        // type, and the cast throws if the reader returns another type.
                        while (propertyReader.ReadNextValue())
                            values.Add((long)propertyReader.ReadValue());
                        objectProperty.Value.SetMVcurVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_DOUBLE:
                    {
                        var values = new List<double>();
                        while (propertyReader.ReadNextValue())
                            values.Add((double)propertyReader.ReadValue());
                        objectProperty.Value.SetMVdblVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_I2:
                    {
                        var values = new List<short>();
                        while (propertyReader.ReadNextValue())
                            values.Add((short)propertyReader.ReadValue());
                        objectProperty.Value.SetMViVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_I8:
                    {
                        var values = new List<long>();
                        while (propertyReader.ReadNextValue())
                            values.Add((long)propertyReader.ReadValue());
                        objectProperty.Value.SetMVliVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_LONG:
                    {
                        var values = new List<int>();
                        while (propertyReader.ReadNextValue())
                            values.Add((int)propertyReader.ReadValue());
                        objectProperty.Value.SetMVlVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_FLOAT:
                    {
                        var values = new List<float>();
                        while (propertyReader.ReadNextValue())
                            values.Add((float)propertyReader.ReadValue());
                        objectProperty.Value.SetMVfVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_STRING8:
                    {
                        var values = new List<string>();
                        while (propertyReader.ReadNextValue())
                            values.Add((string)propertyReader.ReadValue());
                        objectProperty.Value.SetMVstrVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_SYSTIME:
                    {
                        var values = new List<long>();
                        while (propertyReader.ReadNextValue())
                            values.Add((long)propertyReader.ReadValue());
                        objectProperty.Value.SetMVtVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_UNICODE:
                    {
                        var values = new List<string>();
                        while (propertyReader.ReadNextValue())
                            values.Add((string)propertyReader.ReadValue());
                        objectProperty.Value.SetMVwstrVal(values.ToArray());
                        break;
                    }

                case TnefType.PT_MV_BINARY:
                    {
                        var values = new List<byte[]>();
                        while (propertyReader.ReadNextValue())
                            values.Add(propertyReader.ReadValueAsBytes());
                        objectProperty.Value.SetMVbinVal(values.ToArray());
                        break;
                    }


                // An unsupported type only asserts in debug builds; no setter is called, so the
                // caller's checks decide whether the property is kept.
                default:
                    Debug.Assert(false, "TNEF Deserializer: unsupported tag type!");
                    break;
            }



            // For named properties this id is the TNEF-side one, which WriteProps later replaces
            // with the resolved id.
            objectProperty.PropertyTag = new DS.TPropertyTag((short)propertyReader.PropertyTag.TnefType, propertyReader.PropertyTag.Id);
            // Relies on each setter above setting the discriminator to the same TNEF type value.
            Debug.Assert(objectProperty.PropertyTag.Type == objectProperty.Value.Discriminator);
        }
        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Setter only: each assignment replaces the whole list. A duplicate tag in the array makes
        /// Dictionary.Add throw, and a null array throws in foreach.
        /// </summary>
        public TnefAttributeTag[] TnefAttributeTagsExcluded
        {
            set
            {
                _TnefAttributeTagsExcluded = new Dictionary<TnefAttributeTag, object>();
                foreach (TnefAttributeTag tnefProperty in value)
                {
                    _TnefAttributeTagsExcluded.Add(tnefProperty, null);
                }
            }
        }

        /// <summary>
        /// Setter only: each assignment replaces the whole set. Duplicates are ignored by
        /// HashSet.Add, and a null array throws in foreach.
        /// </summary>
        public DS.TPropertyTag[] MAPITagsExcluded
        {
            set
            {
                _MAPITagsExcluded = new HashSet<TPropertyTag>(Converters.PropertyTag.EqualityComparer.Instance);
                foreach (TPropertyTag mapiProperty in value)
                {
                    _MAPITagsExcluded.Add(mapiProperty);
                }
            }
        }
        #endregion

        #region protected properties 

        /// <summary>
        /// Returns false until TnefAttributeTagsExcluded has been set.
        /// </summary>
        public virtual bool IsTnefAttributeTagExcluded(TnefAttributeTag tag)
        {
            return _TnefAttributeTagsExcluded == null ? false : _TnefAttributeTagsExcluded.ContainsKey(tag);
        }

        /// <summary>
        /// Used to resolve named properties to ids; it is set only by the constructors.
        /// </summary>
        protected IManager Manager { get; private set; }
        /// <summary>
        /// The reader shared by SaveTo and WriteProps; its position moves as attributes and
        /// properties are read.
        /// </summary>
        protected TnefReader TnefReader { get; private set; }

        #endregion
    }

}
