/*
 * An IDL struct pairing an Int32 _base with a DCEUUID; exceptions and TLocationElement in this
 * namespace use it as a field.
 */
namespace DS
{

   using System;
   using System.Runtime.InteropServices;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [StructLayout(LayoutKind.Auto)]
   [RepositoryID("IDL:DS/OID:1.0")]
   [IdlStruct()]
   public struct OID: IIdlEntity {
      public System.Int32 _base;
      public DS.DCEUUID uid;

      public OID(System.Int32 _base, DS.DCEUUID uid) {
         this._base = _base;
         this.uid = uid;
      }
   }
}
