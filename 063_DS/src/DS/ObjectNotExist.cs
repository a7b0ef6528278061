/*
 * Carries nothing beyond its type: an IDL user exception bound to its repository ID for IIOP.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/ObjectNotExist:1.0")]
   public class ObjectNotExist : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      /// <summary>
      /// The formatter invokes this when deserializing; the base constructor restores everything
      /// there is.
      /// </summary>
      protected ObjectNotExist(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public ObjectNotExist() {
      }
   }
}
