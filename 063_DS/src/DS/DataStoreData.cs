/*
 * Maps IDL types of the DS module to C# for IIOP.NET marshalling. Plain structs carry property,
 * sort and restriction data, and small sealed classes each expose one IDL constant as ConstVal.
 * Two structs model IDL discriminated unions: PropertySort is keyed by PropertySortEnum and
 * RestrictionParameters by a short discriminator. Both keep their branches in one explicitly laid
 * out ValueTypes struct where every branch starts at offset 0, so only the branch named by the
 * discriminator holds meaningful data. Typed getters check an initialised flag and the
 * discriminator before reading, setters write the flag, value and discriminator together, and
 * GetObjectData and the private constructors carry the same state through .NET serialization.
 */
using System;
using Ch.Elca.Iiop.Marshalling;
using System.Runtime.InteropServices;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Util;
using omg.org.CORBA;
using omg.org.IOP;
using omg.org.PortableInterceptor;
using System.Runtime.Serialization;

namespace DS
{
  #region IDL to C# type mappings
  #region Forward struct declarations
  #endregion

  /// <summary>
  /// Pairs a property tag with its value; the RepositoryID and IdlStruct attributes let IIOP.NET
  /// marshal it as the IDL struct with that repository id, and ContentRestriction embeds it as its
  /// PropertyValue.
  /// </summary>
  [RepositoryID("IDL:DS/ObjectProperty:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct ObjectProperty : Ch.Elca.Iiop.Idl.IIdlEntity {
    public DS.TPropertyTag PropertyTag;
    public DS.PropertyValue Value;

    public ObjectProperty(DS.TPropertyTag PropertyTag, DS.PropertyValue Value) {
      this.PropertyTag = PropertyTag;
      this.Value = Value;
    }
    
  }

  /// <summary>
  /// Holds one IDL short constant; the private constructor keeps the class from being instantiated,
  /// so the value is only read as ptiOID.ConstVal. -4083 lies inside the short range, so the
  /// unchecked cast leaves it unchanged.
  /// </summary>
  [RepositoryID("IDL:DS/ptiOID:1.0")] 
  public sealed class ptiOID : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short) - 4083);
    private ptiOID() {}
  }

  /// <summary>
  /// Has the same value, 3840, as pttObjectCategory.ConstVal, so a comparison against one of them
  /// also matches the other.
  /// </summary>
  [RepositoryID("IDL:DS/pttOID:1.0")] 
  public sealed class pttOID : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short)3840);
    private pttOID() {}
  }

  [RepositoryID("IDL:DS/ptiObjectCategory:1.0")] 
  public sealed class ptiObjectCategory : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short) - 3987);
    private ptiObjectCategory() {}
  }

  [RepositoryID("IDL:DS/pttObjectCategory:1.0")] 
  public sealed class pttObjectCategory : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short)3840);
    private pttObjectCategory() {}
  }

  /// <summary>
  /// TABLE_SORT_ASCEND, TABLE_SORT_DESCEND and TABLE_SORT_COMBINE take the values 0, 1 and 2, of
  /// the same short type as SortOrder.Order.
  /// </summary>
  [RepositoryID("IDL:DS/TABLE_SORT_ASCEND:1.0")] 
  public sealed class TABLE_SORT_ASCEND : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short)0);
    private TABLE_SORT_ASCEND() {}
  }

  [RepositoryID("IDL:DS/TABLE_SORT_DESCEND:1.0")] 
  public sealed class TABLE_SORT_DESCEND : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short)1);
    private TABLE_SORT_DESCEND() {}
  }

  [RepositoryID("IDL:DS/TABLE_SORT_COMBINE:1.0")] 
  public sealed class TABLE_SORT_COMBINE : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int16 ConstVal = unchecked((short)(short)2);
    private TABLE_SORT_COMBINE() {}
  }

  /// <summary>
  /// Holds two property tags and is the payload stored in the eObjectProperty branch of
  /// PropertySort.
  /// </summary>
  [RepositoryID("IDL:DS/ObjectSortTag:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct ObjectSortTag : Ch.Elca.Iiop.Idl.IIdlEntity {
    public DS.TPropertyTag ObjectPropertyTag;
    public DS.TPropertyTag SimplePropertyTag;

    public ObjectSortTag(DS.TPropertyTag ObjectPropertyTag, DS.TPropertyTag SimplePropertyTag) {
      this.ObjectPropertyTag = ObjectPropertyTag;
      this.SimplePropertyTag = SimplePropertyTag;
    }
    
  }

  /// <summary>
  /// IDL union with two branches: a single property tag for eSimpleProperty and an ObjectSortTag
  /// for eObjectProperty. Any other enum value can only be set through SetDefault and carries no
  /// value.
  /// </summary>
  [RepositoryID("IDL:DS/PropertySort:1.0")]
  [IdlUnion]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct PropertySort : Ch.Elca.Iiop.Idl.IIdlEntity, System.Runtime.Serialization.ISerializable {
    /// <summary>
    /// False in a default-constructed value, so every getter throws BAD_OPERATION until a setter or
    /// SetDefault has run.
    /// </summary>
    private bool m_initalized;
    /// <summary>
    /// Names the active branch; it is meaningful only while m_initalized is true.
    /// </summary>
    private DS.PropertySortEnum m_discriminator;
    /// <summary>
    /// Both branch fields sit at offset 0 and share storage, so writing one branch overwrites the
    /// other; the discriminator is the only record of which one is valid.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct ValueTypes {
      [FieldOffset(0)] internal DS.TPropertyTag m_PropertyTag;
      [FieldOffset(0)] internal DS.ObjectSortTag m_ObjectPropertyTag;
      /// <summary>
      /// Cached type used by GetFieldForDiscriminator to look up the private branch fields by
      /// reflection.
      /// </summary>
      public static Type s_type = typeof(ValueTypes);
    }
    private ValueTypes _ValueTypes;

    public bool IsInitalized {
      get {
        return m_initalized;
      }
    }

    /// <summary>
    /// Cached type of the union itself.
    /// </summary>
    public static Type s_type = typeof(DS.PropertySort);

    public DS.PropertySortEnum Discriminator {
      get {
        return m_discriminator;
      }
    }

    /// <summary>
    /// Lists the discriminator values that have their own branch; SetDefault rejects exactly these
    /// two.
    /// </summary>
    private static object[] GetCoveredDiscrValues() {
      object[] vals = new object[2];
      vals[0] = DS.PropertySortEnum.eSimpleProperty;
      vals[1] = DS.PropertySortEnum.eObjectProperty;
      return vals;
    }

    /// <summary>
    /// Returns the tag only when the union is initialised and holds eSimpleProperty; otherwise it
    /// throws BAD_OPERATION. For example, after SetObjectPropertyTag this call fails instead of
    /// reinterpreting the shared bytes.
    /// </summary>
    public DS.TPropertyTag GetPropertyTag() {
      bool initCheckRes0 = true;
      if (m_initalized != initCheckRes0) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      if (m_discriminator != DS.PropertySortEnum.eSimpleProperty) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      return _ValueTypes.m_PropertyTag;
    }

    
    /// <summary>
    /// Switches the union to the simple-property branch; because the branches overlap, this
    /// replaces whatever the object-property branch held.
    /// </summary>
    public void SetPropertyTag(DS.TPropertyTag val) {
      m_initalized = true;
      _ValueTypes.m_PropertyTag = val;
      m_discriminator = DS.PropertySortEnum.eSimpleProperty;
    }

    /// <summary>
    /// Same checks as GetPropertyTag, but requires the eObjectProperty discriminator.
    /// </summary>
    public DS.ObjectSortTag GetObjectPropertyTag() {
      bool initCheckRes1 = true;
      if (m_initalized != initCheckRes1) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      if (m_discriminator != DS.PropertySortEnum.eObjectProperty) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      return _ValueTypes.m_ObjectPropertyTag;
    }

    
    /// <summary>
    /// Switches to the object-property branch, overwriting the shared storage used by the
    /// simple-property tag.
    /// </summary>
    public void SetObjectPropertyTag(DS.ObjectSortTag val) {
      m_initalized = true;
      _ValueTypes.m_ObjectPropertyTag = val;
      m_discriminator = DS.PropertySortEnum.eObjectProperty;
    }

    /// <summary>
    /// Selects a discriminator that has no branch, storing no value. Passing eSimpleProperty or
    /// eObjectProperty throws BAD_PARAM, so those can only be chosen through their typed setters.
    /// </summary>
    public void SetDefault(DS.PropertySortEnum discrVal) {
      m_initalized = true;
      m_discriminator = discrVal;
      switch ((DS.PropertySortEnum)m_discriminator) {
        case DS.PropertySortEnum.eSimpleProperty :
        case DS.PropertySortEnum.eObjectProperty :
          throw new omg.org.CORBA.BAD_PARAM(34, CompletionStatus.Completed_MayBe);
        default :
          break;
      }
    }

    /// <summary>
    /// Maps a discriminator to the reflected ValueTypes field of its branch; any value other than
    /// the two covered ones yields null.
    /// </summary>
    private static System.Reflection.FieldInfo GetFieldForDiscriminator(DS.PropertySortEnum discrVal) {
      switch ((DS.PropertySortEnum)discrVal) {
        case DS.PropertySortEnum.eSimpleProperty :
          return ValueTypes.s_type.GetField("m_PropertyTag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        case DS.PropertySortEnum.eObjectProperty :
          return ValueTypes.s_type.GetField("m_ObjectPropertyTag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        default :
          return null;
      }
    }
    
    /// <summary>
    /// Returns null because this union has no default branch field.
    /// </summary>
    private static System.Reflection.FieldInfo GetDefaultField() {
      return null;
    }

    /// <summary>
    /// Writes the flag first and, only when initialised, the discriminator and the single active
    /// branch under that field's name. A discriminator chosen through SetDefault matches no case,
    /// so no branch entry is written.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context) {
      info.AddValue("m_initalized", m_initalized, typeof(bool));
      if (m_initalized) {
        info.AddValue("m_discriminator", m_discriminator, typeof(DS.PropertySortEnum));
        switch ((DS.PropertySortEnum)m_discriminator) {
          case DS.PropertySortEnum.eSimpleProperty :
        	info.AddValue("m_PropertyTag", _ValueTypes.m_PropertyTag, typeof(DS.TPropertyTag));
            break;
          case DS.PropertySortEnum.eObjectProperty :
        	info.AddValue("m_ObjectPropertyTag", _ValueTypes.m_ObjectPropertyTag, typeof(DS.ObjectSortTag));
            break;
        }
      }
    }

    /// <summary>
    /// Reads back exactly the entries GetObjectData writes, under the same conditions, so a renamed
    /// entry must change in both places. An uninitialised value restores only the flag, leaving the
    /// discriminator and storage at their defaults.
    /// </summary>
    private PropertySort(SerializationInfo info, StreamingContext context) {
      m_initalized = (bool)info.GetValue("m_initalized", typeof(bool));
      if (m_initalized) {
        m_discriminator = (DS.PropertySortEnum)info.GetValue("m_discriminator", typeof(DS.PropertySortEnum));
        switch ((DS.PropertySortEnum)m_discriminator) {
          case DS.PropertySortEnum.eSimpleProperty :
        	_ValueTypes.m_PropertyTag = (DS.TPropertyTag)info.GetValue("m_PropertyTag", typeof(DS.TPropertyTag));
            break;
          case DS.PropertySortEnum.eObjectProperty :
        	_ValueTypes.m_ObjectPropertyTag = (DS.ObjectSortTag)info.GetValue("m_ObjectPropertyTag", typeof(DS.ObjectSortTag));
            break;
        }
      }
    }    
  }

  /// <summary>
  /// One sort key: the property selected through the PropertySort union, plus a short order value.
  /// </summary>
  [RepositoryID("IDL:DS/SortOrder:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct SortOrder : Ch.Elca.Iiop.Idl.IIdlEntity {
    public DS.PropertySort SortProperty;
    public System.Int16 Order;

    public SortOrder(DS.PropertySort SortProperty, System.Int16 Order) {
      this.SortProperty = SortProperty;
      this.Order = Order;
    }
    
  }

  /// <summary>
  /// Groups sort keys with two integer counts; SortOrders is marshalled as an IDL sequence of
  /// SortOrder structs.
  /// </summary>
  [RepositoryID("IDL:DS/SortOrderSet:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct SortOrderSet : Ch.Elca.Iiop.Idl.IIdlEntity {
    public System.Int32 cCategories;
    public System.Int32 cExpanded;
    [IdlSequence(0L)]
    public DS.SortOrder[] SortOrders;

    public SortOrderSet(System.Int32 cCategories, System.Int32 cExpanded, DS.SortOrder[] SortOrders) {
      this.cCategories = cCategories;
      this.cExpanded = cExpanded;
      this.SortOrders = SortOrders;
    }
    
  }

  /// <summary>
  /// flFullString, flSubString and flPrefix take 0, 1 and 2, while flIgnoreCase, flIgnoreNonSpace
  /// and flLoose are the single bits 1&lt;&lt;16, 1&lt;&lt;17 and 1&lt;&lt;18. The two groups do
  /// not overlap: for example, flSubString | flIgnoreCase gives 65537, and masking with 65535
  /// recovers 1.
  /// </summary>
  [RepositoryID("IDL:DS/flFullString:1.0")] 
  public sealed class flFullString : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(0);
    private flFullString() {}
  }

  [RepositoryID("IDL:DS/flSubString:1.0")] 
  public sealed class flSubString : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(1);
    private flSubString() {}
  }

  [RepositoryID("IDL:DS/flPrefix:1.0")] 
  public sealed class flPrefix : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(2);
    private flPrefix() {}
  }

  [RepositoryID("IDL:DS/flIgnoreCase:1.0")] 
  public sealed class flIgnoreCase : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(65536);
    private flIgnoreCase() {}
  }

  [RepositoryID("IDL:DS/flIgnoreNonSpace:1.0")] 
  public sealed class flIgnoreNonSpace : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(131072);
    private flIgnoreNonSpace() {}
  }

  [RepositoryID("IDL:DS/flLoose:1.0")] 
  public sealed class flLoose : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(262144);
    private flLoose() {}
  }

  /// <summary>
  /// 65535 is 0xFFFF, which lies outside the 0–10 and 16 taken by the other res constants in this
  /// code.
  /// </summary>
  [RepositoryID("IDL:DS/resNULL:1.0")] 
  public sealed class resNULL : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(65535);
    private resNULL() {}
  }

  /// <summary>
  /// The res constants run from 0 to 10 and then jump to 16 for resTextQuery; no constant here
  /// takes 11 to 15.
  /// </summary>
  [RepositoryID("IDL:DS/resAND:1.0")] 
  public sealed class resAND : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(0);
    private resAND() {}
  }

  [RepositoryID("IDL:DS/resOR:1.0")] 
  public sealed class resOR : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(1);
    private resOR() {}
  }

  [RepositoryID("IDL:DS/resNOT:1.0")] 
  public sealed class resNOT : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(2);
    private resNOT() {}
  }

  [RepositoryID("IDL:DS/resContent:1.0")] 
  public sealed class resContent : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(3);
    private resContent() {}
  }

  [RepositoryID("IDL:DS/resProperty:1.0")] 
  public sealed class resProperty : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(4);
    private resProperty() {}
  }

  [RepositoryID("IDL:DS/resCompareProperties:1.0")] 
  public sealed class resCompareProperties : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(5);
    private resCompareProperties() {}
  }

  [RepositoryID("IDL:DS/resBitMask:1.0")] 
  public sealed class resBitMask : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(6);
    private resBitMask() {}
  }

  [RepositoryID("IDL:DS/resSize:1.0")] 
  public sealed class resSize : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(7);
    private resSize() {}
  }

  [RepositoryID("IDL:DS/resExist:1.0")] 
  public sealed class resExist : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(8);
    private resExist() {}
  }

  [RepositoryID("IDL:DS/resSubRestriction:1.0")] 
  public sealed class resSubRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(9);
    private resSubRestriction() {}
  }

  [RepositoryID("IDL:DS/resComment:1.0")] 
  public sealed class resComment : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(10);
    private resComment() {}
  }

  [RepositoryID("IDL:DS/resTextQuery:1.0")] 
  public sealed class resTextQuery : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(16);
    private resTextQuery() {}
  }

  /// <summary>
  /// The relop constants are consecutive values 0 through 6.
  /// </summary>
  [RepositoryID("IDL:DS/relopLT:1.0")] 
  public sealed class relopLT : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(0);
    private relopLT() {}
  }

  [RepositoryID("IDL:DS/relopLE:1.0")] 
  public sealed class relopLE : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(1);
    private relopLE() {}
  }

  [RepositoryID("IDL:DS/relopGT:1.0")] 
  public sealed class relopGT : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(2);
    private relopGT() {}
  }

  [RepositoryID("IDL:DS/relopGE:1.0")] 
  public sealed class relopGE : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(3);
    private relopGE() {}
  }

  [RepositoryID("IDL:DS/relopEQ:1.0")] 
  public sealed class relopEQ : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(4);
    private relopEQ() {}
  }

  [RepositoryID("IDL:DS/relopNE:1.0")] 
  public sealed class relopNE : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(5);
    private relopNE() {}
  }

  [RepositoryID("IDL:DS/relopRE:1.0")] 
  public sealed class relopRE : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(6);
    private relopRE() {}
  }

  /// <summary>
  /// The two bmt constants take 0 and 1, the same Int32 type as BitMaskRestriction.BitMaskType.
  /// </summary>
  [RepositoryID("IDL:DS/bmtEQZ:1.0")] 
  public sealed class bmtEQZ : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(0);
    private bmtEQZ() {}
  }

  [RepositoryID("IDL:DS/bmtNEZ:1.0")] 
  public sealed class bmtNEZ : Ch.Elca.Iiop.Idl.IIdlEntity {
    // constants
    public const System.Int32 ConstVal = unchecked(1);
    private bmtNEZ() {}
  }

  /// <summary>
  /// Restriction is marshalled as a sequence of CORBA any, so each element travels with its own
  /// type code and the elements may be of different types.
  /// </summary>
  [RepositoryID("IDL:DS/TableRestriction:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct TableRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    public System.Int32 RestrictionType;
    [IdlSequence(0L), ObjectIdlType(IdlTypeObject.Any)]
    public System.Object[] Restriction;

    public TableRestriction(System.Int32 RestrictionType, System.Object[] Restriction) {
      this.RestrictionType = RestrictionType;
      this.Restriction = Restriction;
    }
    
  }

  /// <summary>
  /// Holds an integer level, a property tag and a full ObjectProperty, all copied in by the
  /// constructor.
  /// </summary>
  [RepositoryID("IDL:DS/ContentRestriction:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct ContentRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    public System.Int32 FuzzyLevel;
    public DS.TPropertyTag PropertyTag;
    public DS.ObjectProperty PropertyValue;

    public ContentRestriction(System.Int32 FuzzyLevel, DS.TPropertyTag PropertyTag, DS.ObjectProperty PropertyValue) {
      this.FuzzyLevel = FuzzyLevel;
      this.PropertyTag = PropertyTag;
      this.PropertyValue = PropertyValue;
    }
    
  }

  /// <summary>
  /// Holds an integer type, a property tag and a 32-bit mask.
  /// </summary>
  [RepositoryID("IDL:DS/BitMaskRestriction:1.0")]
  [IdlStructAttribute]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct BitMaskRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    public System.Int32 BitMaskType;
    public DS.TPropertyTag PropertyTag;
    public System.Int32 Mask;

    public BitMaskRestriction(System.Int32 BitMaskType, DS.TPropertyTag PropertyTag, System.Int32 Mask) {
      this.BitMaskType = BitMaskType;
      this.PropertyTag = PropertyTag;
      this.Mask = Mask;
    }
    
  }

  /// <summary>
  /// IDL union keyed by a plain short: six discriminator values select one of two branches, and
  /// every other value selects the Dummy default branch.
  /// </summary>
  [RepositoryID("IDL:DS/RestrictionParameters:1.0")]
  [IdlUnion]
  [Serializable, StructLayout(LayoutKind.Auto)]
  public struct RestrictionParameters : Ch.Elca.Iiop.Idl.IIdlEntity, System.Runtime.Serialization.ISerializable {
    /// <summary>
    /// False by default, so every getter throws BAD_OPERATION until one of the three setters has
    /// run.
    /// </summary>
    private bool m_initalized;
    private System.Int16 m_discriminator;
    /// <summary>
    /// The two booleans and the int share bytes from offset 0; only the field matching the current
    /// discriminator holds a value that was written.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct ValueTypes {
      [FieldOffset(0)] internal System.Boolean m_Dummy;
      [FieldOffset(0)] internal System.Boolean m_RelativeTime;
      [FieldOffset(0)] internal System.Int32 m_StringFuzzyLevel;
      public static Type s_type = typeof(ValueTypes);
    }
    private ValueTypes _ValueTypes;

    public bool IsInitalized {
      get {
        return m_initalized;
      }
    }

    public static Type s_type = typeof(DS.RestrictionParameters);

    public System.Int16 Discriminator {
      get {
        return m_discriminator;
      }
    }

    /// <summary>
    /// Lists the six discriminators that have an explicit branch; these are exactly the values
    /// SetDummy rejects and GetDummy refuses to read.
    /// </summary>
    private static object[] GetCoveredDiscrValues() {
      object[] vals = new object[6];
      vals[0] = unchecked((short)(short)0x0040);
      vals[1] = unchecked((short)(short)0x1040);
      vals[2] = unchecked((short)(short)0x001e);
      vals[3] = unchecked((short)(short)0x101e);
      vals[4] = unchecked((short)(short)0x001f);
      vals[5] = unchecked((short)(short)0x101f);
      return vals;
    }

    /// <summary>
    /// Reads the default branch only when the discriminator is none of the six covered values; for
    /// example, 0x0000 returns m_Dummy, while 0x0040 throws BAD_OPERATION.
    /// </summary>
    public System.Boolean GetDummy() {
      bool initCheckRes2 = true;
      if (m_initalized != initCheckRes2) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      switch(m_discriminator) {
        case unchecked((short)(short)0x0040) :
        case unchecked((short)(short)0x1040) :
        case unchecked((short)(short)0x001e) :
        case unchecked((short)(short)0x101e) :
        case unchecked((short)(short)0x001f) :
        case unchecked((short)(short)0x101f) :
          throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
      }
      return _ValueTypes.m_Dummy;
    }

    
    /// <summary>
    /// The caller chooses the discriminator as well as the value. SetDummy(false, 0x0001) succeeds,
    /// while SetDummy(false, 0x001e) throws BAD_PARAM because 0x001e belongs to the fuzzy-level
    /// branch.
    /// </summary>
    public void SetDummy(System.Boolean val, short discrVal) {
      m_initalized = true;
      _ValueTypes.m_Dummy = val;
      m_discriminator = discrVal;
      switch ((System.Int16)m_discriminator) {
        case unchecked((short)(short)0x0040) :
        case unchecked((short)(short)0x1040) :
        case unchecked((short)(short)0x001e) :
        case unchecked((short)(short)0x101e) :
        case unchecked((short)(short)0x001f) :
        case unchecked((short)(short)0x101f) :
          throw new omg.org.CORBA.BAD_PARAM(34, CompletionStatus.Completed_MayBe);
        default :
          break;
      }
    }

    /// <summary>
    /// Allowed only for discriminators 0x0040 and 0x1040; any other value, including the default
    /// branch, throws BAD_OPERATION.
    /// </summary>
    public System.Boolean GetRelativeTime() {
      bool initCheckRes3 = true;
      if (m_initalized != initCheckRes3) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      switch(m_discriminator) {
        case unchecked((short)(short)0x0040) :
        case unchecked((short)(short)0x1040) :
          break;
        default :
          throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
      }
      return _ValueTypes.m_RelativeTime;
    }

    
    /// <summary>
    /// Accepts only 0x0040 or 0x1040 as discriminator; for example, SetRelativeTime(true, 0x001e)
    /// throws BAD_PARAM.
    /// </summary>
    public void SetRelativeTime(System.Boolean val, short discrVal) {
      m_initalized = true;
      _ValueTypes.m_RelativeTime = val;
      m_discriminator = discrVal;
      switch ((System.Int16)m_discriminator) {
        case unchecked((short)(short)0x0040) :
          break;
        case unchecked((short)(short)0x1040) :
          break;
        default :
          throw new omg.org.CORBA.BAD_PARAM(34, CompletionStatus.Completed_MayBe);
      }
    }

    /// <summary>
    /// Allowed only for 0x001e, 0x101e, 0x001f and 0x101f, the same four values accepted by
    /// SetStringFuzzyLevel.
    /// </summary>
    public System.Int32 GetStringFuzzyLevel() {
      bool initCheckRes4 = true;
      if (m_initalized != initCheckRes4) { 
        throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe); 
      }
      switch(m_discriminator) {
        case unchecked((short)(short)0x001e) :
        case unchecked((short)(short)0x101e) :
        case unchecked((short)(short)0x001f) :
        case unchecked((short)(short)0x101f) :
          break;
        default :
          throw new omg.org.CORBA.BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
      }
      return _ValueTypes.m_StringFuzzyLevel;
    }

    
    /// <summary>
    /// Accepts any of the four fuzzy-level discriminators and throws BAD_PARAM for every other
    /// value.
    /// </summary>
    public void SetStringFuzzyLevel(System.Int32 val, short discrVal) {
      m_initalized = true;
      _ValueTypes.m_StringFuzzyLevel = val;
      m_discriminator = discrVal;
      switch ((System.Int16)m_discriminator) {
        case unchecked((short)(short)0x001e) :
          break;
        case unchecked((short)(short)0x101e) :
          break;
        case unchecked((short)(short)0x001f) :
          break;
        case unchecked((short)(short)0x101f) :
          break;
        default :
          throw new omg.org.CORBA.BAD_PARAM(34, CompletionStatus.Completed_MayBe);
      }
    }

    /// <summary>
    /// Uses the same case groups as the getters. Unlike PropertySort, any unlisted discriminator
    /// maps to the m_Dummy field rather than null.
    /// </summary>
    private static System.Reflection.FieldInfo GetFieldForDiscriminator(short discrVal) {
      switch ((System.Int16)discrVal) {
        case unchecked((short)(short)0x0040) :
        case unchecked((short)(short)0x1040) :
      	  return ValueTypes.s_type.GetField("m_RelativeTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        case unchecked((short)(short)0x001e) :
        case unchecked((short)(short)0x101e) :
        case unchecked((short)(short)0x001f) :
        case unchecked((short)(short)0x101f) :
      	  return ValueTypes.s_type.GetField("m_StringFuzzyLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        default :
      	  return ValueTypes.s_type.GetField("m_Dummy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
      }
    }
    
    /// <summary>
    /// The default branch is backed by m_Dummy, the field every discriminator outside the six
    /// covered values falls back to.
    /// </summary>
    private static System.Reflection.FieldInfo GetDefaultField() {
      return ValueTypes.s_type.GetField("m_Dummy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    }

    /// <summary>
    /// Writes the flag, then, when initialised, the discriminator and one branch entry. Because the
    /// default case writes m_Dummy, every initialised value produces exactly one branch entry.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context) {
      info.AddValue("m_initalized", m_initalized, typeof(bool));
      if (m_initalized) {
        info.AddValue("m_discriminator", m_discriminator, typeof(short));
        switch ((System.Int16)m_discriminator) {
          case unchecked((short)(short)0x0040) :
          case unchecked((short)(short)0x1040) :
        	info.AddValue("m_RelativeTime", _ValueTypes.m_RelativeTime, typeof(System.Boolean));
            break;
          case unchecked((short)(short)0x001e) :
          case unchecked((short)(short)0x101e) :
          case unchecked((short)(short)0x001f) :
          case unchecked((short)(short)0x101f) :
        	info.AddValue("m_StringFuzzyLevel", _ValueTypes.m_StringFuzzyLevel, typeof(System.Int32));
            break;
          default :
        	info.AddValue("m_Dummy", _ValueTypes.m_Dummy, typeof(System.Boolean));
            break;
        }
      }
    }

    /// <summary>
    /// Mirrors GetObjectData case for case; a discriminator outside the six covered values reads
    /// m_Dummy, so the entry names written and read must stay in step.
    /// </summary>
    private RestrictionParameters(SerializationInfo info, StreamingContext context) {
      m_initalized = (bool)info.GetValue("m_initalized", typeof(bool));
      if (m_initalized) {
        m_discriminator = (short)info.GetValue("m_discriminator", typeof(short));
        switch ((System.Int16)m_discriminator) {
          case unchecked((short)(short)0x0040) :
          case unchecked((short)(short)0x1040) :
        	_ValueTypes.m_RelativeTime = (System.Boolean)info.GetValue("m_RelativeTime", typeof(System.Boolean));
            break;
          case unchecked((short)(short)0x001e) :
          case unchecked((short)(short)0x101e) :
          case unchecked((short)(short)0x001f) :
          case unchecked((short)(short)0x101f) :
        	_ValueTypes.m_StringFuzzyLevel = (System.Int32)info.GetValue("m_StringFuzzyLevel", typeof(System.Int32));
            break;
          default :
		    _ValueTypes.m_Dummy = (System.Boolean)info.GetValue("m_Dummy", typeof(System.Boolean));
            break;
        }
      }
    }    
  }
  #endregion // IDL to C# type mappings
}
