/*
 * An IDL struct of two Int16 values, Type and Id, matching the Int16 type of the ConstVal
 * constants in this namespace.
 */
namespace DS
{

   using System;
   using System.Runtime.InteropServices;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [StructLayout(LayoutKind.Auto)]
   [IdlStruct()]
   [RepositoryID("IDL:DS/TPropertyTag:1.0")]
   public struct TPropertyTag: IIdlEntity {
      public System.Int16 Type;
      public System.Int16 Id;

      public TPropertyTag(System.Int16 Type, System.Int16 Id) {
         this.Type = Type;
         this.Id = Id;
      }
   }
}
