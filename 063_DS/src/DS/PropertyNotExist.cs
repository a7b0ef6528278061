/*
 * A data-less user exception; its .NET type and IDL repository ID are all a handler can inspect.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/PropertyNotExist:1.0")]
   public class PropertyNotExist : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected PropertyNotExist(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      /// <summary>
      /// Creates an instance ready to throw, as there is no state to set.
      /// </summary>
      public PropertyNotExist() {
      }
   }
}
