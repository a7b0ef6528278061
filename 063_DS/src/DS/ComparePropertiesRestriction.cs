/*
 * Carries a restriction that compares two properties, PropertyTag1 and PropertyTag2, under an int
 * relop and shared RestrictionParameters, as a CORBA IDL struct that IIOP.NET marshals.
 */
namespace DS {

  using Ch.Elca.Iiop.Idl;

  /// <summary>
  /// The repository ID names the IDL type this struct maps to, so it must match the remote side's
  /// IDL definition.
  /// </summary>
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/ComparePropertiesRestriction:1.0")]
  [IdlStruct()]
  [System.SerializableAttribute()]
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
  public struct ComparePropertiesRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    public DS.RestrictionParameters Parameters;
    public int relop;
    public DS.TPropertyTag PropertyTag1;
    public DS.TPropertyTag PropertyTag2;
    /// <summary>
    /// Copies all four values unchecked, so any int relop is accepted.
    /// </summary>
    public ComparePropertiesRestriction(DS.RestrictionParameters Parameters, int relop, DS.TPropertyTag PropertyTag1, DS.TPropertyTag PropertyTag2) {
      this.Parameters = Parameters;
      this.relop = relop;
      this.PropertyTag1 = PropertyTag1;
      this.PropertyTag2 = PropertyTag2;
    }
  }
}
