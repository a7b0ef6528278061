/*
 * An IIOP user exception carrying a wide-string Description, which travels through .NET
 * serialization via GetObjectData and the protected constructor.
 */
namespace DSA
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DSA/ServerIsInMaintainceMode:1.0")]
   public class ServerIsInMaintainceMode : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      [StringValue()]  
      [WideChar(true)]  
      public System.String Description;

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
         // The type argument records the declared type even when Description is null.
         info.AddValue("Description", Description, typeof(System.String));
      }

      protected ServerIsInMaintainceMode(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
         // This must use the same key as GetObjectData, or GetValue throws.
         Description = (System.String)info.GetValue("Description", typeof(System.String));
      }
      public ServerIsInMaintainceMode() {
      }
   }
}
