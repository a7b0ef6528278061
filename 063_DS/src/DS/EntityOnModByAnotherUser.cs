/*
 * A user exception that carries one OID, oidUser, and keeps it across .NET serialization by boxing
 * it in and unboxing it out.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/EntityOnModByAnotherUser:1.0")]
   public class EntityOnModByAnotherUser : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
      public DS.OID oidUser;

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
         info.AddValue("oidUser", oidUser, typeof(DS.OID));
      }

      protected EntityOnModByAnotherUser(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
         // Restoring fails on a null or missing entry: GetValue throws on an absent key, and
         // casting null to the OID struct throws.
         oidUser = (DS.OID)info.GetValue("oidUser", typeof(DS.OID));
      }
      public EntityOnModByAnotherUser() {
      }
   }
}
