/*
 * An IDL user exception carrying no members; code reacting to it can rely only on its type.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/StopAction:1.0")]
   public class StopAction : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      /// <summary>
      /// Deserialization hook; state is restored entirely by the base.
      /// </summary>
      protected StopAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public StopAction() {
      }
   }
}
