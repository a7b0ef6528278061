/*
 * Wraps attribute and category descriptions in classes that XmlSerializer can read and write as
 * text. Each string property converts to or from a typed field of the wrapped description through
 * SerializationHelper, OID.ToStrings/FromStrings or enum parsing. Some attribute settings are not
 * held on AttributeDescription; they live in nullable fields here. On export, the category's
 * Attributes getter fills those fields from the object data manager in one batched read. On
 * import, the Attributes setter keeps the parsed wrappers, and GetAdditionalPropsForAttributes
 * turns their set values into property arrays keyed by attribute OID.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Xml.Serialization;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Deployer
{
	[Serializable]
	public class AttributeDescriptionXml
	{
		/// <summary>
		/// The wrapped description that every string property below reads and writes. It is marked
		/// XmlIgnore so it is only reached through those properties.
		/// </summary>
		[XmlIgnore]
		public readonly AttributeDescription AttributeDescription;

		/// <summary>
		/// Null means the XML gave no value. GetAdditionalPropsForAttributes only emits a property
		/// for fields that hold a value, and the same holds for the other nullable fields.
		/// </summary>
		internal bool? _ValueRequired;
		internal bool? _ShowObjectModelForm;
		internal bool? _Hidden;
		internal bool? _ReadOnly;
		internal bool? _TemplateField;

		/// <summary>
		/// Each of these tags is stored as a separate object property rather than on
		/// AttributeDescription. The same tags are used to read these values in
		/// CategoryDescriptionXml.Attributes and to write them in GetAdditionalPropsForAttributes.
		/// </summary>
		internal static DS.TPropertyTag NumberOfDecimalPlacesTag = PropertyTag.FromUInt32(0x81820003);
		internal int? _NumberOfDecimalPlaces;

		internal static DS.TPropertyTag MaxTag = PropertyTag.FromUInt32(0x827E0005);
		internal double? _Max;

		internal static DS.TPropertyTag MinTag = PropertyTag.FromUInt32(0x827F0005);
		internal double? _Min;

		internal static DS.TPropertyTag CurrencySymbolTag = PropertyTag.FromUInt32(0x827C001E);

		internal static DS.TPropertyTag FormulaTag = PropertyTag.FromUInt32(0x9A01001E);

		/// <summary>
		/// Removal mark for this attribute, exposed to XML through the Remove string property. When
		/// set, it also suppresses Inheritable on output.
		/// </summary>
		[XmlIgnore]
		public bool RemoveValue;

		/// <summary>
		/// XmlSerializer builds objects through this constructor. Every OID is preset to the
		/// unspecified object so that any OID element missing from the XML stays unspecified after
		/// deserialization.
		/// </summary>
		public AttributeDescriptionXml()
		{
			AttributeDescription = new AttributeDescription();

			AttributeDescription.AttributeCategoryOID = Objects.UnspecifiedObjectOID;
			AttributeDescription.AttributeOID = Objects.UnspecifiedObjectOID;
			AttributeDescription.ContainedCategoryOID = Objects.UnspecifiedObjectOID;
			AttributeDescription.DictionaryOID = Objects.UnspecifiedObjectOID;
			AttributeDescription.ParentCategoryOID = Objects.UnspecifiedObjectOID;
			AttributeDescription.ViewCategoryOID = Objects.UnspecifiedObjectOID;
		}

		/// <summary>
		/// Used when exporting: wraps an existing description without resetting its OIDs.
		/// </summary>
		public AttributeDescriptionXml(AttributeDescription attributeDescription)
		{
			AttributeDescription = attributeDescription;
			RemoveValue = false;
		}

		public string ValueRequired
		{
			get
			{
				return SerializationHelper.BoolToString(_ValueRequired);
			}
			set
			{
				_ValueRequired = SerializationHelper.BoolFromString2(value);
			}
		}

		public string ShowObjectModelForm
		{
			get
			{
				return SerializationHelper.BoolToString(_ShowObjectModelForm);
			}
			set
			{
				_ShowObjectModelForm = SerializationHelper.BoolFromString2(value);
			}
		}

		public string Hidden
		{
			get
			{
				return SerializationHelper.BoolToString(_Hidden);
			}
			set
			{
				_Hidden = SerializationHelper.BoolFromString2(value);
			}
		}

		public string ReadOnly
		{
			get
			{
				return SerializationHelper.BoolToString(_ReadOnly);
			}
			set
			{
				_ReadOnly = SerializationHelper.BoolFromString2(value);
			}
		}

		public string TemplateField
		{
			get
			{
				return SerializationHelper.BoolToString(_TemplateField);
			}
			set
			{
				_TemplateField = SerializationHelper.BoolFromString2(value);
			}
		}

		public string NumberOfDecimalPlaces
		{
			get
			{
				return SerializationHelper.IntToString(_NumberOfDecimalPlaces);
			}
			set
			{
				_NumberOfDecimalPlaces = SerializationHelper.IntFromString(value);
			}
		}

		public string Max
		{
			get
			{
				return SerializationHelper.DoubleToString(_Max);
			}
			set
			{
				_Max = SerializationHelper.DoubleFromString(value);
			}
		}

		public string Min
		{
			get
			{
				return SerializationHelper.DoubleToString(_Min);
			}
			set
			{
				_Min = SerializationHelper.DoubleFromString(value);
			}
		}

		/// <summary>
		/// Plain string, not nullable-backed. Null means absent and is skipped when building
		/// properties to write.
		/// </summary>
		public string Formula { get; set; }

		public string CurrencySymbol { get; set; }
		
		public string Name
		{
			get
			{
				return AttributeDescription.Name;
			}
			set
			{
				AttributeDescription.Name = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return AttributeDescription.DisplayName;
			}
			set
			{
				AttributeDescription.DisplayName = value;
			}
		}

		public string Comment
		{
			get
			{
				return AttributeDescription.Description;
			}
			set
			{
				AttributeDescription.Description = value;
			}
		}

		/// <summary>
		/// Inheritable uses -1 as its "not set" value. The getter returns null for -1, or when the
		/// attribute is marked for removal, so XmlSerializer writes no element for it.
		/// </summary>
		public string Inheritable
		{
			get
			{
				if (((int)AttributeDescription.Inheritable == -1)
					|| RemoveValue)
				{
					return null;
				}
				return AttributeDescription.Inheritable.ToString();
			}
			set
			{
				// An empty or missing value maps back to -1. Otherwise the text must be an
				// InheritanceInfo name or number, or Enum.Parse throws.
				AttributeDescription.Inheritable = string.IsNullOrEmpty(value) ? (InheritanceInfo)(-1) : (InheritanceInfo)Enum.Parse(typeof(InheritanceInfo), value);
			}
		}

		public string Tag
		{
			get
			{
				return SerializationHelper.ToString(AttributeDescription.Tag);
			}
			set
            {
                AttributeDescription.Tag = SerializationHelper.TagFromString(value);
            }
		}

		public string ParentCategoryOID
		{
			get
			{
				return SerializationHelper.ToString(AttributeDescription.ParentCategoryOID);
			}
			set
			{
                AttributeDescription.ParentCategoryOID = SerializationHelper.OIDFromString(value);
            }
		}

		public string ContainedCategoryOID
		{
			get
			{
				return SerializationHelper.ToString(AttributeDescription.ContainedCategoryOID);
			}
			set
			{
                AttributeDescription.ContainedCategoryOID = SerializationHelper.OIDFromString(value);
            }
		}

		public string AttributeOID
		{
			get
			{
				return SerializationHelper.ToString(AttributeDescription.AttributeOID);
			}
			set
            {
                AttributeDescription.AttributeOID = SerializationHelper.OIDFromString(value);
            }
		}

		/// <summary>
		/// Format 0 means "no format" and is written as null. Any other value is written as its
		/// AttributeFormat name, or as digits if no name matches; the setter accepts that text
		/// back.
		/// </summary>
		public string Format
		{
			get
			{
				if (AttributeDescription.Format == 0)
				{
					return null;
				}
				return ((AttributeFormat)AttributeDescription.Format).ToString();
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					AttributeDescription.Format = 0;
				}
				else
				{
					try
					{
						// Text such as "0x1F" is parsed as hexadecimal, giving 31. Any other text
						// is tried first as an AttributeFormat name or number.
						if (value.StartsWith("0x"))
						{
							AttributeDescription.Format = int.Parse(value.Substring(2), System.Globalization.NumberStyles.HexNumber);
						}
						else
						{
							AttributeDescription.Format = (int)Enum.Parse(typeof(AttributeFormat), value);
						}
					}
					catch
					{
						// Reached when hex or enum parsing throws. The text is parsed as a decimal
						// integer, and if that also fails the exception propagates to the caller.
						AttributeDescription.Format = int.Parse(value);
					}
				}
			}
		}

		public string ViewCategoryOID
		{
			get
			{
				return SerializationHelper.ToString(AttributeDescription.ViewCategoryOID);
			}
			set
            {
                AttributeDescription.ViewCategoryOID = SerializationHelper.OIDFromString(value);
            }
		}

		public string DictionaryOID
		{
			get
			{
				return SerializationHelper.ToString(AttributeDescription.DictionaryOID);
			}
			set
            {
                AttributeDescription.DictionaryOID = SerializationHelper.OIDFromString(value);
            }
		}

		/// <summary>
		/// The getter returns null when the value equals CategoryAttributeOID, so that value is
		/// left out of the XML. On read, an absent element keeps whatever OID the constructor set.
		/// </summary>
		public string AttributeCategoryOID
		{
			get
			{
				if (OID.Equals(AttributeDescription.AttributeCategoryOID, Categories.Schema.Categories.CategoryAttributeOID))
				{
					return null;
				}
				return SerializationHelper.ToString(AttributeDescription.AttributeCategoryOID);
			}
			set
			{
                AttributeDescription.AttributeCategoryOID = SerializationHelper.OIDFromString(value);
            }
		}

		public string Remove
		{
			get
			{
				return SerializationHelper.ToString(RemoveValue);
			}
			set
			{
				RemoveValue = SerializationHelper.BoolFromString(value);
			}
		}

		/// <summary>
		/// Called by the category's Attributes setter for each attribute. Unless the tag type, with
		/// flags removed, equals 0x0F00, it resets the contained-category, dictionary and view OIDs
		/// to unspecified. So those three OIDs from the XML only survive for that one type.
		/// </summary>
		public void Validate()
		{
			if (PropertyTag.TypeRemoveFlags(AttributeDescription.Tag.Type) != 0x0F00)
			{
				AttributeDescription.ContainedCategoryOID = Objects.UnspecifiedObjectOID;
				AttributeDescription.DictionaryOID = Objects.UnspecifiedObjectOID;
                AttributeDescription.ViewCategoryOID = Objects.UnspecifiedObjectOID;				
			}
		}
	}

	[Serializable]
	public class CategoryDescriptionXml 
	{
		/// <summary>
		/// Created lazily by the CategoryDescription property, so the parameterless constructor can
		/// set fields on it before anything is assigned.
		/// </summary>
		[XmlIgnore]
		private CategoryDescription _CategoryDescription;
		/// <summary>
		/// The attribute wrappers as given to the Attributes setter.
		/// GetAdditionalPropsForAttributes reads their nullable extra settings from here.
		/// </summary>
		internal AttributeDescriptionXml[] _AttributesXML;

		/// <summary>
		/// Per-attribute removal marks, index-aligned with CategoryDescription.Attributes. Both the
		/// second constructor and the Attributes setter size it to the attribute count.
		/// </summary>
		[XmlIgnore]
		private bool[] _AttributesToRemove;

		/// <summary>
		/// Set only by the exporting constructor. When null, the Attributes getter skips the
		/// extra-property lookup.
		/// </summary>
		private IObjectDataManager _ObjectDataManager;

		[XmlIgnore]
		public bool RemoveValue;

		/// <summary>
		/// Never returns null: the first read creates an empty description if none was assigned.
		/// </summary>
		[XmlIgnore]
		public CategoryDescription CategoryDescription
		{
			get
			{
				if (_CategoryDescription == null)
				{
					_CategoryDescription = new CategoryDescription();
				}
				return _CategoryDescription;
			}
			set
			{
				_CategoryDescription = value;
			}
		}

		/// <summary>
		/// Parameterless constructor for XmlSerializer. It sets the category, category-category and
		/// display-attribute OIDs to unspecified, so they stay unspecified if the XML omits them.
		/// </summary>
		public CategoryDescriptionXml()
		{
			CategoryDescription.CategoryCategoryOID = Objects.UnspecifiedObjectOID;
			CategoryDescription.CategoryOID = Objects.UnspecifiedObjectOID;
            CategoryDescription.DisplayAttributeOID = Objects.UnspecifiedObjectOID;
		}

		public CategoryDescriptionXml(CategoryDescription categoryDescription, IObjectDataManager objectDataManager)
		{
			_CategoryDescription = categoryDescription;
			_ObjectDataManager = objectDataManager;
			RemoveValue = false;

			if (categoryDescription.Attributes != null)
			{
				_AttributesToRemove = new bool[categoryDescription.Attributes.Length];
			}
			else
			{
				_AttributesToRemove = null;
			}
		}

		public string Name
		{
			get
			{
				return CategoryDescription.Name;
			}
			set
			{
				CategoryDescription.Name = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return CategoryDescription.DisplayName;
			}
			set
			{
				CategoryDescription.DisplayName = value;
			}
		}
		
		public string Comment
		{
			get
			{
				return CategoryDescription.Description;
			}
			set
			{
				CategoryDescription.Description = value;
			}
		}

		/// <summary>
		/// True only once the Abstract setter has run, meaning the XML contained an Abstract value.
		/// This tells an explicit false apart from an absent one, which
		/// CategoryDescription.Abstract alone cannot.
		/// </summary>
		[XmlIgnore]
		internal bool AbstractWasApplied { get; private set; }

		public string Abstract
		{
			get
			{
				return SerializationHelper.ToString(CategoryDescription.Abstract);
			}
			set
			{
                CategoryDescription.Abstract = SerializationHelper.BoolFromString(value);
                AbstractWasApplied = true;
            }
		}

		public string DisplayAttributeOID
		{
			get
			{
				return SerializationHelper.ToString(CategoryDescription.DisplayAttributeOID);
			}
			set
			{
                CategoryDescription.DisplayAttributeOID = SerializationHelper.OIDFromString(value);
            }
		}

		public string CategoryOID
		{
			get
			{
				return SerializationHelper.ToString(CategoryDescription.CategoryOID);
			}
			set
			{
                CategoryDescription.CategoryOID = SerializationHelper.OIDFromString(value);
            }
		}

        public string DefaultCategoryContainer
		{
			get
            {
                return SerializationHelper.ToString(CategoryDescription.DefaultCategoryContainer);
			}
			set
			{
                CategoryDescription.DefaultCategoryContainer = SerializationHelper.TagFromString(value);
			}
		}

        /// <summary>
        /// As with AttributeCategoryOID, the default CategoryCategoryOID is written as null so it
        /// does not appear in the XML.
        /// </summary>
        public string CategoryCategoryOID
		{
			get
			{
				if (OID.Equals(CategoryDescription.CategoryCategoryOID, Categories.Schema.Categories.CategoryCategoryOID))
				{
					return null;
				}
				return SerializationHelper.ToString(CategoryDescription.CategoryCategoryOID);
			}
			set
			{
                CategoryDescription.CategoryCategoryOID = SerializationHelper.OIDFromString(value);
            }
		}

		public string[] ParentCategoryOIDs
		{
			get
			{
				if (CategoryDescription.ParentCategoryOIDs == null)
				{
					return null;
				}
				return OID.ToStrings(CategoryDescription.ParentCategoryOIDs);
			}
			set
			{
				if (value != null)
				{
					CategoryDescription.ParentCategoryOIDs = OID.FromStrings(value);
				}
				else
				{
					CategoryDescription.ParentCategoryOIDs = null;
				}
			}
		}

		/// <summary>
		/// Builds a new wrapper for each attribute on every read, so changes made to the returned
		/// wrappers do not reach _AttributesXML.
		/// </summary>
		public AttributeDescriptionXml[] Attributes
		{
			get
			{
				if (CategoryDescription.Attributes == null)
				{
					return null;
				}

                AttributeDescriptionXml[] attributes = new AttributeDescriptionXml[CategoryDescription.Attributes.Length];

				// Collects the attribute OIDs in the same order as CategoryDescription.Attributes,
				// so propsAll[i] belongs to attribute i.
				List<DS.OID> oids = new List<DS.OID>();
				for (int i = 0; i < CategoryDescription.Attributes.Length; i++)
				{
					oids.Add(CategoryDescription.Attributes[i].AttributeOID);
				}

				DS.ObjectProperty[][] propsAll = null;

				if (_ObjectDataManager != null)
				{
					DS.OID[] oidsArray = oids.ToArray();
					if ((oidsArray != null) && (oidsArray.Length > 0))
					{
						// One batched read of ten tags for every attribute. The position of each
						// tag in this argument list is the index read below, for example Hidden at
						// 0 and Formula at 9, so the two orders must change together.
						propsAll = _ObjectDataManager.GetProperties(
							oidsArray,
							Categories.Schema.PropertyTags.Hidden,
							Categories.Schema.PropertyTags.ReadOnly,
							Categories.Schema.PropertyTags.ShowObjectModelForm,
							Categories.Schema.PropertyTags.TemplateField,
							Categories.Schema.PropertyTags.ValueRequired,
                            AttributeDescriptionXml.CurrencySymbolTag,
							AttributeDescriptionXml.MaxTag,
							AttributeDescriptionXml.MinTag,
							AttributeDescriptionXml.NumberOfDecimalPlacesTag,
							AttributeDescriptionXml.FormulaTag);
					}
				}

				for (int i = 0; i < CategoryDescription.Attributes.Length; i++)
				{
					AttributeDescriptionXml adXML = new AttributeDescriptionXml(CategoryDescription.Attributes[i]);
					attributes[i] = adXML;
					// Copies the removal mark for the same index, so attributes marked on import
					// keep their mark when serialized again.
					attributes[i].RemoveValue = _AttributesToRemove[i];

					// A null row leaves all the extra fields unset. Each tag is checked before its
					// value is copied, so a slot holding a different tag leaves that field null.
					if ((propsAll != null) && (propsAll[i] != null))
					{
						if (PropertyTag.Equals(propsAll[i][0].PropertyTag, Categories.Schema.PropertyTags.Hidden))
						{
							adXML._Hidden = propsAll[i][0].Value.GetbVal();
						}
						if (PropertyTag.Equals(propsAll[i][1].PropertyTag, Categories.Schema.PropertyTags.ReadOnly))
						{
							adXML._ReadOnly = propsAll[i][1].Value.GetbVal();
						}
						if (PropertyTag.Equals(propsAll[i][2].PropertyTag, Categories.Schema.PropertyTags.ShowObjectModelForm))
						{
							adXML._ShowObjectModelForm = propsAll[i][2].Value.GetbVal();
						}
						if (PropertyTag.Equals(propsAll[i][3].PropertyTag, Categories.Schema.PropertyTags.TemplateField))
						{
							adXML._TemplateField = propsAll[i][3].Value.GetbVal();
						}
						if (PropertyTag.Equals(propsAll[i][4].PropertyTag, Categories.Schema.PropertyTags.ValueRequired))
						{
							adXML._ValueRequired = propsAll[i][4].Value.GetbVal();
						}
                        if (PropertyTag.Equals(propsAll[i][5].PropertyTag, AttributeDescriptionXml.CurrencySymbolTag))
                        {
                            adXML.CurrencySymbol = propsAll[i][5].Value.GetstrVal();
                        }
						if (PropertyTag.Equals(propsAll[i][6].PropertyTag, AttributeDescriptionXml.MaxTag))
						{
							adXML._Max = propsAll[i][6].Value.GetdblVal();
						}
						if (PropertyTag.Equals(propsAll[i][7].PropertyTag, AttributeDescriptionXml.MinTag))
						{
							adXML._Min = propsAll[i][7].Value.GetdblVal();
						}
						if (PropertyTag.Equals(propsAll[i][8].PropertyTag, AttributeDescriptionXml.NumberOfDecimalPlacesTag))
						{
							adXML._NumberOfDecimalPlaces = propsAll[i][8].Value.GetlVal();
						}
                        if (propsAll[i][9].PropertyTag.IsEquals(AttributeDescriptionXml.FormulaTag))
                        {
                            adXML.Formula = propsAll[i][9].Value.GetstrVal();
                        }
					}
				}

				return attributes;
			}
			// Keeps the wrappers, then copies each validated description and its removal mark into
			// parallel arrays of the same length. A null value clears both arrays.
			set
			{
				if (value != null)
				{
					_AttributesXML = value;

					CategoryDescription.Attributes = new AttributeDescription[value.Length];
					_AttributesToRemove = new bool[value.Length];
					
					for (int i = 0; i < value.Length; i++)
					{
						value[i].Validate();
						CategoryDescription.Attributes[i] = value[i].AttributeDescription;
						_AttributesToRemove[i] = value[i].RemoveValue;
					}
				}
				else
				{
					CategoryDescription.Attributes = null;
					_AttributesToRemove = null;
				}
			}
		}

		/// <summary>
		/// Returns the OIDs of attributes that have extra settings, and through propsForSet an
		/// array of the same length holding each attribute's properties. Both are null when no
		/// wrappers were set, the category is marked for removal, or no kept attribute has any
		/// value set. For example, with three attributes where the first has Hidden="true" and
		/// Max="10", the second is marked Remove and the third sets nothing, the result is one OID
		/// with one array of two properties.
		/// </summary>
		internal DS.OID[] GetAdditionalPropsForAttributes(out DS.ObjectProperty[][] propsForSet)
		{
			DS.OID[] result = null;
			propsForSet = null;

			if (_AttributesXML == null)
			{
				return result;
			}

			if (RemoveValue)
			{
				return result;
			}

			List<DS.OID> oids = new List<DS.OID>();
			List<DS.ObjectProperty[]> list = new List<DS.ObjectProperty[]>();

			for (int i = 0; i < _AttributesXML.Length; i++)
			{
				AttributeDescriptionXml adxml = _AttributesXML[i];
				// Attributes marked for removal contribute nothing.
				if (!adxml.RemoveValue)
				{
					List<DS.ObjectProperty> allprops = new List<DS.ObjectProperty>();

					if (adxml._Hidden.HasValue)
					{
						allprops.Add(ObjectPropertyBuilder.Create(adxml._Hidden.Value, Categories.Schema.PropertyTags.Hidden));
					}
					if (adxml._ReadOnly.HasValue)
					{
						allprops.Add(ObjectPropertyBuilder.Create(adxml._ReadOnly.Value, Categories.Schema.PropertyTags.ReadOnly));
					}
					if (adxml._ShowObjectModelForm.HasValue)
					{
						allprops.Add(ObjectPropertyBuilder.Create(adxml._ShowObjectModelForm.Value, Categories.Schema.PropertyTags.ShowObjectModelForm));
					}
					if (adxml._TemplateField.HasValue)
					{
						allprops.Add(ObjectPropertyBuilder.Create(adxml._TemplateField.Value, Categories.Schema.PropertyTags.TemplateField));
					}
					if (adxml._ValueRequired.HasValue)
					{
						allprops.Add(ObjectPropertyBuilder.Create(adxml._ValueRequired.Value, Categories.Schema.PropertyTags.ValueRequired));
					}
					if (adxml._Max.HasValue)
					{
						allprops.Add(ObjectPropertyBuilder.Create(adxml._Max.Value, AttributeDescriptionXml.MaxTag));
					}
                    if (adxml._Min.HasValue)
                    {
                        allprops.Add(ObjectPropertyBuilder.Create(adxml._Min.Value, AttributeDescriptionXml.MinTag));
                    }
                    if (adxml._NumberOfDecimalPlaces.HasValue)
                    {
                        allprops.Add(ObjectPropertyBuilder.Create(adxml._NumberOfDecimalPlaces.Value, AttributeDescriptionXml.NumberOfDecimalPlacesTag));
                    }
                    if (adxml.CurrencySymbol != null)
                    {
                        allprops.Add(ObjectPropertyBuilder.Create(adxml.CurrencySymbol, AttributeDescriptionXml.CurrencySymbolTag));
                    }
                    if (adxml.Formula != null)
                    {
                        allprops.Add(ObjectPropertyBuilder.Create(adxml.Formula, AttributeDescriptionXml.FormulaTag));
                    }

					// An attribute with no extra values is left out entirely, so the two output
					// lists stay index-aligned.
					if (allprops.Count > 0)
					{
						oids.Add(adxml.AttributeDescription.AttributeOID);
						list.Add(allprops.ToArray());
					}
				}
			}

			// Returns null rather than empty arrays when there is nothing to write.
			if (oids.Count == 0)
			{
				return result;
			}

			result = oids.ToArray();
			propsForSet = list.ToArray();

			return result;
		}

		public byte[] Icon
		{
			get
			{
				return CategoryDescription.Icon;
			}

			set
			{
				CategoryDescription.Icon = value;
			}
		}

		/// <summary>
		/// Text form of RemoveValue, read and written through SerializationHelper's non-nullable
		/// bool conversion.
		/// </summary>
		public string Remove
		{
			get
			{
				return SerializationHelper.ToString(RemoveValue);
			}
			set
			{
				RemoveValue = SerializationHelper.BoolFromString(value);
			}
		}
	}
}
