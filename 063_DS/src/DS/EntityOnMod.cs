/*
 * Empty IDL user exception whose type and repository ID are its whole message.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/EntityOnMod:1.0")]
   public class EntityOnMod : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// A new field would have to be written here and read back in the protected constructor under
      /// the same key.
      /// </summary>
      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected EntityOnMod(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public EntityOnMod() {
      }
   }
}
