/*
 * Payload-free IIOP user exception; handlers can distinguish it only by type and repository ID.
 */
namespace DSA
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DSA/BadMethod:1.0")]
   public class BadMethod : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      /// <summary>
      /// Used by the formatter to rebuild an instance; the base holds all state.
      /// </summary>
      protected BadMethod(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public BadMethod() {
      }
   }
}
