/*
 * An IDL struct that couples an object's OID with a TPropertyTag, nesting both structs by value so
 * a copy copies them too.
 */
namespace DS
{

   using System;
   using System.Runtime.InteropServices;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [StructLayout(LayoutKind.Auto)]
   [RepositoryID("IDL:DS/TLocationElement:1.0")]
   [IdlStruct()]
   public struct TLocationElement: IIdlEntity {
      public DS.OID ObjectOID;
      public DS.TPropertyTag PropertyTag;

      public TLocationElement(DS.OID ObjectOID, DS.TPropertyTag PropertyTag) {
         this.ObjectOID = ObjectOID;
         this.PropertyTag = PropertyTag;
      }
   }
}
