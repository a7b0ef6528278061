/*
 * Constant-only class holding one Int16 value under an IDL repository ID.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptNull:1.0")]
   public sealed class ptNull: IIdlEntity {
      public const System.Int16 @ConstVal = 1;

      private ptNull() {
      }
   }
}
