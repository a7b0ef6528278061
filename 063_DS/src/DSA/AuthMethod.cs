/*
 * An IDL struct of two strings, Name and Id, each marshalled as a wide IDL string by its
 * StringValue and WideChar(true) attributes.
 */
namespace DSA
{

   using System;
   using System.Runtime.InteropServices;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [StructLayout(LayoutKind.Auto)]
   [IdlStruct()]
   [RepositoryID("IDL:DSA/AuthMethod:1.0")]
   public struct AuthMethod: IIdlEntity {

      [StringValue()]  
      [WideChar(true)]  
      public System.String Name;
      [StringValue()]  
      [WideChar(true)]  
      public System.String Id;

      public AuthMethod(System.String Name, System.String Id) {
         this.Name = Name;
         this.Id = Id;
      }
   }
}
