/*
 * A plain IDL struct of sixteen data bytes: one Int32, two Int16 and eight single Byte fields, in
 * the same shape as the System.Guid (int, short, short, eight bytes) constructor. OID embeds it.
 */
namespace DS
{

   using System;
   using System.Runtime.InteropServices;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [StructLayout(LayoutKind.Auto)]
   [IdlStruct()]
   [RepositoryID("IDL:DS/DCEUUID:1.0")]
   public struct DCEUUID: IIdlEntity {
      public System.Int32 Data1;
      public System.Int16 Data2;
      public System.Int16 Data3;
      public System.Byte Data40;
      public System.Byte Data41;
      public System.Byte Data42;
      public System.Byte Data43;
      public System.Byte Data44;
      public System.Byte Data45;
      public System.Byte Data46;
      public System.Byte Data47;

      public DCEUUID(System.Int32 Data1, System.Int16 Data2, System.Int16 Data3, System.Byte Data40, System.Byte Data41, System.Byte Data42, System.Byte Data43, System.Byte Data44, System.Byte Data45, System.Byte Data46, System.Byte Data47) {
         this.Data1 = Data1;
         this.Data2 = Data2;
         this.Data3 = Data3;
         this.Data40 = Data40;
         this.Data41 = Data41;
         this.Data42 = Data42;
         this.Data43 = Data43;
         this.Data44 = Data44;
         this.Data45 = Data45;
         this.Data46 = Data46;
         this.Data47 = Data47;
      }
   }
}
