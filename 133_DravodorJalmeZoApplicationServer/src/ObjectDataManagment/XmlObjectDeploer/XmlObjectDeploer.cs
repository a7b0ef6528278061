/*
 * Defines the XML shapes for exporting and importing objects (identities, reference lists and
 * typed simple property values) and a Serializer that streams them into one XML document.
 * ObjectIdentity and Reference expose their OIDs only as string properties, which turn an
 * unspecified OID into null and back, so XmlSerializer never sees the raw OID. SimpleProperty
 * reads and writes its own XML, keyed by a type discriminator, so WriteXml and ReadXml must agree
 * on the names and layout used for each discriminator. Serializer opens the document on its first
 * call and groups records into section elements, each of which may be entered only once. It closes
 * the root element in EndSerializing, or in Dispose when that was not called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Deployer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.FUIS.Localization;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Connection;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
    /// <summary>
    /// Base of every exported object record: a category name plus an OID that reaches the XML only
    /// through the ObjectID string.
    /// </summary>
    public class ObjectIdentity
    {
        public string CategoryName;
        
        [XmlIgnore]
        public DS.OID OID;
        
        /// <summary>
        /// An unspecified OID reads as null, so XmlSerializer leaves the element out, and a missing
        /// element deserializes back to Objects.UnspecifiedObjectOID.
        /// </summary>
        public string ObjectID
        {
            get
            {
                if (!OIDConverter.IsUnspecified(OID))
                    return OIDConverter.ToString(OID);
                else
                    return null;
            }
            set
            {
                if (value == null)
                    OID = Objects.UnspecifiedObjectOID;
                else
                    OID = OIDConverter.FromString(value);
            }
        }
    }

    /// <summary>
    /// Object record that carries reference-valued properties only.
    /// </summary>
    public class ObjectContainer : ObjectIdentity
    {
        public ReferenceProperty[] References;
    }
    
    /// <summary>
    /// Object record that carries simple, non-reference property values only.
    /// </summary>
    public class ObjectData : ObjectIdentity
    {
        public SimpleProperty[] Properties;
    }
    
    /// <summary>
    /// Same shape as ObjectContainer, but a separate type gives XmlSerializer its own root element
    /// name for the parent section.
    /// </summary>
    public class ParentObjectContainer : ObjectContainer
    {
    }

    /// <summary>
    /// One reference written entirely as attributes; the flags are held as the string "true" or
    /// null, so a false flag produces no attribute at all.
    /// </summary>
    public struct Reference
    {
        [XmlIgnore]
        public DS.OID OID;
        
        [XmlAttribute]
        public string Child;
        
        [XmlAttribute]
        public string Remove;

        public Reference(DS.OID value, bool isChild)
        {
            OID = value;

            Remove = null;

            // Child is cleared first so that every field of the struct holds a value before the
            // IsChild setter, an instance member, runs and overwrites it.
            Child = null;
            IsChild = isChild;
        }

        [XmlAttribute]
        public string Value
        {
            get
            {
                if (!OIDConverter.IsUnspecified(OID))
                    return OIDConverter.ToString(OID);
                else
                    return null;
            }

            set
            {
                if (value == null)
                    OID = Objects.UnspecifiedObjectOID;
                else
                    OID = OIDConverter.FromString(value);
            }
        }

        /// <summary>
        /// Only the exact string "true" counts, so "True" or "1" in an imported file reads as
        /// false.
        /// </summary>
        [XmlIgnore]
        public bool IsChild
        {
            get
            {
                return Child == "true";
            }

            set
            {
                Child = value ? "true" : null;
            }
        }

        [XmlIgnore]
        public bool RemoveValue
        {
            get
            {
                return Remove == "true";
            }

            set
            {
                Remove = value ? "true" : null;
            }
        }
    }

    public class Property
    {
        [XmlAttribute]
        public string Name;
    }

    /// <summary>
    /// A named property whose values are references to other objects.
    /// </summary>
    public class ReferenceProperty : Property
    {
		public Reference[] Values;
		
		public ReferenceProperty() { }

		/// <summary>
		/// With isChildren null, SetValues keeps every OID and marks none of them as a child.
		/// </summary>
		public ReferenceProperty(string name, params DS.OID[] values)
        {
        	Name = name;
        	Values = null;
        	
            SetValues(values, false, null);
        }
		
        /// <summary>
        /// Builds Values from parallel arrays; when isChildren is given it must be at least as long
        /// as values. Example: values {A, B, C} with isChildren {true, false, true} gives A and C
        /// (both children) when storeOnlyChildren is set, and A, B, C with only B not a child when
        /// it is not.
        /// </summary>
        public void SetValues(DS.OID[] values, bool storeOnlyChildren, bool[] isChildren)
        {
            // storeOnlyChildren has no effect without a flags array; the else branch then keeps
            // every value as a non-child.
            if (storeOnlyChildren && isChildren != null)
            {
	            List<Reference> references = new List<Reference>(values.Length);
	
	            for (int i = 0; i < values.Length; ++i)
	                if (isChildren[i])
	                    references.Add(new Reference(values[i], true));
	
                Values = references.ToArray();
            }
            else
            {
                Values = new Reference[values.Length];

                for (int i = 0; i < values.Length; ++i)
                    Values[i] = new Reference(values[i], isChildren != null && isChildren[i]);
            }
        }
	}

	/// <summary>
	/// Serializes a property value, a union selected by its discriminator. Name, Discriminator and
	/// an optional Remove are written as attributes, a scalar value as a Value attribute, and a
	/// multi-valued one as a Values element holding one Value child per item.
	/// </summary>
	public class SimpleProperty : Property, IXmlSerializable
	{
		private static readonly string _ValueKeyName = "Value";
		private static readonly string _ValueContainerKeyName = "Values";
		private static readonly string _DiscriminatorKeyName = "Discriminator";
		private static readonly string _NameKeyName = "Name";
		private const string _REMOVE_KEY_NAME = "Remove";

		private delegate T ParseValue<T>(string stringRepresentation);

		public DS.PropertyValue Value;
		/// <summary>
		/// When true, WriteXml adds Remove="true" and ReadXml stops before reading any value.
		/// </summary>
		public bool Remove;

		public SimpleProperty() { }

		public SimpleProperty(string name, DS.PropertyValue value)
		{
			Name = name;
			Value = value;
		}

		public System.Xml.Schema.XmlSchema GetSchema() { return null; }

		/// <summary>
		/// Name and Discriminator are required: a missing one throws ArgumentException from
		/// _ReadAttribute outside the try. A missing Remove attribute is the ArgumentException
		/// caught below.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			Name = _ReadAttribute(reader, _NameKeyName);
			short discriminator = _GetInt16AttributeValue(reader, _DiscriminatorKeyName);
			try
			{
				var remove = _ReadAttribute(reader, _REMOVE_KEY_NAME);
				if (!string.IsNullOrWhiteSpace(remove))
				{
					// A value that bool.TryParse rejects sets Remove to false, so the property is
					// read as an ordinary value.
					bool.TryParse(remove, out Remove);
				}
				// A removal carries no value, so the element is skipped at once and Value keeps
				// its default.
				if (Remove)
				{
					reader.Skip();
					return;
				}
			}
			catch (ArgumentException)
			{
				// this case happens when export file is not meant to remove attached value of property 
				// so if there is no "Remove" attribute in the XML we silently do nothing and proceed further
			}
			// Multi-valued codes are the scalar code OR'd with ptfMultiValue, binary excepted. A
			// discriminator with no case, like ptNull, leaves Value unset.
			switch (discriminator)
			{
				case (short)DS.ptBoolean.ConstVal:
					// bool.Parse accepts "True" and "False" in any case, which matches what
					// bool.ToString writes.
					Value.SetbVal(bool.Parse(_ReadAttribute(reader, _ValueKeyName)));
					break;
				
				case (short)DS.ptCurrency.ConstVal:
					Value.SetcurVal(long.Parse(_ReadAttribute(reader, _ValueKeyName)));
					break;
				
				case (short)DS.ptDouble.ConstVal:
					Value.SetdblVal(_ParseDouble<double>(_ReadAttribute(reader, _ValueKeyName)));
					break;
				
				case (short)DS.ptR4.ConstVal:
					Value.SetfVal(_ParseSingle<float>(_ReadAttribute(reader, _ValueKeyName)));
					break;
				
				case (short)DS.ptI2.ConstVal:
					Value.SetiVal(_GetInt16AttributeValue(reader, _ValueKeyName));
					break;
				
				case (short)DS.ptError.ConstVal:
					Value.SetlErr(_GetInt32AttributeValue(reader, _ValueKeyName));
					break;
				
				case (short)DS.ptLong.ConstVal:
					Value.SetlVal(_GetInt32AttributeValue(reader, _ValueKeyName));
					break;
				
				case (short)DS.ptI8.ConstVal:
					Value.SetliVal(_GetInt64AttributeValue(reader, _ValueKeyName));
					break;
				
				// The write side has to use the same constant for the OID case.
				case (short)DS.ptOID.ConstVal:
					// The OID travels as the string OIDConverter.ToString produced on the write
					// side.
					Value.SetoidVal(OIDConverter.FromString(_ReadAttribute(reader, _ValueKeyName)));
					break;
				
				case (short)DS.ptString8.ConstVal:
					Value.SetstrVal(_ReadAttribute(reader, _ValueKeyName));
					break;
				
				case (short)DS.ptUnicodeString.ConstVal:
					Value.SetwstrVal(_ReadAttribute(reader, _ValueKeyName));
					break;
				
				case (short)DS.ptTime.ConstVal:
					Value.SettVal(_GetInt64AttributeValue(reader, _ValueKeyName));
					break;
				
				case (short)DS.ptmvBinary.ConstVal:
					// Binary items are base64 Value elements, decoded by _ReadBinaryValues into at
					// most the import size limit each.
					Value.SetMVbinVal(_ReadBinaryValues(reader));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptCurrency.ConstVal):
					Value.SetMVcurVal(_ReadValues<long>(reader, _ParseInt64<long>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptDouble.ConstVal):
					Value.SetMVdblVal(_ReadValues<double>(reader, _ParseDouble<double>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptR4.ConstVal):
					Value.SetMVfVal(_ReadValues<float>(reader, _ParseSingle<float>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptI2.ConstVal):
					Value.SetMViVal(_ReadValues<short>(reader, _ParseInt16<short>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptLong.ConstVal):
					Value.SetMVlVal(_ReadValues<int>(reader, _ParseInt32<int>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptI8.ConstVal):
					Value.SetMVliVal(_ReadValues<long>(reader, _ParseInt64<long>));
					break;
				
				case (short)((short)DS.ptfMultiValue.ConstVal | (short)DS.ptOID.ConstVal):
					// Multi-valued OIDs share the string-list layout and are converted back from
					// strings only after all items are read.
					Value.SetMVoidVal(OIDConverter.FromStrings(_ReadValues<string>(reader, _ParseString<string>)));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptString8.ConstVal):
					Value.SetMVstrVal(_ReadValues<string>(reader, _ParseString<string>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptUnicodeString.ConstVal):
					Value.SetMVwstrVal(_ReadValues<string>(reader, _ParseString<string>));
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptTime.ConstVal):
					Value.SetMVtVal(_ReadValues<long>(reader, _ParseInt64<long>));
					break;
				
				case (short)DS.ptNull.ConstVal:
					break;
			}

			// For the attribute-only cases this moves the reader past the whole property element.
			reader.Skip();
		}

		/// <summary>
		/// Attributes go out in the order Name, Discriminator, optional Remove, then the value.
		/// Unlike ReadXml, the value is still written when Remove is set. The enclosing element is
		/// opened and closed by the caller.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(_NameKeyName, Name);
			// Floating-point values are written with the invariant culture, and ReadXml parses them
			// the same way, so the decimal separator does not depend on the machine culture; a value
			// that does not parse so, from a dump written in the machine culture, is parsed as before.
			writer.WriteAttributeString(_DiscriminatorKeyName, Value.Discriminator.ToString());
			if (Remove)
				writer.WriteAttributeString(_REMOVE_KEY_NAME, "true");

			// The cases must match ReadXml's one for one. A discriminator with no case here writes
			// only the three header attributes.
			switch (Value.Discriminator)
			{
				case (short)DS.ptBoolean.ConstVal:
					// bool.ToString writes "True" or "False", which bool.Parse on the read side
					// accepts.
					writer.WriteAttributeString(_ValueKeyName, Value.GetbVal().ToString());
					break;
				
				case (short)DS.ptCurrency.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetcurVal().ToString());
					break;
				
				case (short)DS.ptDouble.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetdblVal().ToString(CultureInfo.InvariantCulture));
					break;
				
				case (short)DS.ptR4.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetfVal().ToString(CultureInfo.InvariantCulture));
					break;
				
				case (short)DS.ptI2.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetiVal().ToString());
					break;
				
				case (short)DS.ptError.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetlErr().ToString());
					break;
				
				case (short)DS.ptLong.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetlVal().ToString());
					break;
				
				case (short)DS.ptI8.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetliVal().ToString());
					break;
				
				case (short)DS.ptOID.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, OIDConverter.ToString(Value.GetoidVal()));
					break;

				case (short)DS.ptString8.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetstrVal());
					break;
				
				case (short)DS.ptUnicodeString.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GetwstrVal());
					break;
				
				case (short)DS.ptTime.ConstVal:
					writer.WriteAttributeString(_ValueKeyName, Value.GettVal().ToString());
					break;
				
				// Each byte array becomes one base64 Value element inside a Values element, the
				// layout _ReadBinaryValues expects.
				case (short)DS.ptmvBinary.ConstVal:
					byte[][] mvbValue = Value.GetMVbinVal();

					writer.WriteStartElement(_ValueContainerKeyName);
					
					for (int i = 0; i < mvbValue.Length; ++i)
					{
						writer.WriteStartElement(_ValueKeyName);
						writer.WriteBase64(mvbValue[i], 0, mvbValue[i].Length);
						writer.WriteEndElement();
					}

					writer.WriteEndElement();
					
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptCurrency.ConstVal):
					_WriteValues(writer, Value.GetMVcurVal());
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptDouble.ConstVal):
					_WriteValues(writer, Value.GetMVdblVal());
					break;
				
				case (short)(DS.ptfMultiValue.ConstVal | DS.ptR4.ConstVal):
					_WriteValues(writer, Value.GetMVfVal());
					break;

				case (short)(DS.ptfMultiValue.ConstVal | DS.ptI2.ConstVal):
					_WriteValues(writer, Value.GetMViVal());
					break;

				case (short)(DS.ptfMultiValue.ConstVal | DS.ptLong.ConstVal):
					_WriteValues(writer, Value.GetMVlVal());
					break;

				case (short)(DS.ptfMultiValue.ConstVal | DS.ptI8.ConstVal):
					_WriteValues(writer, Value.GetMVliVal());
					break;

				// OIDs are turned into strings first so they share the plain string-list layout.
				case (short)((short)DS.ptfMultiValue.ConstVal | (short)DS.ptOID.ConstVal):
					_WriteStringValues(writer, OIDConverter.ToStrings(Value.GetMVoidVal()));
					break;

				case (short)(DS.ptfMultiValue.ConstVal | DS.ptString8.ConstVal):
					_WriteStringValues(writer, Value.GetMVstrVal());
					break;

				case (short)(DS.ptfMultiValue.ConstVal | DS.ptUnicodeString.ConstVal):
					_WriteStringValues(writer, Value.GetMVwstrVal());
					break;

				case (short)(DS.ptfMultiValue.ConstVal | DS.ptTime.ConstVal):
					_WriteValues(writer, Value.GetMVtVal());
					break;

				case (short)DS.ptNull.ConstVal:
					break;
			}
		}
		

		/// <summary>
		/// Leaves the reader positioned on the attribute; a missing one throws ArgumentException,
		/// which ReadXml relies on to detect an absent Remove.
		/// </summary>
		private static string _ReadAttribute(XmlReader reader, string attributeName)
		{
			if (!reader.MoveToAttribute(attributeName))
				throw new ArgumentException(string.Format(Resource.DeserialisationError, attributeName));

			return reader.Value;
		}

		/// <summary>
		/// Decimal, or hex after a lower-case "0x". Example: "0x1F" becomes "1F" and parses as 31,
		/// and "0xFFFF" gives -1 because the hex bits fill the short. "0X" is not recognized and
		/// goes to the decimal parse, which throws FormatException.
		/// </summary>
		private static short _ParseInt16<T>(string value)
		{
			if (value.StartsWith("0x"))
				return short.Parse(value.Replace("0x", string.Empty), NumberStyles.HexNumber);

			return short.Parse(value);
		}

		private static short _GetInt16AttributeValue(XmlReader reader, string attributeName)
		{
			return _ParseInt16<short>(_ReadAttribute(reader, attributeName));
		}

		/// <summary>
		/// Same rules as _ParseInt16 at 32 bits; "0xFFFFFFFF" parses to -1.
		/// </summary>
		private static int _ParseInt32<T>(string value)
		{
			if (value.StartsWith("0x"))
				return int.Parse(value.Replace("0x", string.Empty), NumberStyles.HexNumber);

			return int.Parse(value);
		}

		private static int _GetInt32AttributeValue(XmlReader reader, string attributeName)
		{
			return _ParseInt32<int>(_ReadAttribute(reader, attributeName));
		}

		/// <summary>
		/// Same rules at 64 bits; it parses currency, 64-bit integers and time values, scalar and
		/// multi-valued.
		/// </summary>
		private static long _ParseInt64<T>(string value)
		{
			if (value.StartsWith("0x"))
				return long.Parse(value.Replace("0x", string.Empty), NumberStyles.HexNumber);

			return long.Parse(value);
		}

		private static long _GetInt64AttributeValue(XmlReader reader, string attributeName)
		{
			return _ParseInt64<long>(_ReadAttribute(reader, attributeName));
		}

		/// <summary>
		/// Example: "1.5" parses invariantly to 1.5. "1,5" fails invariant parsing under
		/// NumberStyles.Float, which has no thousands separator, and then goes to double.Parse in
		/// the machine culture, which gives 1.5 where the comma is the decimal mark and throws
		/// FormatException otherwise.
		/// </summary>
		private static double _ParseDouble<T>(string value)
		{
			double result;
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : double.Parse(value);
		}

		/// <summary>
		/// Same two-step parse as _ParseDouble, at single precision.
		/// </summary>
		private static float _ParseSingle<T>(string value)
		{
			float result;
			return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : float.Parse(value);
		}

		/// <summary>
		/// Identity parser so string lists can go through _ReadValues like the numeric ones.
		/// </summary>
		private static string _ParseString<T>(string value)
		{
			return value;
		}

		/// <summary>
		/// Returns the text of each Value element under the property's Values element, in document
		/// order, converted by parseValue. With no Values element the result is an empty array.
		/// </summary>
		private static T[] _ReadValues<T>(XmlReader reader, ParseValue<T> parseValue)
		{
			// The attribute reads left the reader on an attribute; MoveToContent moves it back to
			// the owning property element so ReadSubtree covers that element.
			reader.MoveToContent();

			using (var reader1 = reader.ReadSubtree())
			{
				if (!reader1.ReadToDescendant(_ValueContainerKeyName))
					return new T[0];

				using (var reader2 = reader1.ReadSubtree())
				{
					var values = new List<T>();

					// reader2 is limited to the Values subtree, so ReadToFollowing cannot reach
					// elements of the next property. ReadElementString also moves past each
					// Value's end tag.
					while (reader2.ReadToFollowing(_ValueKeyName))
						values.Add(parseValue(reader2.ReadElementString()));
					
					reader.Skip();

					return values.ToArray();
				}
			}
		}

		/// <summary>
		/// Each buffer has the fixed maximum size, and ReadElementContentAsBase64 reads at most
		/// that many bytes per call. Each buffer is trimmed to the count actually read.
		/// </summary>
		private static byte[][] _ReadBinaryValues(XmlReader reader)
		{
			reader.MoveToContent();

			using (var reader1 = reader.ReadSubtree())
			{
				if (!reader1.ReadToDescendant(_ValueContainerKeyName))
					return new byte[0][];

				using (var reader2 = reader1.ReadSubtree())
				{
					var values = new List<byte[]>();

					while (reader2.ReadToFollowing(_ValueKeyName))
					{
						var buffer = new byte[ImportHelper.MaxBinaryPropertySizeForWriteObjectPropertiesMethod];

						int read = reader2.ReadElementContentAsBase64(buffer, 0, buffer.Length);
						// Example: a 10-byte value gives read = 10, so the buffer shrinks from the
						// maximum size to 10 bytes.
						Array.Resize(ref buffer, read);
						values.Add(buffer);
					}

					reader.Skip();
					return values.ToArray();
				}
			}
		}

		/// <summary>
		/// Each item is converted with the invariant culture, so a double such as 1.5 is always
		/// written as "1.5".
		/// </summary>
		private static void _WriteValues<T>(XmlWriter writer, T[] values)
		{
			writer.WriteStartElement(_ValueContainerKeyName);

			for (int i = 0; i < values.Length; ++i)
				writer.WriteElementString(_ValueKeyName, Convert.ToString(values[i], CultureInfo.InvariantCulture));

			writer.WriteEndElement();
		}

		/// <summary>
		/// Strings are written unchanged, one Value element each, in array order.
		/// </summary>
		private static void _WriteStringValues(XmlWriter writer, string[] values)
		{
			writer.WriteStartElement(_ValueContainerKeyName);

			for (int i = 0; i < values.Length; ++i)
				writer.WriteElementString(_ValueKeyName, values[i]);

			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// The shape of a whole export: category descriptions, object data and parent containers.
	/// </summary>
	public class ObjectSchema
	{
		public CategoryDescriptionXml[] CategoryDescriptions;
        public ObjectData[] Objects;
        public ObjectContainer[] Parents;
    }

	
	/// <summary>
	/// Writes one XML document to the base stream piece by piece. A section is entered by its Begin
	/// method or by its first Serialize call; records are written into it, and then the next
	/// section follows. EndSerializing, or Dispose, closes the document.
	/// </summary>
	class Serializer : SerializerBase
	{
		/// <summary>
		/// Created on first use by _ValidateXmlDocument and set back to null by Dispose.
		/// </summary>
		private XmlTextWriter _XmlTextWriter;

		/// <summary>
		/// One XmlSerializer per record type, created on first use and reused for later batches.
		/// </summary>
		private XmlSerializer _ObjectContainerXmlSerializer;
		private XmlSerializer _ObjectDataXmlSerializer;
		private XmlSerializer _ParentObjectContainerXmlSerializer;

		/// <summary>
		/// Lets Dispose finish the document only when EndSerializing has not already done so.
		/// </summary>
		private bool _SerializationEnded;

		public Serializer(Stream stream) : base(stream) { }

		/// <summary>
		/// Opens the document on first use with a UTF-8, tab-indented writer and a root element
		/// that declares the xsi and xsd namespace prefixes. If no writer exists yet and
		/// UnderlyingStream is null, this throws ObjectDisposedException.
		/// </summary>
		private void _ValidateXmlDocument()
		{
			if (_XmlTextWriter == null)
			{
				if (UnderlyingStream == null)
					throw new ObjectDisposedException("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer.Serializer");

				_XmlTextWriter = new XmlTextWriter(UnderlyingStream, Encoding.UTF8);
				_XmlTextWriter.Formatting = Formatting.Indented;
				_XmlTextWriter.IndentChar = '\t';
				_XmlTextWriter.Indentation = 1;

				_XmlTextWriter.WriteStartDocument();
				_XmlTextWriter.WriteStartElement(RootElementName);
				_XmlTextWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
				_XmlTextWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			}
		}

		/// <summary>
		/// Re-entering the current section does nothing. Switching sections closes the current
		/// section element, records it in the CreatedSections bit flags and opens the new one.
		/// Example: ObjectDatas, then BinaryDatas, then ObjectDatas throws, because ObjectDatas was
		/// recorded when BinaryDatas began.
		/// </summary>
		private void _ValidateSection(Section section)
		{
			_ValidateXmlDocument();

			if (CurrentSection == section)
				return;

			if ((CreatedSections & section) == section)
				throw new InvalidOperationException(string.Format(Resource.SectionWasAlreadyCreated, section));

			if (CurrentSection != 0) // if it is not the first time we are called
			{
				_XmlTextWriter.WriteEndElement();

				CreatedSections |= CurrentSection;
			}

			CurrentSection = section;

			_XmlTextWriter.WriteStartElement(CurrentSectionName);
		}

        public void BeginObjectContainersSection()
		{
			_ValidateSection(Section.ObjectContainers);
		}

		/// <summary>
		/// Every call may add more records to the same section, as long as no other section was
		/// entered in between.
		/// </summary>
		public void SerializeObjectContainers(IList<ObjectContainer> objectContainers)
		{
			_ValidateSection(Section.ObjectContainers);

			if (_ObjectContainerXmlSerializer == null)
				_ObjectContainerXmlSerializer = new XmlSerializer(typeof(ObjectContainer));

            SerializeObjects(objectContainers, _ObjectContainerXmlSerializer);
        }

		public void BeginObjectDatasSection()
		{
			_ValidateSection(Section.ObjectDatas);
		}

		public void SerializeObjectDatas(IList<ObjectData> objectDatas)
		{
			_ValidateSection(Section.ObjectDatas);

			if (_ObjectDataXmlSerializer == null)
				_ObjectDataXmlSerializer = new XmlSerializer(typeof(ObjectData));

			SerializeObjects(objectDatas, _ObjectDataXmlSerializer);
		}

		public void BeginParentObjectContainersSection()
		{
			_ValidateSection(Section.ParentObjectContainers);
		}

		public void SerializeParentObjectContainers(IList<ParentObjectContainer> parentObjects)
		{
			_ValidateSection(Section.ParentObjectContainers);

			if (_ParentObjectContainerXmlSerializer == null)
				_ParentObjectContainerXmlSerializer = new XmlSerializer(typeof(ParentObjectContainer));

			SerializeObjects(parentObjects, _ParentObjectContainerXmlSerializer);
		}

        /// <summary>
        /// Each record becomes its own element under the current section element, written in list
        /// order.
        /// </summary>
        private void SerializeObjects<T>(IList<T> objects, XmlSerializer xmlSerializer)
        {
            for (int i = 0; i < objects.Count; ++i)
                xmlSerializer.Serialize(_XmlTextWriter, objects[i]);
        }

		public void BeginBinaryDataSection()
		{
			_ValidateSection(Section.BinaryDatas);
		}

		/// <summary>
		/// Writes the stream as base64 text in one element that carries the object ID, category and
		/// attribute name. It reads from the stream's current position in chunks of 1 MiB and
		/// leaves the stream open.
		/// </summary>
		public void SerializeBinaryData(DS.OID objectID, string categoryName, string attributeName, Stream stream)
		{
			_ValidateSection(Section.BinaryDatas);

			_XmlTextWriter.WriteStartElement(BinaryDataElementName);
			_XmlTextWriter.WriteAttributeString(BinaryDataOIDAttributeName, OIDConverter.ToString(objectID));
			_XmlTextWriter.WriteAttributeString(BinaryDataCategoryAttributeName, categoryName);
			_XmlTextWriter.WriteAttributeString(BinaryDataAttributeAttributeName, attributeName);

			var buffer = new byte[1024 * 1024];

			try
			{
				while (true)
				{
					int readed = stream.Read(buffer, 0, buffer.Length);

					if (readed == 0)
						break;

					_XmlTextWriter.WriteBase64(buffer, 0, readed);

					// A short read is taken as the end of the data. Example: a 1.5 MiB stream
					// gives one full 1 MiB chunk, then 0.5 MiB, and the loop ends without another
					// Read.
					if (readed != buffer.Length)
						break;
				}
			}
			finally
			{
				// Runs even when Read throws, so the element is still closed and the sections and
				// root close in order afterwards.
				_XmlTextWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Still creates the document when nothing was written, so an empty export is a bare root
		/// element.
		/// </summary>
		public void EndSerializing()
		{
			_ValidateXmlDocument();

			// Closes the open section element if there is one, otherwise the root element.
			// WriteEndDocument then closes whatever element is still open.
			_XmlTextWriter.WriteEndElement();
			_XmlTextWriter.WriteEndDocument();
			_XmlTextWriter.Flush();

			_SerializationEnded = true;
		}

		/// <summary>
		/// Finishes the document if needed and drops the writer without closing it, then clears the
		/// cached serializers before base.Dispose runs.
		/// </summary>
		public override void Dispose()
		{
			if (!_SerializationEnded)
				EndSerializing();

			_XmlTextWriter = null;

			Disposable.TryDisposeAndClearUnknown(ref _ObjectContainerXmlSerializer);
			Disposable.TryDisposeAndClearUnknown(ref _ObjectDataXmlSerializer);
			Disposable.TryDisposeAndClearUnknown(ref _ParentObjectContainerXmlSerializer);

			base.Dispose();
		}
	}
}
