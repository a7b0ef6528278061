/*
 * Carries a restriction on the size of the property named by PropertyTag, tested by an int relop
 * against Size, as an IDL struct marshalled by IIOP.NET.
 */
namespace DS {

  using Ch.Elca.Iiop.Idl;

  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/SizeRestriction:1.0")]
  [IdlStruct()]
  [System.SerializableAttribute()]
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
  public struct SizeRestriction : Ch.Elca.Iiop.Idl.IIdlEntity {
    public int relop;
    public DS.TPropertyTag PropertyTag;
    public int Size;
    /// <summary>
    /// Stores the values unchecked, so a zero or negative Size passes through as is.
    /// </summary>
    public SizeRestriction(int relop, DS.TPropertyTag PropertyTag, int Size) {
      this.relop = relop;
      this.PropertyTag = PropertyTag;
      this.Size = Size;
    }
  }
}
