/*
 * Carries no data of its own: an IDL user exception whose RepositoryID attribute ties the class to
 * the IDL type name used by IIOP marshalling.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/AccessDenied:1.0")]
   public class AccessDenied : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// Just forwards to the base, as no field is added here.
      /// </summary>
      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected AccessDenied(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public AccessDenied() {
      }
   }
}
