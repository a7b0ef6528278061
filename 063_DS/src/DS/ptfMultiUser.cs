/*
 * -32768 is 0x8000, the Int16 sign bit, so this flag value is negative.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptfMultiUser:1.0")]
   public sealed class ptfMultiUser: IIdlEntity {
      public const System.Int16 @ConstVal = -32768;

      private ptfMultiUser() {
      }
   }
}
