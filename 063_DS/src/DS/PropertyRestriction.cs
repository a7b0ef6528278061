/*
 * Carries a restriction that relates one property, named by PropertyTag, to a supplied
 * ObjectProperty value under an int relop, as an IDL struct marshalled by IIOP.NET.
 */
namespace DS {

  using Ch.Elca.Iiop.Idl;

  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/PropertyRestriction:1.0")]
  [IdlStruct()]
  [System.SerializableAttribute()]
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
  public struct PropertyRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    public DS.RestrictionParameters Parameters;
    public int relop;
    public DS.TPropertyTag PropertyTag;
    /// <summary>
    /// Unlike ComparePropertiesRestriction, the other operand here is a value rather than a second
    /// tag.
    /// </summary>
    public DS.ObjectProperty PropertyValue;
    public PropertyRestriction(DS.RestrictionParameters Parameters, int relop, DS.TPropertyTag PropertyTag, DS.ObjectProperty PropertyValue) {
      this.Parameters = Parameters;
      this.relop = relop;
      this.PropertyTag = PropertyTag;
      this.PropertyValue = PropertyValue;
    }
  }
}
