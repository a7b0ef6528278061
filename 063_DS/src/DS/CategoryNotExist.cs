/*
 * An IDL user exception with no members, mapped through its RepositoryID; it is thrown and caught
 * by type alone.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/CategoryNotExist:1.0")]
   public class CategoryNotExist : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      /// <summary>
      /// Deserialization constructor: the formatter calls it, and the base restores the exception
      /// state.
      /// </summary>
      protected CategoryNotExist(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public CategoryNotExist() {
      }
   }
}
