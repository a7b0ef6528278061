/*
 * IDL user exception with no fields; IIOP.NET identifies it by the RepositoryID attribute on the
 * class.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/ParentNotExist:1.0")]
   public class ParentNotExist : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// The base call alone suffices because the class defines no serializable state of its own.
      /// </summary>
      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected ParentNotExist(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public ParentNotExist() {
      }
   }
}
