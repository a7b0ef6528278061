/*
 * Int16 constant; ptmvString8 is this value with the ptfMultiValue bit set.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptString8:1.0")]
   public sealed class ptString8: IIdlEntity {
      public const System.Int16 @ConstVal = 30;

      private ptString8() {
      }
   }
}
