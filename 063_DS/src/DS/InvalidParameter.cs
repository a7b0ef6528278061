/*
 * IIOP user exception holding a wide-string Description, which GetObjectData stores and the
 * protected constructor restores under the same key.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/InvalidParameter:1.0")]
   public class InvalidParameter : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// These attributes make IIOP.NET send the field as an IDL wstring rather than as a boxed
      /// value.
      /// </summary>
      [StringValue()]  
      [WideChar(true)]  
      public System.String Description;

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
         info.AddValue("Description", Description, typeof(System.String));
      }

      protected InvalidParameter(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
         // A null Description round-trips as null.
         Description = (System.String)info.GetValue("Description", typeof(System.String));
      }
      public InvalidParameter() {
      }
   }
}
