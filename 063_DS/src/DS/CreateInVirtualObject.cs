/*
 * A member-less IIOP user exception; callers tell it apart only by its .NET type and its IDL
 * repository ID.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/CreateInVirtualObject:1.0")]
   public class CreateInVirtualObject : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected CreateInVirtualObject(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      /// <summary>
      /// Parameterless constructor used to throw it, since there is nothing to set.
      /// </summary>
      public CreateInVirtualObject() {
      }
   }
}
