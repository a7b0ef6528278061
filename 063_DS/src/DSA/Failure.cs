/*
 * A user exception with no members of its own, mapped to its IDL repository ID for IIOP.
 */
namespace DSA
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DSA/Failure:1.0")]
   public class Failure : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected Failure(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      /// <summary>
      /// Creates a throwable instance; no field needs a value.
      /// </summary>
      public Failure() {
      }
   }
}
