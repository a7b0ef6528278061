/*
 * Base value for ptmvI8, which adds the ptfMultiValue bit.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptI8:1.0")]
   public sealed class ptI8: IIdlEntity {
      public const System.Int16 @ConstVal = 20;

      private ptI8() {
      }
   }
}
