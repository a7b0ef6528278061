/*
 * An IDL user exception in the DSA module with no fields, bound to its IDL name by RepositoryID.
 */
namespace DSA
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DSA/AccountDisabled:1.0")]
   public class AccountDisabled : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// Only delegates to the base, since nothing extra is stored.
      /// </summary>
      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
      }

      protected AccountDisabled(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
      }
      public AccountDisabled() {
      }
   }
}
