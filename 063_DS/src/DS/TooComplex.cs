/*
 * User exception without payload, identified over IIOP by its repository ID and locally by its
 * type.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/TooComplex:1.0")]
   public class TooComplex : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      /// <summary>
      /// Protected, so only subclasses or the formatter reach it during deserialization.
      /// </summary>
      protected TooComplex(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public TooComplex() {
      }
   }
}
