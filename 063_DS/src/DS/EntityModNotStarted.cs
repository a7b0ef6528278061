/*
 * Field-less IIOP user exception mapped to its IDL name via the RepositoryID attribute;
 * serialization is inherited unchanged.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/EntityModNotStarted:1.0")]
   public class EntityModNotStarted : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      /// <summary>
      /// Called by the formatter when rebuilding a serialized instance; all state lives in the
      /// base.
      /// </summary>
      protected EntityModNotStarted(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public EntityModNotStarted() {
      }
   }
}
