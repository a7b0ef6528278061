/*
 * A user exception with no payload, recognised across IIOP by its repository ID and in .NET by its
 * type.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/EntityNotExist:1.0")]
   public class EntityNotExist : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected EntityNotExist(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      /// <summary>
      /// Throwable without arguments, since there is no field to fill in.
      /// </summary>
      public EntityNotExist() {
      }
   }
}
