/*
 * Marker-style IIOP user exception without fields, mapped to its IDL name by RepositoryID.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/RowNotFound:1.0")]
   public class RowNotFound : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// Serialization records only the base exception data; this override adds nothing to it.
      /// </summary>
      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected RowNotFound(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public RowNotFound() {
      }
   }
}
