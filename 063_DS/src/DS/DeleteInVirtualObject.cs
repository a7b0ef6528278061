/*
 * An IDL user exception that adds no fields; only its type and repository ID carry meaning to the
 * caller.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/DeleteInVirtualObject:1.0")]
   public class DeleteInVirtualObject : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// There is nothing to add beyond the base state, so this override only delegates.
      /// </summary>
      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected DeleteInVirtualObject(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public DeleteInVirtualObject() {
      }
   }
}
